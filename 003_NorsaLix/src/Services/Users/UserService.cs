/*
 * Fetches the signed-in user from the API's users/me endpoint and maps the reply to a User,
 * returning null when the body deserializes to null.
 */
using NorsaLix.Dtos.Users;
using NorsaLix.Helpers;
using NorsaLix.Models.Users;
using APIHttpClient = NorsaLix.Services.Client.APIHttpClient;

namespace NorsaLix.Services.Users
{
    public class UserService : IUserService
    {
        private readonly APIHttpClient _httpClient;

        public UserService(APIHttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<User?> GetCurrentUser()
        {
            UserDto? userDto = await SerializerHelper.Deserialize<UserDto>(await _httpClient.GetAsync("/users/me"));
            return userDto?.ToUser();
        }
    }
}
