/*
 * Keeps the session in platform secure storage: the access token with its expiry, the refresh
 * token and the last login name, each under its own key. The expiry is written as a JSON string
 * and parsed back on read. ClearTokens removes the three token entries and leaves the last login
 * in place.
 */
using System.Text.Json;

namespace NorsaLix.Services.Storage.Connection;

public class SecureConnectionStorageService : SecureStorageService, IConnectionStorageService
{
    public async Task SetAccessToken(string token, DateTime expirationTime)
    {
        await SetAsync("bralanorAccessToken", token);
        // Serializing the DateTime as JSON gives a string that GetAccessTokenExpirationTime can
        // deserialize back into the same value.
        await SetAsync("bralanorAccessTokenExpirationTime", JsonSerializer.Serialize(expirationTime));
    }

    /// <summary>
    /// Reads the key written by SetAccessToken and gives null when nothing is stored under it.
    /// </summary>
    public async Task<string?> GetAccessToken() => await SecureStorage.Default.GetAsync("bralanorAccessToken");

    /// <summary>
    /// Gives the default DateTime when no expiry is stored (never signed in, or tokens cleared),
    /// which the API handler takes as expired.
    /// </summary>
    public async Task<DateTime> GetAccessTokenExpirationTime() => await SecureStorage.Default.GetAsync("bralanorAccessTokenExpirationTime") is { } expirationTime ? JsonSerializer.Deserialize<DateTime>(expirationTime) : default;

    public async Task SetRefreshToken(string token)
    {
        await SetAsync("bralanorRefreshToken", token);
    }

    public async Task<string?> GetRefreshToken() => await SecureStorage.Default.GetAsync("bralanorRefreshToken");

    public async Task SetLastLogin(string lastLogin) => await SetAsync("bralanorLastLogin", lastLogin);

    public async Task<string?> GetLastLogin() => await SecureStorage.Default.GetAsync("bralanorLastLogin");

    public void ClearTokens()
    {
        SecureStorage.Default.Remove("bralanorAccessToken");
        SecureStorage.Default.Remove("bralanorAccessTokenExpirationTime");
        SecureStorage.Default.Remove("bralanorRefreshToken");
    }
}
