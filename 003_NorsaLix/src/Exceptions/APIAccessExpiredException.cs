/*
 * Signals that access to the API has expired and carries no data of its own.
 */
namespace NorsaLix.Exceptions
{
    public class APIAccessExpiredException : Exception
    {
        public APIAccessExpiredException() { }
    }
}
