using NorsaLix.Models.Instruments.Filters;
using System.Reflection;
using System.Text;

namespace NorsaLix.Services.Instruments.Filters;

/// <summary>
/// Provides helper methods for building a query parameters string from a <see cref="InstrumentFilters"/> object.
/// </summary>
public static class InstrumentFiltersParametersQueryHelper
{
    /// <summary>
    /// Generates a query parameters string from the given <see cref="InstrumentFilters"/> object.
    /// </summary>
    /// <param name="currentFilters">The current filter settings.</param>
    /// <param name="excludedFilterProperty">Optional. The filter property to exclude from the query parameters.</param>
    /// <returns>A query parameters string.</returns>
    public static string GetCurrentFiltersQueryParameters(InstrumentFilters currentFilters, InstrumentFilterProperty? excludedFilterProperty = null)
    {
        // The result always starts with "&" when non-empty, so callers can append it directly
        // after a URL that already has a "?" query.
        StringBuilder builder = new();
        ApplySearchFilter(builder, currentFilters.Search);
        IEnumerable<(string ListName, IEnumerable<InstrumentFilter> List)> listsToConsider;
        if (excludedFilterProperty.HasValue)
        {
            // Exclusion compares list references, so it only drops the exact list instance
            // returned here, not a list that merely holds equal filters.
            var filtersToExclude = currentFilters.GetFiltersByProperty(excludedFilterProperty.Value);
            listsToConsider = currentFilters.GetFiltersLists(filtersToExclude);
        }
        else
            listsToConsider = currentFilters.GetFiltersLists();

        // One parameter is repeated per selected value, e.g. two designations give
        // "&designation=A&designation=B".
        foreach ((var listName, var list) in listsToConsider)
        {
            var parameterName = MapListNameToQueryParameterName(listName);
            AppendParametersFromFiltersList(builder, parameterName, list);
        }
        return builder.ToString();
    }

    /// <summary>
    /// Applies a search filter to a <see cref="StringBuilder"/> object.
    /// </summary>
    /// <param name="sb">The StringBuilder object.</param>
    /// <param name="search">The search term to apply.</param>
    public static void ApplySearchFilter(StringBuilder sb, string? search)
    {
        if (string.IsNullOrWhiteSpace(search))
            return;
        // The term is URL-encoded, so characters such as "&", "#" or "+" stay part of it.
        sb.Append($"&search={Uri.EscapeDataString(search)}");
    }

    private static IEnumerable<(string ListName, IEnumerable<InstrumentFilter> List)> GetFiltersLists(this InstrumentFilters currentFilters, IEnumerable<InstrumentFilter>? filtersToExclude = null)
    {
        // Lists are discovered by reflection: any public property of InstrumentFilters typed as a
        // collection of InstrumentFilter becomes a query parameter, so a new such property also
        // needs a case in MapListNameToQueryParameterName or the build throws.
        return typeof(InstrumentFilters)
            .GetProperties()
            .Where(p => !p.IsSpecialName)
            .Where(p => p.PropertyType.IsAssignableTo(typeof(IEnumerable<InstrumentFilter>)))
            .Select(p => (p.Name, (IEnumerable<InstrumentFilter>)p.GetValue(currentFilters)!))
            .Where(tuple => tuple.Item2 != filtersToExclude);
    }

    private static void AppendParametersFromFiltersList(StringBuilder sb, string parameterName, IEnumerable<InstrumentFilter> filters)
    {
        foreach (var filter in filters)
        {
            sb.Append($"&{parameterName}={Uri.EscapeDataString(filter.Value ?? string.Empty)}");
        }
    }

    private static string MapListNameToQueryParameterName(string listName)
    {
        // These names must match those in
        // InstrumentsFiltersService.MapFilterPropertyToQueryParameterName, since both describe the
        // same API parameters.
        return listName switch
        {
            nameof(InstrumentFilters.ClientCodes) => "code",
            nameof(InstrumentFilters.Designations) => "designation",
            nameof(InstrumentFilters.Locations) => "currentLocation",
            nameof(InstrumentFilters.UsageStatus) => "usageStatus",
            _ => throw new Exception($"List name '{listName}' is not valid."),
        };
    }
}
