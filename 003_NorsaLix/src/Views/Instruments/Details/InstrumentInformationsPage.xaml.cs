/*
 * Shows one instrument's information page, bound to the informations view model, and sends header
 * taps to the intervention-creation and instrument-edit flows through their navigation view
 * models. The back button is handed to the view model. After an edit that reports a change, the
 * instrument is reloaded.
 */
using System;
using Microsoft.Maui.Controls;
using NorsaLix.ViewModels.Instruments.Details;
using NorsaLix.ViewModels.Navigation;
using NorsaLix.ViewModels.Settings;
using NorsaLix.Views.Custom.Header;

namespace NorsaLix.Views.Instruments.Details;

public partial class InstrumentInformationsPage : ContentPage
{
    #region dependencies
    private readonly InstrumentInterventionsNavigationViewModel _interventionsNavigationVM;
    private readonly InstrumentEditNavigationViewModel _instrumentEditNavigationVM;
    private readonly InstrumentInformationsViewModel _informationsVM;
    #endregion
    #region properties
    public SystemSettingsViewModel SystemSettingsVM { get; }
    #endregion
    #region named elements
    // Set by InitializeComponent, which builds this page in code.
    private InstrumentInformationsPage root;
    private ScrollView scrollView;
    private VerticalStackLayout vLayout;
    #endregion

    public InstrumentInformationsPage(InstrumentInformationsViewModel informationsVM, InstrumentInterventionsNavigationViewModel interventionsNavigationVM, InstrumentEditNavigationViewModel instrumentEditNavigationVM, SystemSettingsViewModel systemSettingsVM)
    {
        this._interventionsNavigationVM = interventionsNavigationVM;
        this._instrumentEditNavigationVM = instrumentEditNavigationVM;
        this._informationsVM = informationsVM;
        this.SystemSettingsVM = systemSettingsVM;

        InitializeComponent();
        // Bindings in the built page resolve against the informations view model, while
        // SystemSettingsVM is reached as a page property.
        this.BindingContext = _informationsVM;
    }

    protected override bool OnBackButtonPressed()
    {
        _informationsVM.NavigateBack();
        // Returning true marks the back press as handled, so the page's default pop is skipped and
        // NavigateBack alone decides where to go.
        return true;
    }

    private async void InterventionCreationTappedEvent(object sender, HeaderItemTappedEventArgs _)
    {
        // The created intervention does not lead to any reload here, unlike the edit handler.
        await _interventionsNavigationVM.OpenInterventionCreationPageFromInstrumentAndWait(_informationsVM.Instrument);
    }

    private async void InstrumentUpdateTappedEvent(object sender, HeaderItemTappedEventArgs _)
    {
        bool needRefresh = await _instrumentEditNavigationVM.OpenInstrumentEditPageAndWait(_informationsVM.Instrument);

        // A false result means the edit page reported nothing to reload, so the shown instrument
        // is kept.
        if (!needRefresh)
            return;

        await _informationsVM.RefreshInstrument();
    }
}
