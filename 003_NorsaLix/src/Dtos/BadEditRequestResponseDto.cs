/*
 * Holds the error body the API returns for a rejected edit and turns it into a service-layer
 * BadEditRequestResponse. The string error code is mapped to a BadRequestEditCode value on the
 * way.
 */
using NorsaLix.Services;

namespace NorsaLix.Dtos
{
    public class BadEditRequestResponseDto
    {
        public BadEditRequestResponseErrorDto? Error { get; set; }
    }

    public class BadEditRequestResponseErrorDto
    {
        public string Code { get; set; }
        public string Message { get; set; }
        public BadEditRequestResponseDataDto Data { get; set; }
    }

    public class BadEditRequestResponseDataDto
    {
        public string Property { get; set; }
        public int? MaxLength { get; set; }
    }

    public static class BadEditRequestResponseExtensions
    {
        /// <summary>
        /// When Error is null, Message, Property and MaxLength all come out null and Code becomes
        /// Other. Data is still created, so it is never null.
        /// </summary>
        public static BadEditRequestResponse ToBadEditRequestResponse(this BadEditRequestResponseDto dto)
        {
            return new BadEditRequestResponse
            {
                Code = MapToBadRequestEditCode(dto.Error?.Code),
                Message = dto.Error?.Message,
                Data = new BadEditRequestResponseData
                {
                    Property = dto.Error?.Data?.Property,
                    MaxLength = dto.Error?.Data?.MaxLength
                }
            };
        }

        /// <summary>
        /// A null code maps to Other, as does any unlisted string. Matching is exact and
        /// case-sensitive.
        /// </summary>
        private static BadRequestEditCode MapToBadRequestEditCode(string? codeAsString)
        {
            return codeAsString switch
            {
                "validation_missing_property" => BadRequestEditCode.MissingProperty,
                "validation_invalid_property_length" => BadRequestEditCode.InvalidPropertyLength,
                "validation_invalid_body" => BadRequestEditCode.InvalidBody,
                _ => BadRequestEditCode.Other
            };
        }
    }
}
