using NorsaLix.Views.Custom.NativeCameraView.Models;

namespace NorsaLix.Views.Custom.NativeCameraView
{
    /// <summary>
    /// What the platform camera handler reads from the view and calls back on it.
    /// </summary>
    public interface INativeCameraView : IView
    {
        delegate void OnCameraStartHandler();

        event OnCameraStartHandler? OnCameraStart;

        float? RequestedFPS { get; }
        int ScanInterval { get; set; }
        bool IsScanning { get; set; }
        bool ReturnScannedImage { get; }
        bool IsOCR { get; }
        double? ScanAreaHeight { get; }
        double? ScanAreaWidth { get; }
        BarcodeFormats BarcodeFormats { get; }

        void TriggerOnTextDetected(OCRResult ocrResult, byte[] imageData);
        void TriggerOnBarcodeDetected(IEnumerable<BarcodeResult> barCodeResults, byte[] imageData);
    }
}
