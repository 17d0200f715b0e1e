/*
 * Tags a failed API call with an ExceptionReason and leaves the base exception message at its
 * default.
 */
namespace NorsaLix.Exceptions
{
    public class APIServiceException : Exception
    {
        public ExceptionReason Reason { get; set; }

        public APIServiceException(ExceptionReason reason)
        {
            Reason = reason;
        }
    }
}
