/*
 * Contract for persisting instrument filters: one global search string, plus one entry per filter
 * property whose key joins a shared prefix with the property's enum name, for example
 * filters_property_LOCATION.
 */
using NorsaLix.Models.Instruments.Filters;

namespace NorsaLix.Services.Storage.Filters;

public interface IFiltersStorageService
{
    protected const string FILTERS_GLOBAL_KEY = "filters_global";
    protected const string FILTERS_PROPERTY_BASE_KEY = "filters_property_";

    protected static string GetFilterPropertyKey(InstrumentFilterProperty property) => $"{FILTERS_PROPERTY_BASE_KEY}{property}";

    Task SetGlobalFilter(string globalSearchValue);
    void ClearGlobalFilter();

    Task SetFiltersByProperty(InstrumentFilterProperty property, IEnumerable<InstrumentFilter> filters);
    void ClearFiltersByProperty(InstrumentFilterProperty property);

    void ClearFilters();

    InstrumentFilters LoadInstrumentFilters();
}
