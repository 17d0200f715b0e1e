/*
 * Deletes an intervention through the management service. Only when the deletion succeeds does it
 * broadcast the owning instrument's id through the shared update notifier, so subscribed view
 * models for that instrument reload.
 */
using NorsaLix.Models.Instruments.Interventions;
using NorsaLix.Services.Instruments.Interventions;
using System.Threading.Tasks;

namespace NorsaLix.ViewModels.Instruments.Details.Interventions;

public class InstrumentInterventionDeleteViewModel : BaseViewModel
{
    private readonly InstrumentsUpdateNotifierViewModel _instrumentsUpdateNotifierVM;
    private readonly IInterventionsManagementService _interventionsManagementService;

    public InstrumentInterventionDeleteViewModel(IInterventionsManagementService interventionsManagementService, InstrumentsUpdateNotifierViewModel instrumentsUpdateNotifierVM)
    {
        _interventionsManagementService = interventionsManagementService;
        _instrumentsUpdateNotifierVM = instrumentsUpdateNotifierVM;
    }

    /// <summary>
    /// The instrument id is passed separately because the notification is keyed by instrument, not
    /// by intervention.
    /// </summary>
    public async Task DeleteIntervention(Intervention intervention, string instrumentId)
    {
        var executionResult = await ExecuteAsync(() => _interventionsManagementService.DeleteIntervention(intervention));

        if(executionResult.IsSuccess)
        {
            // A failed deletion skips this, so listeners keep their current data.
            await _instrumentsUpdateNotifierVM.NotifyInstrumentsUpdated(new string[] { instrumentId });
        }
    }
}
