/*
 * Runs the signed-in instruments list against a fresh server. The first test covers paging and the
 * refusal of a pull to refresh while a page loads. It also covers search by designation and by a
 * client code holding an ampersand, then selection mode by long press and tap. The second test
 * picks a usage-status value on the filters page, then checks the narrowed list and its single
 * chip. It restarts a session on the same data folder to see the filter kept, removes it, then
 * filters by the ampersand client code.
 */
using AndroidHost;
using NorsaLix.Models.Instruments.Filters;
using NorsaLix.Resources.Strings;
using NorsaLix.Views.Custom.InteractiveGrid;
using NorsaLix.Views.Instruments;
using NorsaLix.Views.Instruments.Filters;

namespace NorsaLix.Tests;

public class InstrumentsListTests
{
    [Fact]
    public async Task List_loads_more_pages_searches_and_enters_selection_mode()
    {
        await ApiServer.StartFresh();
        var app = await AppSession.Start();
        var list = await app.SignIn();
        var vm = list.InstrumentsVM;

        // Scrolling near the end loads the next page; while it loads, a pull to refresh is refused.
        // The pull comes as soon as the load has disabled the refresh: a page from this machine's
        // server can arrive before the scroll's call returns.
        var (collection, refreshView) = await app.OnMain(() => (Screen.Find<CollectionView>(list).Single(), Screen.Find<RefreshView>(list).Single()));
        bool? pulled = null;
        // The refresh command's CanExecuteChanged fires when loading begins. The pull is tried at
        // the first such moment with IsLoading true, and pulled is set only once.
        vm.RefreshCommand.CanExecuteChanged += (_, _) =>
        {
            if (vm.IsLoading && pulled is null)
            {
                ((IRefreshView)refreshView).IsRefreshing = true;
                pulled = refreshView.IsRefreshing;
            }
        };
        // Execute raises the event before returning, so pulled is already set here. Assert.False
        // on a bool? also fails on null, which would mean no load started.
        Assert.False(await app.OnMain(() =>
        {
            collection.RemainingItemsThresholdReachedCommand.Execute(null);
            return pulled;
        }));
        await app.WaitFor(() => vm.IsLoading ? null : list);
        // Two pages of 20 make 40 rows. The distinct-id check catches a page appended twice.
        Assert.Equal(40, await app.OnMain(() => vm.Items.Count));
        Assert.Equal(vm.Items.Count, vm.Items.Select(i => i.Item.Id).Distinct().Count());

        await app.OnMain(async () =>
        {
            list.InstrumentGlobalFilterVM.Search = "Caliper";
            await list.InstrumentGlobalFilterVM.ApplySearchFilterCommand.ExecuteAsync(null);
        });
        // A count between 1 and 19 means the search result has replaced the two loaded pages.
        list = await app.WaitFor(() => vm.Items.Count is > 0 and < 20 ? list : null);
        Assert.All(vm.Items, i => Assert.Equal("Caliper", i.Item.Designation));

        // A client code holding "&" is searched for whole: its 16 instruments.
        await app.OnMain(async () =>
        {
            list.InstrumentGlobalFilterVM.Search = "R&D";
            await list.InstrumentGlobalFilterVM.ApplySearchFilterCommand.ExecuteAsync(null);
        });
        // All 16 instruments with that code come back, so the & travelled inside the value rather
        // than splitting the query.
        list = await app.WaitFor(() => vm.Items.Count == 16 ? list : null);
        Assert.All(vm.Items, i => Assert.Equal("R&D", i.Item.Code));

        // A long press on a row starts selection mode; a tap on another row then adds it.
        var rows = new[] { (InteractiveGrid)await app.Row(list, vm.Items, i => i == vm.Items[0]), (InteractiveGrid)await app.Row(list, vm.Items, i => i == vm.Items[1]) };
        await app.LongPress(rows[0]);
        // The page text shows the selected count, formatted from the resource with 1.
        Assert.Contains(string.Format(AppResources.InstrumentsListPage_SelectedCount, 1), await app.OnMain(() => Screen.Describe(list)));
        await app.Tap(rows[1]);
        Assert.Equal(2, vm.SelectedItemsCount);
        // In selection mode the tap adds the row instead of opening details, so the list page is
        // still current.
        Assert.IsType<InstrumentsListPage>(app.Host.CurrentPage);
        // Each selected row shows its visible check icon.
        Assert.All(rows, row => Assert.True(Screen.Find<Image>(row).Single(i => i.Source is FileImageSource { File: "check_circle_black" }).IsVisible));
        // The back press is handled (true) and ends selection mode instead of leaving the page.
        Assert.True(await app.OnMain(() => list.SendBackButtonPressed()));
        Assert.False(vm.IsSelectionMode);
    }

