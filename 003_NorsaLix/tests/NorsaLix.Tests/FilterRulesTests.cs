/*
 * Checks the filter storage service and the per-property value query. The first test needs no
 * server. It writes a search text and two property lists through storage, loads them back as one
 * InstrumentFilters object, then clears everything and loads again. The second test signs in to a
 * fresh server and lists the values of two properties while a designation filter is set. It shows
 * that a property's own selection is left out when that property's values are counted, but still
 * narrows the counts of other properties.
 */
using Microsoft.Extensions.DependencyInjection;
using NorsaLix.Models.Instruments.Filters;
using NorsaLix.Services.Instruments.Filters;
using NorsaLix.Services.Storage.Filters;

namespace NorsaLix.Tests;

public class FilterRulesTests
{
    /// <summary>
    /// Builds one filter value. The tests pass the same property here and to the storage call.
    /// </summary>
    private static InstrumentFilter Filter(InstrumentFilterProperty property, string value) => new() { Property = property, Value = value };

    [Fact]
    public async Task Stored_filters_load_back_per_property_and_clear_together()
    {
        var app = await AppSession.Start();
        await app.OnMain(async () =>
        {
            var storage = app.Services.GetRequiredService<IFiltersStorageService>();
            await storage.SetGlobalFilter("cal");
            // An empty value is stored like any other and comes back in its place, so order and
            // blanks are kept.
            await storage.SetFiltersByProperty(InstrumentFilterProperty.DESIGNATION, [Filter(InstrumentFilterProperty.DESIGNATION, "Caliper"), Filter(InstrumentFilterProperty.DESIGNATION, "")]);
            await storage.SetFiltersByProperty(InstrumentFilterProperty.LOCATION, [Filter(InstrumentFilterProperty.LOCATION, "Laboratory")]);

            var loaded = storage.LoadInstrumentFilters();
            Assert.Equal("cal", loaded.Search);
            Assert.Equal(["Caliper", ""], loaded.Designations.Select(f => f.Value));
            Assert.All(loaded.Designations, f => Assert.Equal(InstrumentFilterProperty.DESIGNATION, f.Property));
            Assert.Equal("Laboratory", Assert.Single(loaded.Locations).Value);
            // A property that was never written loads as an empty list rather than null.
            Assert.Empty(loaded.ClientCodes);

            // ClearFilters is synchronous and also resets the search, as the null Search then
            // shows.
            storage.ClearFilters();
            loaded = storage.LoadInstrumentFilters();
            Assert.Null(loaded.Search);
            Assert.False(loaded.HasFilters());
        });
    }

    [Fact]
    public async Task Value_counts_leave_out_the_counted_property_own_filter()
    {
        await ApiServer.StartFresh();
        var app = await AppSession.Start();
        await app.SignIn();
        var filters = new InstrumentFilters();
        filters.Designations.Add(Filter(InstrumentFilterProperty.DESIGNATION, "Caliper"));

        var (designations, usageStatuses) = await app.OnMain(async () =>
        {
            var service = app.Services.GetRequiredService<IInstrumentsFiltersService>();
            return (await service.GetInstrumentsFiltersByProperty(InstrumentFilterProperty.DESIGNATION, null, filters, 1, 20),
                await service.GetInstrumentsFiltersByProperty(InstrumentFilterProperty.USAGE_STATUS, null, filters, 1, 20));
        });

        // Because the designation's own filter is left out, all 6 designations are listed, not
        // just the chosen one. The usage-status counts sum to 8, the instruments the designation
        // filter leaves.
        Assert.Equal(6, designations.Count());
        Assert.Equal(8, usageStatuses.Sum(f => f.InstrumentsCount));
        Assert.All(usageStatuses, f => Assert.Equal(InstrumentFilterProperty.USAGE_STATUS, f.Property));
    }
}
