/*
 * Opens the scanner as a modal after asking for camera permission, and returns the success flag
 * with the scanned string. Without permission it shows an error snackbar and returns (false, null)
 * without opening the page.
 */
using CommunityToolkit.Mvvm.Input;
using NorsaLix.Helpers;
using NorsaLix.Resources.Strings;
using NorsaLix.Views.Scanner;

namespace NorsaLix.ViewModels.Navigation;

public partial class ScannerNavigationViewModel : ResultModalNavigationViewModel
{
    public async Task<(bool isSuccess, string? scannerResult)> OpenScannerPageAndWait()
    {
        bool hasPermission = await DevicePermissionsHelper.RequestCameraPermissions();
        if(!hasPermission)
        {
            SnackbarHelper.DisplayErrorInfinite(AppResources.ScannerPage_CannotUseCamera);
            return (false, null);
        }
        return await base.OpenModalAndWait(new ScannerPage(this));
    }

    [RelayCommand]
    public async Task CloseScannerPage()
    {
        if (Shell.Current.Navigation.ModalStack.Count > 0
            && Shell.Current.Navigation.ModalStack[0] is ScannerPage)
        {
            await base.PopModalAsync();
        }
    }
}
