/*
 * Scanning modes, code reading or OCR, with Code as the default.
 */
namespace NorsaLix.Models.Scanner
{
    public enum ScannerMode
    {
        Code,
        OCR
    }
}
