/*
 * Fetches one page of periodicities for a given instrument from the API and maps the returned DTOs
 * to models.
 */
using NorsaLix.Dtos;
using NorsaLix.Dtos.Instruments;
using NorsaLix.Helpers;
using NorsaLix.Models.Instruments;
using NorsaLix.Services.Client;

namespace NorsaLix.Services.Instruments.Periodicities
{
    public class PeriodicitiesService : IPeriodicitiesService
    {
        private readonly APIHttpClient _httpClient;
        public PeriodicitiesService(APIHttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<IEnumerable<Periodicity>> GetPeriodicitiesByInstrumentId(string instrumentId, int pageNumber, int pageSize)
        {
            // For example, instrument "abc", page 1 and size 10 request
            // "/instruments/abc/periodicities?pageNumber=1&pageSize=10".
            var response = await _httpClient.GetAsync($"/instruments/{instrumentId}/periodicities?pageNumber={pageNumber}&pageSize={pageSize}");
            var paginatedResponse = await SerializerHelper.Deserialize<PaginatedResponse<PeriodicityDto>>(response);

            // A null body or null Items yields an empty list instead of null.
            return paginatedResponse?.Items?.ToPeriodicities() ?? new List<Periodicity>();
        }
    }
}
