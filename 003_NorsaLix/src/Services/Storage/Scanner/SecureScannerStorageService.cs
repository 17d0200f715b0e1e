/*
 * Reads and writes the last scanner mode in platform secure storage under one fixed key, and can
 * remove it.
 */
using NorsaLix.Models.Scanner;
using MauiStorage = Microsoft.Maui.Storage.SecureStorage;

namespace NorsaLix.Services.Storage.Scanner
{
    public class SecureScannerStorageService : SecureStorageService, IScannerStorageService
    {
        public async Task<ScannerMode> GetLastScannerMode()
        {
            string? lastMode = await MauiStorage.GetAsync("scanner_lastmode");
            // TryParse fails on a missing or unknown stored value, so a first run gets Code and
            // also stores it for later reads.
            if (!Enum.TryParse(lastMode, out ScannerMode lastScannerMode))
            {
                await SetLastScannerMode(ScannerMode.Code);
                lastScannerMode = ScannerMode.Code;
            }
            return lastScannerMode;
        }

        public async Task SetLastScannerMode(ScannerMode mode)
        {
            await SetAsync("scanner_lastmode", mode.ToString());
        }

        public void Clear()
        {
            // Removes the key directly, so the next read falls back to Code again.
            MauiStorage.Default.Remove("scanner_lastmode");
        }
    }
}
