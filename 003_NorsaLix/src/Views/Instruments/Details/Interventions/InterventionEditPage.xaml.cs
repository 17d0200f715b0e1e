/*
 * Provides a modal page that either edits one intervention or creates interventions for one or
 * more instruments. Each public constructor sets the mode and registers a ServicesInitialized
 * callback that passes its data to the management view model. Validating disables both buttons,
 * then calls update or create depending on the mode. On success it shows a snackbar and closes.
 * Close awaits the navigation view model before reporting the outcome through InvokeClosed.
 */
using Microsoft.Extensions.DependencyInjection;
using NorsaLix.Helpers;
using NorsaLix.Models.Instruments.Interventions;
using NorsaLix.Models.Instruments;
using NorsaLix.ViewModels.Instruments.Details.Interventions;
using NorsaLix.ViewModels.Navigation;
using NorsaLix.Resources.Strings;

namespace NorsaLix.Views.Instruments.Details.Interventions;

public partial class InterventionEditPage : ModalPage
{
    public InstrumentInterventionsNavigationViewModel InterventionNavigationVM { get; private set; }
    public InstrumentInterventionManagementViewModel InterventionManagementVM { get; private set; }

	private bool _isUpdateMode;
	/// <summary>
	/// The setter also writes titleLabel, so it must run after InitializeComponent. Each public
	/// constructor chains to this() first, which guarantees that order.
	/// </summary>
	private bool IsUpdateMode
	{
		get => _isUpdateMode;
		set
		{
			_isUpdateMode = value;
			titleLabel.Text = value ? AppResources.InstrumentsInterventionPage_UpdateIntervention : AppResources.InstrumentsInterventionPage_NewIntervention;
		}
	}

    public InterventionEditPage(Intervention intervention, Instrument instrument) : this()
    {
		IsUpdateMode = true;
        // This is deferred to the callback because InterventionManagementVM stays null until
        // InitializeServices assigns it.
        ServicesInitialized += () => InterventionManagementVM.SetInterventionAndInstrument(intervention, instrument);
    }
    public InterventionEditPage(Instrument instrument) : this(new Instrument[] { instrument })
    {
    }
    public InterventionEditPage(IEnumerable<Instrument> instruments) : this()
	{
		IsUpdateMode = false;
		ServicesInitialized += () => InterventionManagementVM.SetDefaultInterventionAndInstruments(instruments);
	}
    private InterventionEditPage()
    {
        InitializeComponent();
    }

    protected override void InitializeServices(IServiceProvider servicesProvider)
	{
		InterventionNavigationVM = servicesProvider.GetRequiredService<InstrumentInterventionsNavigationViewModel>();
		InterventionManagementVM = servicesProvider.GetRequiredService<InstrumentInterventionManagementViewModel>();
		BindingContext = this;
	}

	/// <summary>
	/// Returning true consumes the back press. The page then closes through Close and reports a
	/// failure.
	/// </summary>
	protected override bool OnBackButtonPressed()
	{
		Close(false);
		return true;
	}

	private void CancelCreationTappedEvent(object sender, TappedEventArgs __) => Close(false);
	
	private async void ValidateInterventionTappedEvent(object sender, TappedEventArgs __)
	{
		// Both buttons stay disabled during the await so a second tap cannot save twice. They are
		// re-enabled only when the save returns false.
		SetButtonsIsEnabled(false);
		if (await (IsUpdateMode ? InterventionManagementVM.UpdateIntervention() : InterventionManagementVM.CreateInterventions()))
		{
			SnackbarHelper.DisplayInfo(IsUpdateMode ? AppResources.InstrumentsInterventionPage_UpdatedIntervention : AppResources.InstrumentsInterventionPage_CreatedIntervention, null);
			Close(true);
		}
		else
			SetButtonsIsEnabled(true);
	}
	private void SetButtonsIsEnabled(bool enabled)
	{
		cancelCreationFrame.IsEnabled = enabled;
		validateInterventionFrame.IsEnabled = enabled;
	}
	private async void Close(bool isSuccess)
	{
		// The navigation close is awaited before InvokeClosed, so listeners get the result after
		// the page is dismissed.
		await InterventionNavigationVM?.CloseInterventionPage();
		InvokeClosed(isSuccess);
	}
}
