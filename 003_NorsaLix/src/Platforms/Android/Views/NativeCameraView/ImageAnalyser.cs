/*
 * Receives camera frames from an ImageReader and lets at most one ML Kit analysis run at a time,
 * spaced by the view's ScanInterval. A selected frame is copied into managed memory and its native
 * image closed at once, and every other frame is drained and closed without analysis so the reader
 * can keep delivering. The copy is cropped to the view's scan area and sent either to text
 * recognition or to barcode scanning, depending on IsOCR. The first successful detection fires the
 * view's trigger and turns IsScanning off, which stops further analysis.
 */
using Android.Media;
using NorsaLix.Platforms.Android.Views.NativeCameraView.ImageBuilder;
using NorsaLix.Platforms.Android.Views.NativeCameraView.OCR;
using NorsaLix.Platforms.Android.Views.NativeCameraView.Barcode;
using Java.Lang;
using Exception = Java.Lang.Exception;
using Bitmap = Android.Graphics.Bitmap;
using Rect = Android.Graphics.Rect;
using Image = Android.Media.Image;
using NorsaLix.Views.Custom.NativeCameraView;
using Xamarin.Google.MLKit.Vision.Common;

namespace NorsaLix.Platforms.Android.Views.NativeCameraView
{
    internal class ImageAnalyser : Java.Lang.Object, ImageReader.IOnImageAvailableListener
    {
        /// <summary>
        /// The constructor replaces any interval below the minimum with the default: 100 ms becomes
        /// 500 ms, while 300 ms is kept.
        /// </summary>
        private const int MIN_SCAN_INTERVAL_MILLIS = 250;
        private const int DEFAULT_SCAN_INTERVAL_MILLIS = 500;
        private readonly INativeCameraView cameraView;

        private long lastRunTime = 0;
        private long lastAnalysisTime = 0;
        /// <summary>
        /// Set before the async analysis starts and cleared in its finally, so frames that arrive
        /// meanwhile are drained, not queued.
        /// </summary>
        private bool isAnalysingImage = false;

        public ImageAnalyser(INativeCameraView cameraView)
        {
            this.cameraView = cameraView;

            if (this.cameraView != null && this.cameraView.ScanInterval < MIN_SCAN_INTERVAL_MILLIS)
            {
                this.cameraView.ScanInterval = DEFAULT_SCAN_INTERVAL_MILLIS;
            }
        }

        public void OnImageAvailable(ImageReader reader)
        {
            // Updated for every frame, even dropped ones; only lastAnalysisTime marks frames that
            // were actually analysed.
            lastRunTime = DateTimeOffset.Now.ToUnixTimeMilliseconds();

            // The gap must strictly exceed ScanInterval: with 500 ms and the last analysis at
            // 10000, a frame at 10500 is dropped and one at 10501 is analysed.
            if (cameraView.IsScanning && !isAnalysingImage && (lastRunTime - lastAnalysisTime > cameraView.ScanInterval))
            {
                var image = reader?.AcquireLatestImage();
                if (image == null) return;

                ImageData imageData;
                try
                {
                    // The pixels are copied out so the native image can be closed in finally
                    // before the analysis; if the copy fails, the frame is dropped without marking
                    // analysis as busy.
                    imageData = ImageData.FromImage(image);
                    LogDebug($"[ImageReader] Got new image at {DateTime.Now} ({image.Width}x{image.Height})");
                }
                catch
                {
                    return;
                }
                finally
                {
                    SafeCloseImage(image);
                }

                isAnalysingImage = true;
                lastAnalysisTime = lastRunTime;
                // Not awaited: the listener returns at once and HandleImageAsync handles its own
                // errors.
                _ = HandleImageAsync(imageData);
            }
            else
            {
                // Drain and dispose latest image without analysis
                SafeCloseImage(reader?.AcquireLatestImage());
            }
        }

        private async Task HandleImageAsync(ImageData imageData)
        {
            try
            {
                if (await TryAnalyseImage(imageData))
                {
                    // Stops scanning after the first hit; later frames are drained until
                    // IsScanning is set true again.
                    cameraView.IsScanning = false;
                }
            }
            catch (Exception jex)
            {
                // Java exceptions are caught first because they also derive from System.Exception,
                // so the general catch below would otherwise take them.
                LogDebug("Error while analysing image: " + jex.Message + "\n" + jex.StackTrace);
            }
            catch (System.Exception ex)
            {
                LogDebug("Error while analysing image: " + ex.Message + "\n" + ex.StackTrace);
            }
            finally
            {
                // Cleared in every outcome, so a failed or empty analysis lets the next eligible
                // frame through.
                isAnalysingImage = false;
            }
        }

        private async Task<bool> TryAnalyseImage(ImageData frame)
        {
            // The crop covers the scan area within the full frame, and no rotation is applied here
            // or in InputImage, so the detectors see the frame as it was captured.
            var cropRect = AndroidImageBuilder.GetCropRect(new Rect(0, 0, frame.Width, frame.Height), cameraView.ScanAreaHeight, cameraView.ScanAreaWidth);
            var croppedBitmap = AndroidImageBuilder.GetCroppedBitmap(frame, cropRect, 0);

            var inputImage = InputImage.FromBitmap(croppedBitmap, 0);
            byte[] imageData = Array.Empty<byte>();
            // The PNG copy is made only when the view asks for it; otherwise the triggers receive
            // an empty array, never null.
            if (cameraView.ReturnScannedImage)
            {
                using (var stream = new MemoryStream())
                {
                    croppedBitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
                    imageData = stream.ToArray();
                }
            }

            if (cameraView.IsOCR)
            {
                var ocr = await GoogleMLKitOCRHelper.ScanFromInputImage(inputImage);
                // Success alone is not enough: at least one recognised element is required, so a
                // blank frame keeps scanning.
                if (ocr.Success && ocr.Elements.Count > 0)
                {
                    cameraView.TriggerOnTextDetected(ocr, imageData);
                    return true;
                }
            }
            else
            {
                int formats = BarcodeFormatsMapper.ConvertBarcodeFormats(cameraView.BarcodeFormats);
                var barcodes = await GoogleMLKitBarcodeScannerHelper.ScanFromInputImage(inputImage, formats);
                // The helper returns null when it finds nothing, so null and empty both count as
                // no detection.
                if (barcodes != null && barcodes.Count() > 0)
                {
                    cameraView.TriggerOnBarcodeDetected(barcodes, imageData);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Accepts null, and swallows ObjectDisposedException and ArgumentException from Close, so
        /// draining frames never breaks the listener.
        /// </summary>
        private static void SafeCloseImage(Image image)
        {
            try
            {
                image?.Close();
            }
            catch (ObjectDisposedException ex)
            {
            }
            catch (ArgumentException ex)
            {
            }
        }

        private static void LogDebug(string message)
        {
        }
    }
}
