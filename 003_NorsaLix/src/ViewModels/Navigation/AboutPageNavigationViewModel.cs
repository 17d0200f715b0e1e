/*
 * Commands that open the about page as a modal, passing this view model to it, and close it only
 * when the first modal-stack entry is that page.
 */
using CommunityToolkit.Mvvm.Input;
using NorsaLix.Views.About;

namespace NorsaLix.ViewModels.Navigation;
public partial class AboutPageNavigationViewModel : ModalNavigationViewModel
{
    [RelayCommand]
    public async Task OpenAboutPage()
    {
        await base.OpenModal(new AboutPage(this));
    }

    [RelayCommand]
    public async Task CloseAboutPage()
    {
        if (Shell.Current.Navigation.ModalStack.Count > 0 
            && Shell.Current.Navigation.ModalStack[0] is AboutPage)
        {
            await base.PopModalAsync();
        }
    }
}
