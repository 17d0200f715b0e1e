/*
 * Outcomes of a token refresh: success, absence, failure, network error or unknown cause.
 */
namespace NorsaLix.Services.Token
{
    public enum RefreshTokenResult
    {
        Success,
        NotAvailable,
        Failed,
        NetworkError,
        UnknownIssue
    }
}
