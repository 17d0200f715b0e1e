/*
 * Checks the query string built from InstrumentFilters: the search is URL-escaped, each selected
 * value repeats its parameter name, and an excluded property is left out whole.
 */
using NorsaLix.Models.Instruments.Filters;
using NorsaLix.Services.Instruments.Filters;

namespace NorsaLix.Tests;

public class InstrumentFiltersQueryTests
{
    [Fact]
    public void Query_repeats_each_selected_value_and_drops_the_excluded_property()
    {
        var filters = new InstrumentFilters { Search = "\"CAL-001\"" };
        filters.Designations.Add(new InstrumentFilter { Property = InstrumentFilterProperty.DESIGNATION, Value = "Caliper" });
        filters.Designations.Add(new InstrumentFilter { Property = InstrumentFilterProperty.DESIGNATION, Value = "Gauge" });
        filters.UsageStatus.Add(new InstrumentFilter { Property = InstrumentFilterProperty.USAGE_STATUS, Value = "U" });

        // The quotes become %22 and the two designations give
        // designation=Caliper&designation=Gauge. Every parameter is prefixed with &.
        Assert.Equal("&search=%22CAL-001%22&designation=Caliper&designation=Gauge&usageStatus=U",
            InstrumentFiltersParametersQueryHelper.GetCurrentFiltersQueryParameters(filters));
        // Excluding DESIGNATION drops both of its values but keeps search and usageStatus.
        Assert.Equal("&search=%22CAL-001%22&usageStatus=U",
            InstrumentFiltersParametersQueryHelper.GetCurrentFiltersQueryParameters(filters, InstrumentFilterProperty.DESIGNATION));
    }
}
