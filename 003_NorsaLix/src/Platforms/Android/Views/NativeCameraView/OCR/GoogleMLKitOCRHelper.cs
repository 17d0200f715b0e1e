/*
 * Runs ML Kit Latin text recognition on one image and flattens the result into an OCRResult. The
 * recognised Text is walked block by block and line by line, in the order ML Kit returns them:
 * each line's text goes into Lines, and each element with its confidence goes into Elements.
 * Success is set whenever processing completes, even when nothing was recognised, so callers must
 * also check Elements.
 */
using NorsaLix.Views.Custom.NativeCameraView.Models;
using Xamarin.Google.MLKit.Vision.Common;
using Xamarin.Google.MLKit.Vision.Text;
using Xamarin.Google.MLKit.Vision.Text.Latin;

namespace NorsaLix.Platforms.Android.Views.NativeCameraView.OCR
{
    internal static class GoogleMLKitOCRHelper
    {
        /// <summary>
        /// Creates a Latin text recognizer for this one call and closes it in finally, even when
        /// Process fails.
        /// </summary>
        internal static async Task<OCRResult> ScanFromInputImage(InputImage image)
        {
            var textScanner = TextRecognition.GetClient(TextRecognizerOptions.DefaultOptions);
            try
            {
                var result = await AndroidTaskHelper.ToAwaitableTask(textScanner.Process(image));
                return ProcessOCRResult(result);
            }
            finally
            {
                if (textScanner != null)
                {
                    // Close releases the native recognizer; Dispose only drops the managed peer.
                    textScanner.Close();
                    textScanner.Dispose();
                }
            }
        }

        private static OCRResult ProcessOCRResult(Java.Lang.Object result)
        {
            OCRResult detectedText = new OCRResult();
            // The awaited Java object is cast directly to ML Kit's Text type before its blocks are
            // read.
            Xamarin.Google.MLKit.Vision.Text.Text text = (Xamarin.Google.MLKit.Vision.Text.Text)result;
            detectedText.AllText = text.GetText();
            foreach (Xamarin.Google.MLKit.Vision.Text.Text.TextBlock textBlock in text.TextBlocks)
            {
                foreach (var line in textBlock.Lines)
                {
                    detectedText.Lines.Add(line.Text);
                    foreach (var element in line.Elements)
                    {
                        var ocrElement = new OCRElement()
                        {
                            Text = element.Text,
                            Confidence = element.Confidence
                        };
                        detectedText.Elements.Add(ocrElement);
                    }
                }
            }
            // Average throws on an empty sequence, so AverageConfidence is computed only when
            // there is at least one element and otherwise keeps its initial value.
            if (detectedText.Elements.Count > 0)
            {
                detectedText.AverageConfidence = detectedText.Elements.Average(element => element.Confidence);
            }
            detectedText.Success = true;

            return detectedText;
        }
    }
}
