/*
 * Stores instrument filters in secure storage and rebuilds them into an InstrumentFilters model.
 * The filter values of each property are joined into one string under that property's key. Loading
 * splits that string back and tags each value with its property. Loading is synchronous: it blocks
 * on each async storage read before going on.
 */
using NorsaLix.Models.Instruments.Filters;
using static NorsaLix.Services.Storage.Filters.IFiltersStorageService;

namespace NorsaLix.Services.Storage.Filters;

public class SecureFiltersStorageService : SecureStorageService, IFiltersStorageService
{
    /// <summary>
    /// Values A and B for one property are stored as "A%%B" and split back into two filters on
    /// load.
    /// </summary>
    private const string FILTERS_PROPERTIES_SEPARATOR = "%%";

    public async Task SetGlobalFilter(string globalSearchValue) => await SetAsync(FILTERS_GLOBAL_KEY, globalSearchValue);

    public void ClearGlobalFilter() => SecureStorage.Default.Remove(FILTERS_GLOBAL_KEY);

    public async Task SetFiltersByProperty(InstrumentFilterProperty property, IEnumerable<InstrumentFilter> filters)
    {
        // An empty filter sequence stores an empty string, which LoadFiltersByProperty treats as
        // no filters.
        string valuesToStore = string.Join(FILTERS_PROPERTIES_SEPARATOR, filters.Select(f => f.Value));
        await SetAsync(GetFilterPropertyKey(property), valuesToStore);
    }

    public void ClearFiltersByProperty(InstrumentFilterProperty property) => SecureStorage.Default.Remove(GetFilterPropertyKey(property));

    public void ClearFilters()
    {
        ClearGlobalFilter();
        // Walks every enum member but None, so a newly added property is cleared without editing
        // this method.
        foreach (InstrumentFilterProperty property in Enum.GetValues<InstrumentFilterProperty>().Where(p => p != InstrumentFilterProperty.None))
            ClearFiltersByProperty(property);
    }

    public InstrumentFilters LoadInstrumentFilters()
    {
        InstrumentFilters filtersParameters = new();
        filtersParameters.Search = LoadSearch();
        // Every enum member but None must be mapped in the switch below, or loading throws
        // InvalidOperationException.
        foreach (InstrumentFilterProperty property in Enum.GetValues<InstrumentFilterProperty>().Where(p => p != InstrumentFilterProperty.None))
        {
            ICollection<InstrumentFilter> instrumentFilters = GetInstrumentFiltersParametersCollectionByProperty(property, filtersParameters);
            IEnumerable<InstrumentFilter> loadedFiltersOfProperty = LoadFiltersByProperty(property);
            foreach (InstrumentFilter loadedFilter in loadedFiltersOfProperty)
                instrumentFilters.Add(loadedFilter);
        }
        return filtersParameters;
    }

    private static string LoadSearch()
    {
        // Blocks until the read completes; Search gets null when no global filter has been stored.
        Task<string> loadTask = SecureStorage.GetAsync(FILTERS_GLOBAL_KEY)!;
        loadTask.Wait();
        return loadTask.Result;
    }

    private static ICollection<InstrumentFilter> GetInstrumentFiltersParametersCollectionByProperty(InstrumentFilterProperty property, InstrumentFilters filtersParameters)
    {
        // Returns the model's own collection, so the items added by LoadInstrumentFilters land in
        // the object it returns.
        return property switch
        {
            InstrumentFilterProperty.CLIENT_CODE => filtersParameters.ClientCodes,
            InstrumentFilterProperty.DESIGNATION => filtersParameters.Designations,
            InstrumentFilterProperty.LOCATION => filtersParameters.Locations,
            InstrumentFilterProperty.USAGE_STATUS => filtersParameters.UsageStatus,
            _ => throw new InvalidOperationException($"Property {property} is not mapped to any InstrumentFiltersParameters collection.")
        };
    }

    private static IEnumerable<InstrumentFilter> LoadFiltersByProperty(InstrumentFilterProperty property)
    {
        Task<string> loadTask = SecureStorage.GetAsync(GetFilterPropertyKey(property))!;
        loadTask.Wait();   
        string values = loadTask.Result;

        // Covers both a key that was never stored (null) and a stored empty string.
        if (string.IsNullOrEmpty(values))
            return Array.Empty<InstrumentFilter>();

        // The split is lazy and is enumerated once, when LoadInstrumentFilters copies each filter
        // into the model collection.
        return values.Split(FILTERS_PROPERTIES_SEPARATOR).Select(v => new InstrumentFilter { Value = v, Property = property });
    }
}
