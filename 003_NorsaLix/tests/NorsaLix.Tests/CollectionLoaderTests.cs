/*
 * Tests the paging and selection behavior of SelectableCollectionLoaderViewModel through a small
 * subclass that serves pages of numbers, without any API. Every step runs on the main thread of a
 * started app session. One test checks paging across a failed refresh; the other checks a
 * selection restored by value.
 */
using NorsaLix.ViewModels;

namespace NorsaLix.Tests;

/// <summary>
/// The paging and selection rules that every list of the app rests on.
/// </summary>
public class CollectionLoaderTests
{
    /// <summary>
    /// Pages of numbers; while Fail is set, a page fails as a lost connection does.
    /// </summary>
    private sealed class Numbers : SelectableCollectionLoaderViewModel<string>
    {
        public bool Fail { get; set; }

        /// <summary>
        /// Pages count from 1, so page 2 of size 20 gives 20 to 39. While Fail is set, the method
        /// throws as soon as it is called, before any task is returned.
        /// </summary>
        protected override Task<IEnumerable<string>> GetSelectableItems(int pageNumber, int pageSize) =>
            Fail ? throw new HttpRequestException() : Task.FromResult(Enumerable.Range((pageNumber - 1) * pageSize, pageSize).Select(i => i.ToString()));

        /// <summary>
        /// Exposes SetSelectedItems so a selection can be set by value before any item has loaded.
        /// </summary>
        public void Restore(params string[] items) => SetSelectedItems(items);
    }

    [Fact]
    public async Task A_failed_refresh_keeps_the_pages_shown_and_the_next_page_follows_them()
    {
        var app = await AppSession.Start();

        var shown = await app.OnMain(async () =>
        {
            var numbers = new Numbers();
            await numbers.LoadMore();
            await numbers.LoadMore();
            numbers.Fail = true;
            await numbers.Refresh();
            numbers.Fail = false;
            // After the failed refresh, the next load asks for page 3.
            await numbers.LoadMore();
            return numbers.Items.Select(i => i.Item).ToList();
        });

        // Two pages before the refresh and one after give 0 to 59, which means pages of 20, with
        // no page lost or repeated by the failed refresh.
        Assert.Equal(Enumerable.Range(0, 60).Select(i => i.ToString()), shown);
    }

    [Fact]
    public async Task A_selection_restored_by_value_is_undone_by_a_tap_and_cleared_from_the_shown_rows()
    {
        var app = await AppSession.Start();

        await app.OnMain(async () =>
        {
            var numbers = new Numbers();
            // The selection is restored before any row exists.
            numbers.Restore("1", "2");
            await numbers.LoadMore();
            // Item "1" is at index 1 and is selected as soon as it loads.
            Assert.True(numbers.Items[1].IsSelected);

            // The tap toggles "1" off, leaving only "2" selected.
            numbers.UpdateIsSelected(numbers.Items[1]);
            Assert.Equal(1, numbers.SelectedItemsCount);

            numbers.ExitSelectionMode();
            // Exiting selection mode clears the flag on every shown row.
            Assert.DoesNotContain(numbers.Items, i => i.IsSelected);
        });
    }
}
