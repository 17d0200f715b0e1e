/*
 * Declares an asynchronous read of the current user, which may be null.
 */
using NorsaLix.Models.Users;

namespace NorsaLix.Services.Users
{
    public interface IUserService
    {
        Task<User?> GetCurrentUser();
    }
}
