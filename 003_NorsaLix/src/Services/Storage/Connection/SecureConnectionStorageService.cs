using System.Text.Json;

namespace NorsaLix.Services.Storage.Connection;

public class SecureConnectionStorageService : SecureStorageService, IConnectionStorageService
{
    public async Task SetAccessToken(string token, DateTime expirationTime)
    {
        await SetAsync("bralanorAccessToken", token);
        // The expiry is stored as JSON text because secure storage holds only strings.
        await SetAsync("bralanorAccessTokenExpirationTime", JsonSerializer.Serialize(expirationTime));
    }

    public async Task<string?> GetAccessToken() => await SecureStorage.Default.GetAsync("bralanorAccessToken");

    /// <summary>
    /// The result of JsonSerializer.Deserialize throws if no expiry was ever stored, so call this
    /// only after SetAccessToken.
    /// </summary>
    public async Task<DateTime> GetAccessTokenExpirationTime() => JsonSerializer.Deserialize<DateTime>((await SecureStorage.Default.GetAsync("bralanorAccessTokenExpirationTime"))!);

    public async Task SetRefreshToken(string token)
    {
        await SetAsync("bralanorRefreshToken", token);
    }

    public async Task<string?> GetRefreshToken() => await SecureStorage.Default.GetAsync("bralanorRefreshToken");

    public async Task SetLastLogin(string lastLogin) => await SetAsync("bralanorLastLogin", lastLogin);

    public async Task<string?> GetLastLogin() => await SecureStorage.Default.GetAsync("bralanorLastLogin");

    /// <summary>
    /// The last login is kept, so it stays available after sign-out.
    /// </summary>
    public void ClearTokens()
    {
        SecureStorage.Default.Remove("bralanorAccessToken");
        SecureStorage.Default.Remove("bralanorAccessTokenExpirationTime");
        SecureStorage.Default.Remove("bralanorRefreshToken");
    }
}
