/*
 * Code-behind for a MAUI page that lists instruments, lets the user filter and search them, and
 * drives selection and navigation. The constructor stores the injected view models and initializes
 * the two filter view models. It then builds the XAML, makes the page its own binding context and
 * starts the first load. Navigation can pass "refresh" or "collapse" to reload the list or fold
 * the filter panel. A tap on a row either toggles its selection or opens its details, and a
 * scanned code becomes a quoted search that opens details directly when exactly one instrument
 * matches.
 */
using CommunityToolkit.Maui.Core.Platform;
using NorsaLix.Models.Instruments.Filters;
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
    /// <summary>
    /// Backing field for FiltersExpanded; the panel starts collapsed.
    /// </summary>
    private bool _filtersExpanded;

    public InstrumentsListViewModel InstrumentsVM { get; }
    public DisconnectionViewModel DisconnectionVM { get; }
    /// <summary>
    /// In the shown code, this is read only by OpenScannerClick.
    /// </summary>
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

        // The filter view models are initialized before InitializeComponent creates the XAML
        // elements that bind to them.
        InitServices();

        InitializeComponent();
        // The named activeFiltersLayout exists only after InitializeComponent. Setting
        // BindingContext to the page lets XAML bindings reach InstrumentsVM and the other view
        // models through the page's properties.
        BindableLayout.SetItemTemplate(activeFiltersLayout, CreateActiveFilterTemplate());
        BindingContext = this;

        InitCollection();
    }
    
    /// <summary>
    /// Write-only query property, set from the navigation query key "refresh". Only true reloads
    /// the list and re-initializes the clear-filters view model; false is ignored.
    /// </summary>
    public bool Refresh
    {
        set
        {
            if ( value )
            {
                InstrumentsVM.Refresh();
                InstrumentClearFiltersVM.Init();
            }
        }
    }
    
    /// <summary>
    /// Set from the "collapse" query key; true folds the filter panel through the same path the
    /// toggle uses.
    /// </summary>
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

    /// <summary>
    /// Raises PropertyChanged only when the value actually changes, so repeated writes of the same
    /// value stay silent.
    /// </summary>
    public bool FiltersExpanded
    {
        get => _filtersExpanded;
        set
        {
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
        // Fades the root element to full opacity over 500 ms each time the page appears. The
        // returned task is not awaited.
        root.FadeTo( 1, 500);
    }

    private void InitServices()
    {
        InstrumentClearFiltersVM.Init();
        InstrumentGlobalFilterVM.Init();
    }
    private void InitCollection()
    {
        // The page is passed to the item template both as root and in parentValues, so generated
        // rows can reach page members.
        instrumentsCollectionView.ItemTemplate = new DataTemplate(new InstrumentItemTemplate { root = this, parentValues = new object[] { this } }.LoadDataTemplate);

        // Each time the first batch arrives, the list scrolls back to the top. The empty view is
        // created only at this point, so this code assigns no EmptyView before data has loaded.
        InstrumentsVM.FirstBatchItemLoaded += () =>
        {
            instrumentsCollectionView.ScrollTo( 0, -1, ScrollToPosition.MakeVisible );
            instrumentsCollectionView.EmptyView = emptyViewTemplate.CreateContent();
        };

        // The initial load runs after the handler is subscribed, so the first FirstBatchItemLoaded
        // event is caught.
        InstrumentsVM.Refresh();
    }
    
    void ToggleFiltersSection( object sender, EventArgs e )
    {
        // The flag is flipped first and then drives which layout change is applied.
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
        // The panel height is capped at the window height minus 300. For example, an 800-high
        // window gives a cap of 500. If the scroll content is 650 high, the row becomes star-sized
        // so it fills the 500 and scrolls; if the content is shorter, the row keeps its current
        // sizing.
        filtersGrid.MaximumHeightRequest = Window.Height - 300;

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
        // The flag is reset here too, because the Collapse query path reaches this method without
        // going through the toggle.
        FiltersExpanded = false;
        filtersGrid.RowDefinitions = new RowDefinitionCollection()
        {
            new RowDefinition( new GridLength( 1, GridUnitType.Auto ) ),
        };

        // When collapsed, the panel is limited to a fixed 115 height with an auto-sized row.
        filtersGrid.MaximumHeightRequest = 115;
    }

    private async void InteractiveGridTapInteraction( object sender, InteractiveGridTappedEventArgs __ )
    {
        // Both casts use "as", so a sender that is not an InteractiveGrid, or a context of another
        // type, yields null.
        var selectableItemInstrumentVM = ( sender as InteractiveGrid ).BindingContext as SelectableItemViewModel<NorsaLix.Models.Instruments.Instrument>;

        if ( InstrumentsVM.IsSelectionMode )
        {
            InstrumentsVM.UpdateIsSelected( selectableItemInstrumentVM );
        }
        else
        {
            await InstrumentsVM.GoToDetails( selectableItemInstrumentVM );
        }
    }

    /// <summary>
    /// In selection mode, Back only leaves selection mode and is consumed; otherwise the default
    /// back behavior runs.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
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
        // Passes the current selection to the intervention creation page and waits for it to
        // return.
        await _interventionsNavigationVM.OpenInterventionCreationPageFromInstrumentsAndWait( InstrumentsVM.SelectedItems );
    }

    private async void OpenScannerClick( object _, EventArgs __ )
    {
        // Hiding the keyboard is not awaited, so the scanner opens without waiting for it.
        _ = searchBarEntry.HideKeyboardAsync();

        ( bool isSuccess, string content ) = await _scannerNavVM.OpenScannerPageAndWait();

        // A failed or cancelled scan leaves the list and filters unchanged.
        if ( !isSuccess )
        {
            return;
        }

        // Other filters are deactivated before the search is applied. The scanned text is wrapped
        // in double quotes, so ABC12 becomes "ABC12". After the refresh, details open only if
        // exactly one item remains.
        InstrumentsVM.DeactivateFilters();
        await InstrumentGlobalFilterVM.SetSearchFilter( $"\"{content}\"" );
        await InstrumentsVM.Refresh();

        if ( InstrumentsVM.Items.Count != 1 )
        {
            return;
        }

        await InstrumentsVM.GoToDetails( InstrumentsVM.Items.First() );
    }

    private async void ClearSearchFilter( object _, EventArgs __ )
    {
        // Clearing the search turns the regular filters back on before the search filter is
        // removed.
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
        // Filters are reactivated before the clear, the same order ClearSearchFilter uses.
        InstrumentsVM.ActivateFilters();
        await InstrumentClearFiltersVM.ClearFilters();
    }

    private DataTemplate CreateActiveFilterTemplate()
    {
        return new DataTemplate(() =>
        {
            var filterLabel = new Label
            {
                TextColor = FindStaticResource("PrimaryText") as Color,
                LineBreakMode = LineBreakMode.MiddleTruncation
            };
            // Each active filter shows its Value as text through the resource converter, truncated
            // in the middle when it is too long.
            filterLabel.SetBinding(Label.TextProperty, new Binding(
                nameof(InstrumentFilter.Value),
                converter: FindStaticResource("InstrumentFilterToStringConverter") as IValueConverter));

            var removeButton = new ImageButton
            {
                Source = ImageSource.FromFile("close_black"),
                WidthRequest = 20,
                HeightRequest = 20
            };
            Grid.SetColumn(removeButton, 1);
            // The remove command is taken from the clear-filters view model by way of root. The
            // "." binding passes the filter item itself as the parameter.
            removeButton.SetBinding(ImageButton.CommandProperty, new Binding(
                "InstrumentClearFiltersVM.RemoveFilterCommand",
                source: root));
            removeButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));

            var grid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto)
                }
            };
            grid.Children.Add(filterLabel);
            grid.Children.Add(removeButton);

            // The "Secondary" resource may be a Color or a Brush. The background takes it only as
            // a Color, and the stroke takes a Brush or wraps a Color in a SolidColorBrush.
            var secondary = FindStaticResource("Secondary");
            return new Border
            {
                BackgroundColor = secondary as Color,
                Stroke = secondary as Brush ?? (secondary is Color strokeColor ? new SolidColorBrush(strokeColor) : null),
                HeightRequest = 35,
                Padding = new Thickness(10, 5),
                Content = grid
            };
        });
    }

    /// <summary>
    /// Looks in the page's resources first, then the application's, and returns null if neither has
    /// the key. Callers use "as", so a missing key leaves that property null.
    /// </summary>
    private object FindStaticResource(string key)
    {
        if (Resources != null && Resources.TryGetValue(key, out var value))
        {
            return value;
        }

        if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
        {
            return value;
        }

        return null;
    }
}
