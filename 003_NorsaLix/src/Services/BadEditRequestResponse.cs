/*
 * Describes an error reply to an edit request: a code, a message, and the offending property with
 * an optional maximum length.
 */
namespace NorsaLix.Services
{
    public class BadEditRequestResponse
    {
        public BadRequestEditCode Code { get; set; }
        public string Message { get; set; }
        public BadEditRequestResponseData Data { get; set; }
    }

    public class BadEditRequestResponseData
    {
        public string Property { get; set; }
        public int? MaxLength { get; set; }
    }
}
