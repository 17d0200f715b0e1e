using NorsaLix.Models.Instruments;
using NorsaLix.ViewModels.Instruments.Details;
using NorsaLix.Views.Converters;

namespace NorsaLix.Views.Instruments.Details;

public partial class PeriodicitiesListPage : ContentPage
{
	public InstrumentInformationsViewModel InformationsVM { get; set; }
	public InstrumentPeriodicitiesViewModel PeriodicitiesVM { get; set; }

	public PeriodicitiesListPage(InstrumentInformationsViewModel informationsVM, InstrumentPeriodicitiesViewModel periodicitiesVM)
	{
		InformationsVM = informationsVM;
		PeriodicitiesVM = periodicitiesVM;
		InitializeComponent();

		// Bindings in the XAML start at this page, so the header and list reach their data through
		// the InformationsVM and PeriodicitiesVM paths.
		BindingContext = this;
		InitCollection();
	}

    protected override bool OnBackButtonPressed()
    {
        InformationsVM.NavigateBack();
        // Returning true stops the default back handling.
        return true;
    }


    private void InitCollection()
	{
		PeriodicitiesVM.FirstBatchItemLoaded += () =>
		{
			// Index 0 brings the list back to its first item after the first batch arrives.
			periodicitiesCollectionView.ScrollTo(0, -1);
		};
		// The view model loads the first page itself; asking for the next one now would run beside
		// that load and could lose or repeat a page.
	}
}
