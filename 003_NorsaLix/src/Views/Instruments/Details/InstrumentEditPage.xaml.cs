/*
 * Modal page for editing one instrument: the labels show it at once, and its view model receives
 * it once services are initialized. Validation disables both buttons and awaits the update. It
 * then shows a snackbar and closes with true, or re-enables the buttons on failure. Cancel and
 * back close with false.
 */
using NorsaLix.Helpers;
using NorsaLix.Models.Instruments;
using NorsaLix.Resources.Strings;
using NorsaLix.ViewModels.Instruments;
using NorsaLix.ViewModels.Navigation;

namespace NorsaLix.Views.Instruments.Details;

public partial class InstrumentEditPage : ModalPage
{
    private InstrumentEditNavigationViewModel _editNavigationVM;
    public InstrumentEditViewModel InstrumentEditVM { get; private set; }

    public InstrumentEditPage(Instrument instrument)
    {
        InitializeComponent();

        identificationLabel.Text = instrument.Identification;
        fullDesignationLabel.Text = instrument.FullDesignation;

        // InstrumentEditVM is only assigned in InitializeServices, so the instrument is passed to
        // it afterwards.
        ServicesInitialized += delegate 
        {
            InstrumentEditVM.SetInstrument(instrument);
        };
    }

    protected override void InitializeServices(IServiceProvider servicesProvider)
    {
        _editNavigationVM = servicesProvider.GetRequiredService<InstrumentEditNavigationViewModel>();
        InstrumentEditVM = servicesProvider.GetRequiredService<InstrumentEditViewModel>();
        BindingContext = this;
    }

    protected override bool OnBackButtonPressed()
    {
        Close(false);
        // Returning true marks the back press as handled, so Close does the navigation instead of
        // the default behavior.
        return true;
    }

    void CancelUpdateTappedEvent(object sender, TappedEventArgs _)
    {
        Close(false);
    }

    async void ValidateUpdateTappedEvent(object sender, TappedEventArgs _)
    {
        // Disabling both frames blocks repeat taps while the update is awaited.
        SetButtonsIsEnabled(false);
        var updated = await InstrumentEditVM.UpdateInstrument();

        if (updated)
        {
            SnackbarHelper.DisplayInfo(AppResources.InstrumentsEditPage_UpdatedInstrument);
            Close(true);
        }
        else {
            SetButtonsIsEnabled(true);
        }
    }

    async void Close(bool isSuccess)
    {
        // The page is closed before Closed reports the result.
        await _editNavigationVM?.CloseInstrumentEditPage();
        InvokeClosed(isSuccess);
    }

    void SetButtonsIsEnabled(bool enabled)
    {
        cancelUpdateFrame.IsEnabled = enabled;
        validateUpdateFrame.IsEnabled = enabled;
    }
}
