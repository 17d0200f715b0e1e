// Stand-in for the phone's camera and ML Kit (part of the Android host stand-in): the handler of
// INativeCameraView. Once the view starts its camera, it looks at the image file named by the
// host's setting every scan interval and, while the view is scanning, reads it as the Android
// image analyser does: barcodes of the view's formats with ZXing.Net, or text with Debian's
// tesseract-ocr when the view is in OCR mode. A detection stops the scanning and goes to the view's
// trigger; nothing found, nothing is sent.
using System.Diagnostics;
using Microsoft.Maui.Handlers;
using NorsaLix.Views.Custom.NativeCameraView;
using NorsaLix.Views.Custom.NativeCameraView.Models;
using StbImageSharp;
using ZXing;
using ZXing.Common;

namespace AndroidHost;

public sealed class HostCameraHandler() : ViewHandler<INativeCameraView, object>(ViewMapper)
{
    private static readonly (BarcodeFormats App, BarcodeFormat ZXing)[] Formats =
    [
        (BarcodeFormats.Code128, BarcodeFormat.CODE_128), (BarcodeFormats.Code39, BarcodeFormat.CODE_39),
        (BarcodeFormats.Code93, BarcodeFormat.CODE_93), (BarcodeFormats.CodaBar, BarcodeFormat.CODABAR),
        (BarcodeFormats.DataMatrix, BarcodeFormat.DATA_MATRIX), (BarcodeFormats.Ean13, BarcodeFormat.EAN_13),
        (BarcodeFormats.Ean8, BarcodeFormat.EAN_8), (BarcodeFormats.Itf, BarcodeFormat.ITF),
        (BarcodeFormats.QRCode, BarcodeFormat.QR_CODE), (BarcodeFormats.Upca, BarcodeFormat.UPC_A),
        (BarcodeFormats.Upce, BarcodeFormat.UPC_E), (BarcodeFormats.Pdf417, BarcodeFormat.PDF_417),
        (BarcodeFormats.Aztec, BarcodeFormat.AZTEC),
    ];

    private CancellationTokenSource? _running;

    protected override object CreatePlatformView() => new();

    protected override void ConnectHandler(object platformView)
    {
        base.ConnectHandler(platformView);
        VirtualView.OnCameraStart += StartCamera;
    }

    protected override void DisconnectHandler(object platformView)
    {
        VirtualView.OnCameraStart -= StartCamera;
        _running?.Cancel();
        base.DisconnectHandler(platformView);
    }

    private void StartCamera()
    {
        _running?.Cancel();
        var running = _running = new CancellationTokenSource();
        var view = VirtualView;
        var settings = MauiContext!.Services.GetRequiredService<HostSettings>();
        _ = Task.Run(async () =>
        {
            while (!running.IsCancellationRequested)
            {
                // As on Android, an interval under 250 ms is taken as 500 ms.
                await Task.Delay(view.ScanInterval < 250 ? 500 : view.ScanInterval, running.Token);
                if (view.IsScanning && settings.CameraImageFile is { } file && File.Exists(file) && Analyse(view, file))
                    view.IsScanning = false;
            }
        }, running.Token);
    }

    private static bool Analyse(INativeCameraView view, string file)
    {
        var bytes = File.ReadAllBytes(file);
        var imageData = view.ReturnScannedImage ? bytes : Array.Empty<byte>();
        if (view.IsOCR)
        {
            var ocr = ReadText(file);
            if (ocr.Elements.Count == 0)
                return false;
            view.TriggerOnTextDetected(ocr, imageData);
            return true;
        }
        var barcodes = ReadBarcodes(bytes, view.BarcodeFormats);
        if (barcodes.Count == 0)
            return false;
        view.TriggerOnBarcodeDetected(barcodes, imageData);
        return true;
    }

    private static List<BarcodeResult> ReadBarcodes(byte[] bytes, BarcodeFormats formats)
    {
        var image = ImageResult.FromMemory(bytes, ColorComponents.RedGreenBlue);
        var reader = new BarcodeReaderGeneric
        {
            Options = new DecodingOptions
            {
                PossibleFormats = Formats.Where(f => formats.HasFlag(f.App)).Select(f => f.ZXing).ToList(),
                TryHarder = true,
            },
        };
        var results = reader.DecodeMultiple(new RGBLuminanceSource(image.Data, image.Width, image.Height, RGBLuminanceSource.BitmapFormat.RGB24)) ?? [];
        return results.Select(r => new BarcodeResult
        {
            BarcodeFormat = Formats.First(f => f.ZXing == r.BarcodeFormat).App,
            DisplayValue = r.Text,
            RawValue = r.Text,
            RawData = r.RawBytes,
        }).ToList();
    }

    /// <summary>
    /// The words tesseract reads, line by line, with their confidence from 0 to 1.
    /// </summary>
    private static OCRResult ReadText(string file)
    {
        var result = new OCRResult();
        try
        {
            using var tesseract = Process.Start(new ProcessStartInfo("tesseract", [file, "stdout", "tsv"]) { RedirectStandardOutput = true, RedirectStandardError = true })!;
            var words = tesseract.StandardOutput.ReadToEnd().Split('\n').Skip(1)
                .Select(line => line.Split('\t'))
                .Where(c => c.Length == 12 && c[0] == "5" && !string.IsNullOrWhiteSpace(c[11]))
                .ToList();
            tesseract.WaitForExit();
            foreach (var line in words.GroupBy(c => (c[2], c[3], c[4])))
                result.Lines.Add(string.Join(" ", line.Select(c => c[11].Trim())));
            foreach (var word in words)
                result.Elements.Add(new OCRElement { Text = word[11].Trim(), Confidence = float.Parse(word[10], System.Globalization.CultureInfo.InvariantCulture) / 100 });
            result.AllText = string.Join("\n", result.Lines);
            result.AverageConfidence = result.Elements.Count > 0 ? result.Elements.Average(e => e.Confidence) : 0;
            result.Success = true;
        }
        catch (System.ComponentModel.Win32Exception)
        {
            Console.Error.WriteLine("[camera] text mode needs tesseract-ocr (apt-get install tesseract-ocr)");
        }
        return result;
    }
}
