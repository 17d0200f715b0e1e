/*
 * Fetches one page of an instrument's interventions, asking the API to include their documents,
 * and maps the paged DTOs to intervention models.
 */
using NorsaLix.Dtos;
using NorsaLix.Dtos.Instruments.Interventions;
using NorsaLix.Helpers;
using NorsaLix.Models.Instruments.Interventions;
using NorsaLix.Services.Client;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NorsaLix.Services.Instruments.Interventions;

public class InterventionsService : IInterventionsService
{
    private readonly APIHttpClient _httpClient;

    public InterventionsService(APIHttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    public async Task<IEnumerable<Intervention>> GetInterventionsByInstrumentId(string instrumentId, int pageNumber, int pageSize) 
    {
        var response = await _httpClient.GetAsync($"/instruments/{instrumentId}/interventions?pageNumber={pageNumber}&pageSize={pageSize}&include=documents");
        var pagedResponse = await SerializerHelper.Deserialize<PaginatedResponse<InterventionDto>>(response);

        // A null result or missing Items gives an empty list, so callers always get a sequence
        // even when nothing is returned.
        return pagedResponse?.Items?.ToInterventions() ?? new List<Intervention>();
    }
}
