/*
 * Declares storage for the access token and its expiry, the refresh token and the last login;
 * ClearTokens is synchronous.
 */
namespace NorsaLix.Services.Storage.Connection;

public interface IConnectionStorageService
{
    Task SetAccessToken(string token, DateTime expirationTime);
    Task<string?> GetAccessToken();
    Task<DateTime> GetAccessTokenExpirationTime();
    Task SetRefreshToken(string token);
    Task<string?> GetRefreshToken();
    Task SetLastLogin(string lastLogin);
    Task<string?> GetLastLogin();
    void ClearTokens();
}
