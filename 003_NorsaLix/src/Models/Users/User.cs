/*
 * Immutable user record whose three properties, including whether the user may use the mobile app,
 * are set once by the constructor.
 */
namespace NorsaLix.Models.Users
{
    public class User
    {
        public string Id { get; }
        public string Name { get; }
        public bool CanUseMobileApp { get; }

        public User(string id, string name, bool canUseMobileApp)
        {
            Id = id;
            Name = name;
            CanUseMobileApp = canUseMobileApp;
        }
    }
}
