/*
 * Runs ML Kit barcode detection on one image and converts the hits into the app's BarcodeResult
 * objects. ScanFromInputImage awaits the Android task through AndroidTaskHelper, then passes the
 * raw Java result to ProcessBarcodeResult, which unwraps the Java list item by item. When nothing
 * is found, whether the result is null or an empty list, the caller gets null rather than an empty
 * sequence, so it must test for null.
 */
using Android.Runtime;
using NorsaLix.Views.Custom.NativeCameraView.Models;
using Xamarin.Google.MLKit.Vision.Barcode.Common;
using Xamarin.Google.MLKit.Vision.Common;
using MLKitBarcode = Xamarin.Google.MLKit.Vision.BarCode.BarcodeScanning;
using AndroidPoint = Android.Graphics.Point;
using MauiPoint = Microsoft.Maui.Graphics.Point;
using Java.Util;
using NorsaLix.Platforms.Android.Views.NativeCameraView.ImageBuilder;

namespace NorsaLix.Platforms.Android.Views.NativeCameraView.Barcode
{
    internal static class GoogleMLKitBarcodeScannerHelper
    {
        /// <summary>
        /// Builds a fresh client restricted to the given format mask for every frame, and closes it
        /// in finally, even when Process fails.
        /// </summary>
        internal static async Task<IEnumerable<BarcodeResult>?> ScanFromInputImage(InputImage image, int barcodeFormats)
        {
            // The mask is the ML Kit integer built by BarcodeFormatsMapper, so this client reports
            // only those formats.
            var options = new Xamarin.Google.MLKit.Vision.BarCode.BarcodeScannerOptions.Builder().SetBarcodeFormats(barcodeFormats).Build();
            var barcodeScanner = MLKitBarcode.GetClient(options);
            try
            {
                var results = await AndroidTaskHelper.ToAwaitableTask(barcodeScanner.Process(image));

                return ProcessBarcodeResult(results);
            }
            finally
            {
                // Close releases the client's native detector; Dispose only drops the managed peer.
                barcodeScanner.Close();
                barcodeScanner.Dispose();
            }
        }

        private static IEnumerable<BarcodeResult>? ProcessBarcodeResult(Java.Lang.Object result)
        {
            // Null and empty results both return null, so the caller never receives an empty list.
            if (result is null) return null;

            var barcodeResult = result.JavaCast<ArrayList>();
            if (barcodeResult.IsEmpty) return null;

            var barcodes = new List<BarcodeResult>();
            var array = barcodeResult.ToArray();
            foreach (var item in array)
            {
                // Each list entry is cast back to the ML Kit Barcode type before its fields are
                // read.
                var barcode = item.JavaCast<Xamarin.Google.MLKit.Vision.Barcode.Common.Barcode>();

                List<MauiPoint>? cornerPoints = new List<MauiPoint>();
                foreach (var corner in barcode.GetCornerPoints())
                {
                    cornerPoints.Add(new MauiPoint(corner.X, corner.Y));
                }

                // The ML Kit format number is cast straight to BarcodeFormats with no lookup, and
                // RawData holds the bytes exactly as GetRawBytes returns them.
                var barcodeResultItem = new NorsaLix.Views.Custom.NativeCameraView.Models.BarcodeResult()
                {
                    BarcodeFormat = (BarcodeFormats)barcode.Format,
                    DisplayValue = barcode.DisplayValue,
                    RawValue = barcode.RawValue,
                    RawData = barcode.GetRawBytes()
                };

                barcodes.Add(barcodeResultItem);
            }

            return barcodes;
        }
    }
}
