/*
 * Loads one instrument by the id that Shell query navigation passes in as "instrumentId", and
 * exposes it with separate loading and refreshing flags. Setting InstrumentId starts a load. When
 * the id is non-blank and new, it is also copied into the shared InstrumentNavigationParameters,
 * which the interventions and periodicities view models read from. If the first load fails, the
 * page navigates back. If a later refresh fails, the instrument already shown stays on screen.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using NorsaLix.Models.Instruments;
using NorsaLix.Models.Navigation;
using NorsaLix.Services.Instruments;
using NorsaLix.ViewModels.Navigation;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace NorsaLix.ViewModels.Instruments.Details;

[QueryProperty(nameof(InstrumentId), "instrumentId")]
public partial class InstrumentInformationsViewModel : InstrumentsBackNavigationViewModel
{
    private string _instrumentId;
    [ObservableProperty]
    private Instrument instrument;
    [ObservableProperty]
    private bool isLoading;
    [ObservableProperty]
    private bool isRefreshing;

    public string InstrumentId
    {
        get => _instrumentId;
        set
        {
            // The old value is captured before assignment so the change handler can tell a
            // repeated id from a new one.
            string oldValue = _instrumentId;
            _instrumentId = value;
            OnInstrumentIdChanged(oldValue, _instrumentId);
        }
    }

    private readonly IInstrumentsService _instrumentService;
    private readonly InstrumentNavigationParameters _parameters;

    public InstrumentInformationsViewModel(IInstrumentsService instrumentService, InstrumentNavigationParameters parameters, InstrumentsUpdateNotifierViewModel updateNotifierVM)
    {
        _instrumentService = instrumentService;
        _parameters = parameters;

        updateNotifierVM.InstrumentsUpdated += OnInstrumentsUpdated;
    }

    private void OnInstrumentIdChanged(string oldValue, string newValue)
    {
        // The load is started before the guard and not awaited, so a blank or repeated id still
        // triggers a fetch.
        _ = LoadInstrument();

        if (string.IsNullOrWhiteSpace(newValue) || string.Equals(oldValue, newValue))
        {
            return;
        }

        _parameters.InstrumentId = newValue;
    }

    private async Task OnInstrumentsUpdated(IEnumerable<string> instrumentsIds)
    {
        // Notifications about other instruments are ignored.
        if (!instrumentsIds.Contains(InstrumentId))
        {
            return;
        }

        await RefreshInstrument();
    }

    private async Task LoadInstrument()
    {
        IsLoading = true;
        // Clearing the instrument first keeps the previous instrument from showing while the new
        // one loads.
        Instrument = null;
        ExecutionResult<Instrument> executionResult = await this.ExecuteAsync(() => _instrumentService.GetInstrumentById(InstrumentId));

        if (!executionResult.IsSuccess || executionResult.Result == null)
        {
            IsLoading = false;
            await NavigateBack();
            return;
        }

        Instrument = executionResult.Result;
        IsLoading = false;
    }

    [RelayCommand]
    public async Task RefreshInstrument()
    {
        IsRefreshing = true;
        ExecutionResult<Instrument> executionResult = await this.ExecuteAsync(() => _instrumentService.GetInstrumentById(InstrumentId));

        // Unlike the initial load, a failed refresh does not navigate away and leaves Instrument
        // unchanged.
        if (!executionResult.IsSuccess || executionResult.Result == null)
        {
            IsRefreshing = false;
            return;
        }

        Instrument = executionResult.Result;
        IsRefreshing = false;
    }
}
