using NorsaLix.Dtos.Instruments.Filters;
using NorsaLix.Models.Instruments.Filters;
using NorsaLix.Services.Client;
using System.Text;

namespace NorsaLix.Services.Instruments.Filters;

/// <summary>
/// Provides services to manage and fetch instrument filters from API.
/// </summary>
public class InstrumentsFiltersService : IInstrumentsFiltersService
{
    private readonly APIHttpClient _httpClient;

    /// <summary>
    /// Constructs a new instance of <see cref="InstrumentsFiltersService"/>.
    /// </summary>
    /// <param name="httpClient">The HTTP client to use for API calls.</param>
    public InstrumentsFiltersService(APIHttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    /// <summary>
    /// Fetches a paginated collection of instrument filters based on a specific property and search term.
    /// </summary>
    /// <param name="filterProperty">The specific instrument filter property to retrieve.</param>
    /// <param name="valueSearch">The specific value to search.</param>
    /// <param name="currentFiltersParameters">The current applied filters.</param>
    /// <param name="pageNumber">The page number of the results to fetch (1-indexed).</param>
    /// <param name="pageSize">The number of results to return per page.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains the collection of <see cref="InstrumentFilter"/>.</returns>
    public async Task<IEnumerable<InstrumentFilter>> GetInstrumentsFiltersByProperty(InstrumentFilterProperty filterProperty, string? valueSearch, InstrumentFilters currentFiltersParameters, int pageNumber, int pageSize)
    {
        StringBuilder sb = new();
        // Order matters: the base path carries the "?" and every later part starts with "&".
        AppendBaseUrlAndPagination(sb, pageNumber, pageSize);
        AppendFilterProperty(sb, filterProperty);
        AppendValueSearch(sb, valueSearch);
        // The property being counted is excluded from the current filters, so its own selected
        // values do not narrow the counts offered for it.
        AppendCurrentFilters(sb, currentFiltersParameters, filterProperty);

        var response = await _httpClient.GetAsync(sb.ToString());

        var dtos = await Helpers.SerializerHelper.Deserialize<Dtos.PaginatedResponse<InstrumentFilterDto>>(response);

        // A missing body or missing items yields an empty list rather than null.
        return dtos?.Items?.ToInstrumentFilters(filterProperty) ?? new List<InstrumentFilter>();
    }

    private static void AppendBaseUrlAndPagination(StringBuilder sb, int pageNumber, int pageSize)
    {
        sb.Append($"/instruments/value-counts?pageNumber={pageNumber}&pageSize={pageSize}");
    }

    private static void AppendFilterProperty(StringBuilder sb, InstrumentFilterProperty filterProperty)
    {
        // Throws for any InstrumentFilterProperty value not mapped below.
        sb.Append($"&property={MapFilterPropertyToQueryParameterName(filterProperty)}");
    }

    private static string MapFilterPropertyToQueryParameterName(InstrumentFilterProperty filterProperty)
    {
        return filterProperty switch
        {
            InstrumentFilterProperty.CLIENT_CODE => "code",
            InstrumentFilterProperty.DESIGNATION => "designation",
            InstrumentFilterProperty.USAGE_STATUS => "usageStatus",
            InstrumentFilterProperty.LOCATION => "currentLocation",
            _ => throw new Exception($"Filter property '{filterProperty}' is not valid."),
        };
    }

    private static void AppendValueSearch(StringBuilder sb, string? valueSearch)
    {
        if (string.IsNullOrWhiteSpace(valueSearch))
            return;
        // The value search is URL-encoded, so reserved characters such as "&" stay part of it.
        sb.Append($"&valueSearch={Uri.EscapeDataString(valueSearch)}");
    }

    private static void AppendCurrentFilters(StringBuilder sb, InstrumentFilters currentFilters, InstrumentFilterProperty excludedFilterProperty)
    {
        var currentFiltersParameters = InstrumentFiltersParametersQueryHelper.GetCurrentFiltersQueryParameters(currentFilters, excludedFilterProperty);
        sb.Append(currentFiltersParameters);
    }
}
