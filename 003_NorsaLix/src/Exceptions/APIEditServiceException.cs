/*
 * Carries a rejected edit's BadRequestEditCode, the name of the offending property and an optional
 * maximum length, alongside the exception message.
 */
using NorsaLix.Services;

namespace NorsaLix.Exceptions
{
    public class APIEditServiceException : Exception
    {
        public BadRequestEditCode Code { get; set; }
        public string PropertyName { get; set; }
        public int? MaxLength { get; set; }

        public APIEditServiceException(BadRequestEditCode code, string message, string propertyName, int? maxLength = null) : base(message)
        {
            Code = code;
            PropertyName = propertyName;
            MaxLength = maxLength;
        }
    }
}
