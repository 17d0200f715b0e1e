/*
 * Declares saving and reading the last scanner mode, plus a synchronous Clear.
 */
using NorsaLix.Models.Scanner;

namespace NorsaLix.Services.Storage.Scanner
{
    public interface IScannerStorageService
    {
        Task<ScannerMode> GetLastScannerMode();
        Task SetLastScannerMode(ScannerMode mode);
        void Clear();
    }
}
