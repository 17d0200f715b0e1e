/*
 * Translates the app's BarcodeFormats flags into the integer mask that ML Kit's scanner options
 * take. Each flag set in the input ORs in the matching ML Kit format constant. Because OR can be
 * applied in any order and any number of times, the sequence of the checks does not change the
 * result. The mask goes to the barcode scanner helper, which limits its client to those formats.
 */
using NorsaLix.Views.Custom.NativeCameraView.Models;
// The FORMAT_* constants stand on ML Kit's Barcode class.
using BarcodeFormat = Xamarin.Google.MLKit.Vision.Barcode.Common.Barcode;

namespace NorsaLix.Platforms.Android.Views.NativeCameraView.Barcode
{
    internal static class BarcodeFormatsMapper
    {
        /// <summary>
        /// With no recognised flag set the result is 0. Example: Code128 together with QRCode
        /// yields FormatCode128 | FormatQrCode.
        /// </summary>
        internal static int ConvertBarcodeFormats(BarcodeFormats barcodeFormats)
        {
            int barcodeValue = 0;

            if (barcodeFormats.HasFlag(BarcodeFormats.CodaBar))
            {
                barcodeValue |= BarcodeFormat.FormatCodabar;
            }
            if (barcodeFormats.HasFlag(BarcodeFormats.Code128))
            {
                barcodeValue |= BarcodeFormat.FormatCode128;
            }
            if (barcodeFormats.HasFlag(BarcodeFormats.Code93))
            {
                barcodeValue |= BarcodeFormat.FormatCode93;
            }
            if (barcodeFormats.HasFlag(BarcodeFormats.Code39))
            {
                barcodeValue |= BarcodeFormat.FormatCode39;
            }
            if (barcodeFormats.HasFlag(BarcodeFormats.CodaBar))
            {
                barcodeValue |= BarcodeFormat.FormatCodabar;
            }
            if (barcodeFormats.HasFlag(BarcodeFormats.DataMatrix))
            {
                barcodeValue |= BarcodeFormat.FormatDataMatrix;
            }
            if (barcodeFormats.HasFlag(BarcodeFormats.Ean13))
            {
                barcodeValue |= BarcodeFormat.FormatEan13;
            }
            if (barcodeFormats.HasFlag(BarcodeFormats.Ean8))
            {
                barcodeValue |= BarcodeFormat.FormatEan8;
            }
            if (barcodeFormats.HasFlag(BarcodeFormats.Itf))
            {
                barcodeValue |= BarcodeFormat.FormatItf;
            }
            if (barcodeFormats.HasFlag(BarcodeFormats.Pdf417))
            {
                barcodeValue |= BarcodeFormat.FormatPdf417;
            }
            if (barcodeFormats.HasFlag(BarcodeFormats.QRCode))
            {
                barcodeValue |= BarcodeFormat.FormatQrCode;
            }
            if (barcodeFormats.HasFlag(BarcodeFormats.Upca))
            {
                barcodeValue |= BarcodeFormat.FormatUpcA;
            }
            if (barcodeFormats.HasFlag(BarcodeFormats.Upce))
            {
                barcodeValue |= BarcodeFormat.FormatUpcE;
            }
            if (barcodeFormats.HasFlag(BarcodeFormats.Aztec))
            {
                barcodeValue |= BarcodeFormat.FormatAztec;
            }
            // HasFlag(All) is true only when every bit of All is also set in the input, and then
            // ML Kit's all-formats value is ORed on top of the individual ones.
            if (barcodeFormats.HasFlag(BarcodeFormats.All))
            {
                barcodeValue |= BarcodeFormat.FormatAllFormats;
            }

            return barcodeValue;
        }
    }
}
