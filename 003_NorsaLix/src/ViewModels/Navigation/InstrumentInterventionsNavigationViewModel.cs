/*
 * Opens the intervention edit page as a modal in three ways: creating for one instrument, creating
 * for several, or updating an existing intervention. Each way runs the permission check and then
 * the signed check, and returns an already finished false task when either fails. Otherwise the
 * task ends when the page closes, carrying the page's success flag. Closing pops only when the
 * first modal-stack entry is that page.
 */
using NorsaLix.Helpers;
using NorsaLix.Models.Instruments;
using NorsaLix.Models.Instruments.Interventions;
using NorsaLix.Views.Instruments.Details.Interventions;

namespace NorsaLix.ViewModels.Navigation;
public class InstrumentInterventionsNavigationViewModel : ModalNavigationViewModel
{
    public Task<bool> OpenInterventionCreationPageFromInstrumentAndWait(Instrument instrument)
    {
        if (!PermissionsHelper.CheckPermissions(instrument))
        {
            return CancelWithResult();
        }
        if (!PermissionsHelper.CheckSigned(instrument))
        {
            return CancelWithResult();
        }

        return base.OpenModalAndWait(new InterventionEditPage(instrument));
    }

    /// <summary>
    /// The collection overloads of both checks give one result for the whole set, so the page opens
    /// for all the instruments or for none.
    /// </summary>
    public Task<bool> OpenInterventionCreationPageFromInstrumentsAndWait(IEnumerable<Instrument> instruments)
    {
        if (!PermissionsHelper.CheckPermissions(instruments))
        {
            return CancelWithResult();
        }
        if (!PermissionsHelper.CheckSigned(instruments))
        {
            return CancelWithResult();
        }

        return base.OpenModalAndWait(new InterventionEditPage(instruments));
    }

    /// <summary>
    /// Both checks are made against the instrument, not the intervention being updated.
    /// </summary>
    public Task<bool> OpenInterventionUpdatePageAndWait(Instrument instrument, Intervention intervention)
    {
        if (!PermissionsHelper.CheckPermissions(instrument))
        {
            return CancelWithResult();
        }
        if (!PermissionsHelper.CheckSigned(instrument))
        {
            return CancelWithResult();
        }

        return base.OpenModalAndWait(
            new InterventionEditPage(intervention, instrument));
    }

    public async Task CloseInterventionPage()
    {
        if (Shell.Current.Navigation.ModalStack.Count > 0
            && Shell.Current.Navigation.ModalStack[0] is InterventionEditPage)
        {
            await base.PopModalAsync();
        }
    }
}
