/*
 * Wraps the API calls for managing interventions. Four paged lookups take search text and send it
 * to the definition, assessment, provider and worker endpoints; each reads a paginated DTO wrapper
 * and maps its items to models. Create, update and delete turn model data into DTOs and send POST,
 * PATCH or DELETE requests. All calls share the one injected APIHttpClient and need no set order.
 */
using NorsaLix.Dtos;
using NorsaLix.Dtos.Instruments.Interventions;
using NorsaLix.Helpers;
using NorsaLix.Models.Instruments.Interventions;
using NorsaLix.Services.Client;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace NorsaLix.Services.Instruments.Interventions;

public class InterventionsManagementService : IInterventionsManagementService
{
    /// <summary>
    /// The injected client is the class's only state, and each method builds a path relative to it.
    /// </summary>
    private readonly APIHttpClient _httpClient;

    public InterventionsManagementService(APIHttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    public async Task<IEnumerable<InterventionDefinition>> GetInterventionNames(string filterValue, int pageNumber, int pageSize)
    {
        // The filter text is URL-encoded, so characters such as '&' or '#' stay part of the search;
        // no text yet gives an empty search.
        var response = await _httpClient.GetAsync($"/intervention-definitions?search={Uri.EscapeDataString(filterValue ?? string.Empty)}&pageNumber={pageNumber}&pageSize={pageSize}");
        var pagedResponse = await SerializerHelper.Deserialize<PaginatedResponse<InterventionDefinitionDto>>(response);

        // If deserialization gives null, or the page has no Items, an empty list is returned
        // rather than null, so callers can enumerate the result without a check.
        return pagedResponse?.Items?.ToInterventionDefinitions() ?? new List<InterventionDefinition>();
    }

    public async Task<IEnumerable<Assessment>> GetAssessments(string filterValue, int pageNumber, int pageSize)
    {
        // Same pattern as the definitions lookup: pageNumber and pageSize pass through without
        // checks, so the server sets their allowed range.
        var response = await _httpClient.GetAsync($"/assessments?search={Uri.EscapeDataString(filterValue ?? string.Empty)}&pageNumber={pageNumber}&pageSize={pageSize}");
        var pagedResponse = await SerializerHelper.Deserialize<PaginatedResponse<AssessmentDto>>(response);

        return pagedResponse?.Items?.ToAssessments() ?? new List<Assessment>();
    }

    public async Task<IEnumerable<InterventionProvider>> GetProviders(string filterValue, int pageNumber, int pageSize)
    {
        // Same search, page and empty-list handling as above, against the provider endpoint.
        var response = await _httpClient.GetAsync($"/intervention-providers?search={Uri.EscapeDataString(filterValue ?? string.Empty)}&pageNumber={pageNumber}&pageSize={pageSize}");
        var pagedResponse = await SerializerHelper.Deserialize<PaginatedResponse<InterventionProviderDto>>(response);

        return pagedResponse?.Items?.ToInterventionProviders() ?? new List<InterventionProvider>();
    }

    public async Task<IEnumerable<InterventionWorker>> GetWorkers(string filterValue, int pageNumber, int pageSize)
    {
        // Same search, page and empty-list handling as above, against the worker endpoint.
        var response = await _httpClient.GetAsync($"/intervention-workers?search={Uri.EscapeDataString(filterValue ?? string.Empty)}&pageNumber={pageNumber}&pageSize={pageSize}");
        var pagedResponse = await SerializerHelper.Deserialize<PaginatedResponse<InterventionWorkerDto>>(response);

        return pagedResponse?.Items?.ToInterventionWorkers() ?? new List<InterventionWorker>();
    }

    public async Task CreateIntervention(InterventionCreationData creationData)
    {
        // The request body comes from the DTO mapping, and InstrumentId places the new
        // intervention under its instrument in the route.
        var content = SerializerHelper.Serialize(creationData.ToDto());
        await _httpClient.PostAsync($"/instruments/{creationData.InstrumentId}/interventions", content);
    }

    public async Task UpdateIntervention(InterventionUpdateData updateData)
    {
        var content = SerializerHelper.Serialize(updateData.ToDto());
        // PATCH sends the mapped DTO to the intervention addressed by Id.
        await _httpClient.PatchAsync($"/interventions/{updateData.Id}", content);
    }

    public async Task DeleteIntervention(Intervention intervention)
    {
        // Only the intervention's Id is used, and no body is sent.
        await _httpClient.DeleteAsync($"/interventions/{intervention.Id}");
    }
}
