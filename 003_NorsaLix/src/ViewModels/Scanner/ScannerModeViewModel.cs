/*
 * Reads and writes the last used scanner mode through IScannerStorageService, and clears that
 * storage whenever the injected DisconnectionViewModel raises OnDisconnected. The get and set
 * methods call the service directly rather than through ExecuteAsync, so their exceptions reach
 * the caller.
 */
using NorsaLix.Models.Scanner;
using NorsaLix.Services.Storage.Scanner;
using NorsaLix.ViewModels.Connection;

namespace NorsaLix.ViewModels.Scanner
{
    public class ScannerModeViewModel : BaseViewModel
    {
        private readonly IScannerStorageService _scannerStorageService;

        public ScannerModeViewModel(
            IScannerStorageService scannerStorageService,
            DisconnectionViewModel disconnectionVM
            )
        {
            _scannerStorageService = scannerStorageService;
            disconnectionVM.OnDisconnected += ClearStorage;
        }
        private void ClearStorage()
        {
            _scannerStorageService.Clear();
        }

        public async Task<ScannerMode> GetLastScannerMode()
        {
            return await _scannerStorageService.GetLastScannerMode();
        }
        public async Task SetLastScannerMode(ScannerMode mode)
        {
            await _scannerStorageService.SetLastScannerMode(mode);
        }
    }
}
