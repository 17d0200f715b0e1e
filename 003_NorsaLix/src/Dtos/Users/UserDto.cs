/*
 * Maps a received user record into the User model, passing the id, the name and the mobile-app
 * flag to its constructor by position.
 */
using NorsaLix.Models.Users;

namespace NorsaLix.Dtos.Users
{
    public class UserDto
    {
        public string Id { get; set; } = null!;
        public string Name { get; set; } = null!;
        public bool CanUseMobileApp { get; set; }
    }

    public static class UserDtoExtensions
    {
        public static User ToUser(this UserDto dto)
        {
            return new User
            (
                dto.Id,
                dto.Name,
                dto.CanUseMobileApp
            );
        }
    }
}
