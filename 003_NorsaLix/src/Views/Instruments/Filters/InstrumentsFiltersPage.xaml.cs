/*
 * Shows instrument property filters from the view model passed in. The constructor binds that view
 * model and starts loading, and the list scrolls to the top when the first batch arrives. Pressing
 * back commits the selected filters, and a long press shows an item's filter value as a tooltip.
 */
namespace NorsaLix.Views.Instruments.Filters;

using CommunityToolkit.Maui.Converters;
using NorsaLix.ViewModels;
using NorsaLix.ViewModels.Instruments.Filters;
using NorsaLix.Views.Converters;
using NorsaLix.Views.Custom.InteractiveGrid;

public partial class InstrumentsFiltersPage : ContentPage
{
    public InstrumentPropertyFiltersViewModel InstrumentPropertyFiltersVM { get; private set; }

    public InstrumentsFiltersPage(InstrumentPropertyFiltersViewModel instrumentPropertyFiltersVM)
    {
        InstrumentPropertyFiltersVM = instrumentPropertyFiltersVM;
        InitializeComponent();
        BindingContext = instrumentPropertyFiltersVM;
        // Runs after InitializeComponent because the handler it attaches uses
        // filtersCollectionView.
        InitCollection();
    }

    protected override bool OnBackButtonPressed()
    {
        InstrumentPropertyFiltersVM.UpdateSelectedFilters();
        // Returning true marks the press as handled, so MAUI's default back navigation does not
        // run.
        return true;
    }

    private void InitCollection()
    {
        // Subscribed before LoadMore so a first batch raised during that call still triggers the
        // scroll.
        InstrumentPropertyFiltersVM.FirstBatchItemLoaded += () => { filtersCollectionView.ScrollTo(0, animate: true); };
        InstrumentPropertyFiltersVM.LoadMore();
    }

    private void InteractiveGrid_LongPressed(object sender, InteractiveGridLongPressedEventArgs e)
    {
        InteractiveGrid interactiveGrid = sender as InteractiveGrid;
        Helpers.SnackbarHelper.DisplayTooltip((interactiveGrid.BindingContext as SelectableItemViewModel<NorsaLix.Models.Instruments.Filters.InstrumentFilter>).Item.Value, interactiveGrid);
    }
}
