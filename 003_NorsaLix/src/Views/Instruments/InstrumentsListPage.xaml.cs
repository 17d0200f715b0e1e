using CommunityToolkit.Maui.Core.Platform;
using NorsaLix.ViewModels;
using NorsaLix.ViewModels.Connection;
using NorsaLix.ViewModels.Instruments;
using NorsaLix.ViewModels.Instruments.Filters;
using NorsaLix.ViewModels.Navigation;
using NorsaLix.Views.Custom.BottomSheet;
using NorsaLix.Views.Custom.InteractiveGrid;

namespace NorsaLix.Views.Instruments;

[QueryProperty( nameof( Refresh ), "refresh" )]
[QueryProperty( nameof( Collapse ), "collapse" )]
public partial class InstrumentsListPage : ContentPage
{
    private bool _filtersExpanded;

    public InstrumentsListViewModel InstrumentsVM { get; }
    public DisconnectionViewModel DisconnectionVM { get; }
    public readonly ScannerNavigationViewModel _scannerNavVM;
    public AboutPageNavigationViewModel AboutPageNavVM { get; }
    public readonly InstrumentInterventionsNavigationViewModel _interventionsNavigationVM;
    public InstrumentClearFiltersViewModel InstrumentClearFiltersVM { get; }
    public InstrumentGlobalFilterViewModel InstrumentGlobalFilterVM { get; }

    public InstrumentsListPage( InstrumentsListViewModel instrumentsVM,
                                DisconnectionViewModel disconnectionVM,
                                AboutPageNavigationViewModel aboutPageNavVM,
                                ScannerNavigationViewModel scannerNavVM,
                                InstrumentClearFiltersViewModel instrumentClearFiltersVM,
                                InstrumentGlobalFilterViewModel instrumentListFiltersVM,
                                InstrumentInterventionsNavigationViewModel interventionNavigationVM )
    {
        InstrumentsVM = instrumentsVM;
        DisconnectionVM = disconnectionVM;
        AboutPageNavVM = aboutPageNavVM;

        InstrumentClearFiltersVM = instrumentClearFiltersVM;
        InstrumentGlobalFilterVM = instrumentListFiltersVM;

        _scannerNavVM = scannerNavVM;
        _interventionsNavigationVM = interventionNavigationVM;

        // The filter view models are initialised before InitializeComponent, so their state is
        // ready when the XAML bindings first read it.
        InitServices();

        InitializeComponent();
        // The page is its own binding context, so the XAML binds to the view model properties
        // exposed here.
        BindingContext = this;

        InitCollection();
    }
    
    public bool Refresh
    {
        set
        {
            // The query properties act only on true; a false value does nothing.
            if ( value )
            {
                InstrumentsVM.Refresh();
                InstrumentClearFiltersVM.Init();
            }
        }
    }
    
    public bool Collapse
    {
        set
        {
            if ( value )
            {
                CollapseFilters();
            }
        }
    }

    public bool FiltersExpanded
    {
        get => _filtersExpanded;
        set
        {
            // The change notification is raised only when the value actually changes.
            if ( value == _filtersExpanded )
            {
                return;
            }

            _filtersExpanded = value;
            OnPropertyChanged( nameof( FiltersExpanded ) );
        }
    }

    protected override void OnAppearing()
    {
        behind.FadeTo( 1, 500);
    }

    private void InitServices()
    {
        InstrumentClearFiltersVM.Init();
        InstrumentGlobalFilterVM.Init();
    }
    private void InitCollection()
    {
        // The list scrolls back to the top and the empty view is attached only once the first
        // batch has loaded.
        InstrumentsVM.FirstBatchItemLoaded += () =>
        {
            instrumentsCollectionView.ScrollTo( 0, -1, ScrollToPosition.MakeVisible );
            instrumentsCollectionView.EmptyView = emptyViewTemplate.CreateContent();
        };

        InstrumentsVM.Refresh();
    }
    
    void ToggleFiltersSection( object b, EventArgs e )
    {
        FiltersExpanded = !FiltersExpanded;

        if ( FiltersExpanded )
        {
            ExpandFilters();
        }
        else
        {
            CollapseFilters();
        }
    }

