/*
 * Categories of failure, where Other, the first member, is the default value.
 */
namespace NorsaLix.Exceptions;

public enum ExceptionReason
{
    Other,
    NetworkIssue,
    ServerError,
    BadRequest,
    Forbidden,
    NotFound
}
