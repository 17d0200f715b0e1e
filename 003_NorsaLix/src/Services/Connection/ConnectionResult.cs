/*
 * Outcomes of a connection attempt. Unknown is 0, so an unset result never reads as Ok.
 */
namespace NorsaLix.Services.Connection;

public enum ConnectionResult
{
    Unknown = 0,
    Ok = 1,
    MissingCredentials = 2,
    InvalidCredentials = 3,
    AccountSuspended = 4,
    AccountBlocked = 5,
    AccountExpired = 6,
    Unauthorized = 7,
    InvalidDevice = 8,
    CannotAccessAPI = 9,
    MissingClient = 10,
    InvalidClient = 11,
    UnsupportedGrantType = 12
}
