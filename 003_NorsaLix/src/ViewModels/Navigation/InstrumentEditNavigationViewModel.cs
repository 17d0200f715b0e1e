/*
 * Opens the instrument edit page as a modal and returns a task that ends with the page's success
 * flag. The permission check runs first, then the signed check, and if either fails the method
 * returns an already finished false task without opening anything.
 */
using NorsaLix.Helpers;
using NorsaLix.Models.Instruments;
using NorsaLix.Views.Instruments.Details;

namespace NorsaLix.ViewModels.Navigation;
public class InstrumentEditNavigationViewModel : ModalNavigationViewModel
{
    public Task<bool> OpenInstrumentEditPageAndWait(Instrument instrument)
    {
        if(!PermissionsHelper.CheckPermissions(instrument))
        {
            return CancelWithResult();
        }
        if (!PermissionsHelper.CheckSigned(instrument))
        {
            return CancelWithResult();
        }

        return base.OpenModalAndWait(new InstrumentEditPage(instrument));
    }

    public async Task CloseInstrumentEditPage()
    {
        if (Shell.Current.Navigation.ModalStack.Count > 0
            && Shell.Current.Navigation.ModalStack[0] is InstrumentEditPage)
        {
            await base.PopModalAsync();
        }
    }
}
