/*
 * Reasons an edit was rejected as a bad request, with Other as 0.
 */
namespace NorsaLix.Services;

public enum BadRequestEditCode
{
    Other = 0,
    MissingProperty = 1,
    InvalidPropertyLength = 2,
    InvalidBody = 3
}