    [Fact]
    public async Task A_filter_chosen_on_its_page_narrows_the_list_shows_a_chip_and_is_kept_across_starts()
    {
        await ApiServer.StartFresh();
        // Both sessions get the same data folder, so the second start reads what the first one
        // stored.
        var dataFolder = AppSession.NewDataFolder();
        var app = await AppSession.Start(dataFolder);
        var list = await app.SignIn();

        await app.ChooseInSheet(list, AppResources.Filters_UsageStatus);
        var filtersPage = await app.WaitForPage<InstrumentsFiltersPage>();
        var filters = filtersPage.InstrumentPropertyFiltersVM;
        // Value rows arrive asynchronously. The 12 on the row is the count the list must then
        // show.
        var inUse = await app.WaitFor(() => filters.Items.FirstOrDefault(f => f.Item.Value == "In use"));
        Assert.Equal(12, inUse.Item.InstrumentsCount);
        await app.OnMain(async () =>
        {
            // Toggling the row and running the update command applies the selection to the list.
            filters.UpdateIsSelected(inUse);
            await filters.UpdateSelectedFiltersCommand.ExecuteAsync(null);
        });

        list = await app.WaitFor(() => list.InstrumentsVM.Items.Count == 12 ? list : null);
        Assert.All(list.InstrumentsVM.Items, i => Assert.Equal("In use", i.Item.UsageStatus));
        Assert.Equal("In use", Assert.Single(list.InstrumentClearFiltersVM.CurrentFilters).Value);
        // Exactly one chip is shown: one Border bound to an InstrumentFilter.
        Assert.Single(await app.OnMain(() => AndroidHost.Screen.Find<Border>(list).Where(b => b.BindingContext is InstrumentFilter).ToList()));

        var restarted = await AppSession.Start(dataFolder);
        // The restarted session reaches the list without signing in and already applies the stored
        // filter.
        var restartedList = await restarted.WaitForList();
        Assert.Equal(12, restartedList.InstrumentsVM.Items.Count);

        await restarted.ChooseInSheet(restartedList, AppResources.InstrumentsListPage_RemoveFiltersButton);
        // 20 rows is one unfiltered page.
        await restarted.WaitFor(() => restartedList.InstrumentsVM.Items.Count == 20 ? restartedList : null);
        Assert.Empty(restartedList.InstrumentClearFiltersVM.CurrentFilters);

        // A value holding "&" filters by the whole value.
        await restarted.ChooseInSheet(restartedList, AppResources.Filters_ClientCode);
        filters = (await restarted.WaitForPage<InstrumentsFiltersPage>()).InstrumentPropertyFiltersVM;
        var code = await restarted.WaitFor(() => filters.Items.FirstOrDefault(f => f.Item.Value == "R&D"));
        await restarted.OnMain(async () =>
        {
            filters.UpdateIsSelected(code);
            await filters.UpdateSelectedFiltersCommand.ExecuteAsync(null);
        });
        await restarted.WaitFor(() => restartedList.InstrumentsVM.Items.Count == 16 ? restartedList : null);
        Assert.All(restartedList.InstrumentsVM.Items, i => Assert.Equal("R&D", i.Item.Code));
    }
}
