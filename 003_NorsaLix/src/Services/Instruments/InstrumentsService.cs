/*
 * Fetches instruments from the API through the injected HTTP client, either as a page narrowed by
 * a set of filters, as a page matched by a global search string, or as one instrument by id. Both
 * list overloads build a relative URL in a StringBuilder, writing the path and pagination first
 * and then the query parameters that the filter helper produces. They then hand the URL to
 * SendRequest, which deserializes a paginated DTO response and maps its items to models.
 */
using NorsaLix.Dtos;
using NorsaLix.Dtos.Instruments;
using NorsaLix.Helpers;
using NorsaLix.Models.Instruments;
using NorsaLix.Models.Instruments.Filters;
using NorsaLix.Services.Client;
using NorsaLix.Services.Instruments.Filters;
using System.Text;

namespace NorsaLix.Services.Instruments
{
    public class InstrumentsService : IInstrumentsService
    {
        private readonly APIHttpClient _httpClient;
        public InstrumentsService(APIHttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<IEnumerable<Instrument>> GetInstruments(InstrumentFilters currentFilters, int pageNumber, int pageSize)
        {
            // Append query params to url
            var stringBuilder = new StringBuilder();
            // The path and the '?' that opens the query string must be written first, so that the
            // filter parameters appended next land inside the query.
            AppendBaseUrlAndPagination(stringBuilder, pageNumber, pageSize);

            AppendCurrentFilters(stringBuilder, currentFilters);
            return await SendRequest(stringBuilder.ToString());
        }

        public async Task<IEnumerable<Instrument>> GetInstruments(string globalSearch, int pageNumber, int pageSize)
        {
            var stringBuilder = new StringBuilder();
            AppendBaseUrlAndPagination(stringBuilder, pageNumber, pageSize);

            InstrumentFiltersParametersQueryHelper.ApplySearchFilter(stringBuilder, globalSearch);

            return await SendRequest(stringBuilder.ToString());
        }

        private async Task<IEnumerable<Instrument>> SendRequest(string url)
        {
            var response = await _httpClient.GetAsync(url);
            var paginatedResponse = await SerializerHelper.Deserialize<PaginatedResponse<InstrumentDto>>(response);

            // A null response body or null Items gives an empty list rather than null, so callers
            // can enumerate the result without checking.
            return paginatedResponse?.Items?.ToInstruments() ?? new List<Instrument>();
        }

        private static void AppendBaseUrlAndPagination(StringBuilder sb, int pageNumber, int pageSize)
        {
            // For example, page 2 with size 20 gives "/instruments?pageNumber=2&pageSize=20".
            sb.Append($"/instruments?pageNumber={pageNumber}&pageSize={pageSize}");
        }

        private static void AppendCurrentFilters(StringBuilder sb, InstrumentFilters currentFilters)
        {
            var currentFiltersString = InstrumentFiltersParametersQueryHelper.GetCurrentFiltersQueryParameters(currentFilters);
            sb.Append(currentFiltersString);
        }

        public async Task<Instrument> GetInstrumentById(string id)
        {
            var response = await _httpClient.GetAsync($"/instruments/{id}");

            // A non-success status returns null before any deserialization, so callers must handle
            // a missing instrument.
            if (!response.IsSuccessStatusCode)
            {
                return null;
            }


            var dto = await SerializerHelper.Deserialize<InstrumentDto>(response);

            return dto.ToInstrument();
        }

    }
}