    private void ExpandFilters() 
    {
        // The expanded filters are capped at the window height minus 300.
        filtersGrid.MaximumHeightRequest = Window.Height - 300;

        // A star row, which fills the capped height, is used only when the filter content is
        // taller than that cap; otherwise the current rows are kept.
        if (filtersGrid.MaximumHeightRequest < filtersScrollView.ContentSize.Height)
        {
            filtersGrid.RowDefinitions = new RowDefinitionCollection()
            {
                new RowDefinition( new GridLength( 1, GridUnitType.Star ) ),
            };
        }
    }

    private void CollapseFilters()
    {
        // Collapsing through the query property or the toggle always leaves FiltersExpanded false.
        FiltersExpanded = false;
        filtersGrid.RowDefinitions = new RowDefinitionCollection()
        {
            new RowDefinition( new GridLength( 1, GridUnitType.Auto ) ),
        };

        // Collapsing resets the row to Auto sizing with a 115 maximum height, undoing any star row
        // set on expand.
        filtersGrid.MaximumHeightRequest = 115;
    }

    private async void InteractiveGridTapInteraction( object sender, InteractiveGridTappedEventArgs __ )
    {
        var selectableItemInstrumentVM = ( sender as InteractiveGrid ).BindingContext as SelectableItemViewModel<NorsaLix.Models.Instruments.Instrument>;

        // In selection mode a tap toggles the item's selection instead of opening its details.
        if ( InstrumentsVM.IsSelectionMode )
        {
            InstrumentsVM.UpdateIsSelected( selectableItemInstrumentVM );
        }
        else
        {
            await InstrumentsVM.GoToDetails( selectableItemInstrumentVM );
        }
    }

    protected override bool OnBackButtonPressed()
    {
        // Back leaves selection mode first and returns true to consume the press; otherwise the
        // default back navigation runs.
        if ( InstrumentsVM.IsSelectionMode )
        {
            InstrumentsVM.ExitSelectionMode();
            return true;
        }
        else
        {
            return base.OnBackButtonPressed();
        }
    }

    private async void CreateInterventions_Tapped( object _, TappedEventArgs __ )
    {
        await _interventionsNavigationVM.OpenInterventionCreationPageFromInstrumentsAndWait( InstrumentsVM.SelectedItems );
    }

    private async void OpenScannerClick( object _, EventArgs __ )
    {
        // The keyboard hide is not awaited, so the scanner page opens without waiting for the
        // keyboard to close.
        _ = searchBarEntry.HideKeyboardAsync();

        ( bool isSuccess, string content ) = await _scannerNavVM.OpenScannerPageAndWait();

        // A cancelled or failed scan leaves the filters and the search untouched.
        if ( !isSuccess )
        {
            return;
        }

        // Search results from a scan replace the active filters; ActivateFilters in the clear and
        // re-enable handlers turns them back on.
        InstrumentsVM.DeactivateFilters();
        // The scanned text is wrapped in double quotes before it becomes the search term, so the
        // search receives it as one quoted string.
        await InstrumentGlobalFilterVM.SetSearchFilter( $"\"{content}\"" );
        await InstrumentsVM.Refresh();

        // Details open only when exactly one instrument matches; with zero or several matches the
        // filtered list stays on screen.
        if ( InstrumentsVM.Items.Count != 1 )
        {
            return;
        }

        await InstrumentsVM.GoToDetails( InstrumentsVM.Items.First() );
    }

    private async void ClearSearchFilter( object _, EventArgs __ )
    {
        InstrumentsVM.ActivateFilters();
        await InstrumentGlobalFilterVM.ClearSearchFilter();
        await searchBarEntry.HideKeyboardAsync();
        searchBarEntry.Unfocus();
    }

    private async void ReEnableFilters( object _, EventArgs __ )
    {
        InstrumentsVM.ActivateFilters();
        await InstrumentsVM.Refresh();
    }

    private async void ClearFiltersTapped( object _, BottomSheetItemTappedEventArgs __ )
    {
        InstrumentsVM.ActivateFilters();
        await InstrumentClearFiltersVM.ClearFilters();
    }
}
