/*
 * Declares a single asynchronous operation that refreshes the access token and reports a
 * RefreshTokenResult.
 */
namespace NorsaLix.Services.Token
{
    public interface ITokenService
    {
        Task<RefreshTokenResult> RefreshAccessToken();
    }
}
