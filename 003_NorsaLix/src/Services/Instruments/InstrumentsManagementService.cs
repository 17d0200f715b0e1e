/*
 * Fetches paginated lookup lists (locations, managers, manufacturers, manufacturer references,
 * statuses, usage statuses) from an HTTP API and sends instrument updates. Each list method builds
 * a relative query URL, sends a GET through the injected client, deserializes a
 * `PaginatedResponse` of DTOs, and maps its `Items` to model objects. The injected client is the
 * class's only state. No method depends on another having been called first.
 */
using NorsaLix.Dtos;
using NorsaLix.Dtos.Instruments;
using NorsaLix.Helpers;
using NorsaLix.Models.Instruments;
using NorsaLix.Services.Client;

namespace NorsaLix.Services.Instruments;

public class InstrumentsManagementService : IInstrumentsManagementService
{
    /// <summary>
    /// Every request in this class goes through this one client instance.
    /// </summary>
    private readonly APIHttpClient _httpClient;

    public InstrumentsManagementService(APIHttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    public async Task<IEnumerable<InstrumentLocation>> GetLocations(string code, string searchValue, int pageNumber, int pageSize)
    {
        // code is URL-encoded like searchValue, so characters such as '&', '=' or '#' stay part
        // of it.
        var url = $"/locations?code={Uri.EscapeDataString(code ?? string.Empty)}&pageNumber={pageNumber}&pageSize={pageSize}";
        // The search parameter is added only when the text has a non-whitespace character, so ""
        // or "   " sends no search filter at all. Page values are sent as given, unchecked.
        if (!string.IsNullOrWhiteSpace(searchValue))
            url += $"&search={Uri.EscapeDataString(searchValue)}";

        var response = await _httpClient.GetAsync(url);
        var result = (await SerializerHelper.Deserialize<PaginatedResponse<InstrumentLocationDto>>(response))?.Items
            ?.ToLocations();
        
        return result ?? Array.Empty<InstrumentLocation>();
    }
    
    public async Task<IEnumerable<InstrumentManager>> GetManagers(string code, string searchValue, int pageNumber, int pageSize)
    {
        // A null code becomes an empty string, so the request carries "code=" rather than leaving
        // the parameter out.
        var url = $"/managers?code={Uri.EscapeDataString(code ?? string.Empty)}&pageNumber={pageNumber}&pageSize={pageSize}";
        if (!string.IsNullOrWhiteSpace(searchValue))
            url += $"&search={Uri.EscapeDataString(searchValue)}";

        var response = await _httpClient.GetAsync(url);
        var result = (await SerializerHelper.Deserialize<PaginatedResponse<InstrumentManagerDto>>(response))?.Items
            ?.ToManagers();
        return result ?? Array.Empty<InstrumentManager>();
    }

    public async Task<IEnumerable<InstrumentManufacturer>> GetManufacturers(string designation, string searchValue, int pageNumber, int pageSize)
    {
        // Manufacturers are filtered by designation instead of code; otherwise the request, null
        // handling and empty fallback match `GetLocations`.
        var url = $"/manufacturers?designation={Uri.EscapeDataString(designation ?? string.Empty)}&pageNumber={pageNumber}&pageSize={pageSize}";
        if (!string.IsNullOrWhiteSpace(searchValue))
            url += $"&search={Uri.EscapeDataString(searchValue)}";

        var response = await _httpClient.GetAsync(url);
        var result = (await SerializerHelper.Deserialize<PaginatedResponse<InstrumentManufacturerDto>>(response))?.Items
            ?.ToManufacturers();
        return result ?? Array.Empty<InstrumentManufacturer>();
    }

    public async Task<IEnumerable<InstrumentManufacturerReference>> GetManufacturerReferences(string designation,
        string type, string manufacturer,
        string searchValue, int pageNumber, int pageSize)
    {
        // designation, type and manufacturer are URL-encoded, so a name holding '&' or '=' stays
        // one value.
        var url =
            $"/manufacturer-references?designation={Uri.EscapeDataString(designation ?? string.Empty)}&type={Uri.EscapeDataString(type ?? string.Empty)}&manufacturer={Uri.EscapeDataString(manufacturer ?? string.Empty)}&pageNumber={pageNumber}&pageSize={pageSize}";
        // A manufacturer such as "A&B" is sent as "A%26B" in the query string, with the optional
        // search appended after the paging values.
        if (!string.IsNullOrWhiteSpace(searchValue))
            url += $"&search={Uri.EscapeDataString(searchValue)}";

        var response = await _httpClient.GetAsync(url);
        var result = (await SerializerHelper.Deserialize<PaginatedResponse<InstrumentManufacturerReferenceDto>>(response))?.Items
            ?.ToManufacturerReferences();
        return result ?? Array.Empty<InstrumentManufacturerReference>();
    }

    public async Task<IEnumerable<InstrumentStatus>> GetStatuses(string searchValue, int pageNumber, int pageSize)
    {
        // Statuses take no code or designation filter, only paging and the optional search text.
        var url = $"/statuses?pageNumber={pageNumber}&pageSize={pageSize}";
        if (!string.IsNullOrWhiteSpace(searchValue))
            url += $"&search={Uri.EscapeDataString(searchValue)}";

        var response = await _httpClient.GetAsync(url);
        var result = (await SerializerHelper.Deserialize<PaginatedResponse<InstrumentStatusDto>>(response))?.Items
            ?.ToStatuses();
        
        return result ?? Array.Empty<InstrumentStatus>();
    }
    
    /// <summary>
    /// Delegates straight to `GetLocations`, so temporary locations come from the same /locations
    /// request and mapping as ordinary ones.
    /// </summary>
    public Task<IEnumerable<InstrumentLocation>> GetTemporaryLocations(string code, string searchValue, int pageNumber, int pageSize)
    {
        return GetLocations(code, searchValue, pageNumber, pageSize);
    }

    public async Task<IEnumerable<InstrumentUsageStatus>> GetUsageStatuses(string searchValue, int pageNumber, int pageSize)
    {
        // Same pattern as `GetStatuses`, against the usage-statuses endpoint with its own DTO
        // mapping.
        var url = $"/usage-statuses?pageNumber={pageNumber}&pageSize={pageSize}";
        if (!string.IsNullOrWhiteSpace(searchValue))
            url += $"&search={Uri.EscapeDataString(searchValue)}";

        var response = await _httpClient.GetAsync(url);
        var result = (await SerializerHelper.Deserialize<PaginatedResponse<InstrumentUsageStatusDto>>(response))?.Items
            ?.ToUsageStatuses();
        return result ?? Array.Empty<InstrumentUsageStatus>();
    }

    public async Task UpdateInstrument(InstrumentUpdateData updateData)
    {
        // A null `updateData` throws a NullReferenceException here before any request is sent.
        var url = $"/instruments/{updateData.Id}";
        var content = SerializerHelper.Serialize(updateData.ToDto());
        // The response is not read or checked, so the task completes without returning any result.
        await _httpClient.PatchAsync(url, content);
    }
}
