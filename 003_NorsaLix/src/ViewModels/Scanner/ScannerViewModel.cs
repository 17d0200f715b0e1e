/*
 * Drives a native camera view in barcode or OCR mode and turns its detections into events for the
 * page. InitCamera must run first: it sets formats, scan interval and frame rate, binds the
 * scan-area size to this object and subscribes both detection handlers. Barcode mode uses a square
 * area and reports the first barcode's raw value at once. OCR mode uses a thin strip and keeps the
 * most confident text while a two-second timer runs. It ends when the time is up or confidence
 * passes the threshold, and then raises OnOCRTimerFinish.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using NorsaLix.Views.Custom.NativeCameraView;
using NorsaLix.Views.Custom.NativeCameraView.Models;

namespace NorsaLix.ViewModels.Scanner;

public partial class ScannerViewModel : BaseViewModel
{
    public delegate void OnScannerResultHandler(string scannerResult);

    public delegate void OnOCRTimerFinishHandler();

    public delegate void OnImageScannedHandler(byte[] imageData);

    const int CAMERA_REQUEST_FPS = 20;
    const int SCAN_INTERVAL_MILLIS = 300;

    /// <summary>
    /// These are fractions of the window size. A 400 by 800 window gives a 340 by 64 OCR strip and
    /// a 280 square barcode area, whose side comes from the width only.
    /// </summary>
    const double SCAN_AREA_OCR_WIDTH = 0.85;
    const double SCAN_AREA_OCR_HEIGHT = 0.08;
    const double SCAN_AREA_BARCODE_SIZE = 0.7;

    const BarcodeFormats SupportedBarcodeFormats = BarcodeFormats.Code128 |
                                                  BarcodeFormats.Code39 |
                                                  BarcodeFormats.DataMatrix |
                                                  BarcodeFormats.QRCode;

    /// <summary>
    /// The OCR window lasts two seconds and updates every 100 ms, about 20 progress steps. A result
    /// must exceed 0.8 average confidence to end it early.
    /// </summary>
    const int OCR_TIMER_DURATION_MILLIS = 2000;
    const int OCR_TIMER_PERIOD_MILLIS = 100;
    const float OCR_CONFIDENCE_THRESHOLD = 0.8f;

    private Timer? ocrTimer;
    bool isOCRTimerRunning;
    DateTime ocrTimerStartTime;
    OCRResult lastOCRResult;

    [ObservableProperty] private double ocrTimerProgress;
    [ObservableProperty] private string lastOCRResultText;
    [ObservableProperty] private double scanAreaWidth;
    [ObservableProperty] private double scanAreaHeight;

    private readonly NativeCameraView _cameraView;
    private readonly Microsoft.Maui.Controls.Window _window;

    public event OnScannerResultHandler OnScannerResult;
    public event OnOCRTimerFinishHandler OnOCRTimerFinish;
    public event OnImageScannedHandler OnImageScanned;

    public ScannerViewModel(NativeCameraView cameraView)
    {
        _cameraView = cameraView;
        // The window is taken once here, and the scan-area sizes read its width and height each
        // time a mode starts.
        _window = Microsoft.Maui.Controls.Application.Current.MainPage.Window;
    }

    public void InitCamera()
    {
        _cameraView.BarcodeFormats = SupportedBarcodeFormats;
        _cameraView.ScanInterval = SCAN_INTERVAL_MILLIS;
        _cameraView.RequestedFPS = CAMERA_REQUEST_FPS; // 20

        _cameraView.BindingContext = this;
        _cameraView.SetBinding(NativeCameraView.ScanAreaHeightProperty, nameof(ScanAreaHeight));
        _cameraView.SetBinding(NativeCameraView.ScanAreaWidthProperty, nameof(ScanAreaWidth));

        _cameraView.OnBarcodeDetected += OnBarcodeDetectedHandler;
        _cameraView.OnTextDetected += OnTextDetectedHandler;
    }

    public void StopScanning()
    {
        _cameraView.IsScanning = false;
    }

    #region OCR
    public void StartOCRScanner()
    {
        _cameraView.IsOCR = true;

        ScanAreaWidth = _window.Width * SCAN_AREA_OCR_WIDTH;
        ScanAreaHeight = _window.Height * SCAN_AREA_OCR_HEIGHT;

        // Cleared so that the first text result of a new OCR session is always taken.
        lastOCRResult = null;
        LastOCRResultText = string.Empty;

        _cameraView.IsScanning = true;
        // Does nothing while the timer already runs, so restarting OCR at that point keeps the
        // earlier start time.
        StartOCRTimer();
    }
    #endregion

    #region Barcode
    public void StartBarcodeScanner()
    {
        // Ends any OCR window first, which also raises OnOCRTimerFinish even when no timer was
        // running.
        StopOCRTimer();

        _cameraView.IsOCR = false;

        double scanAreaSize = _window.Width * SCAN_AREA_BARCODE_SIZE;

        ScanAreaWidth = scanAreaSize;
        ScanAreaHeight = scanAreaSize;

        _cameraView.IsScanning = true;
    }
    #endregion

    private void OnBarcodeDetectedHandler(object sender, OnBarcodeDetectedEventArg e)
    {
        BarcodeResult barcode = e.BarcodeResults.First();

        if (_cameraView.ReturnScannedImage)
        {
            OnImageScanned?.Invoke(e.ImageData);
        }

        OnScannerResult?.Invoke(barcode.RawValue);
    }

    private void OnTextDetectedHandler(object sender, OnTextDetectedEventArg e)
    {
        OCRResult result = e.OCRResult;

        if (_cameraView.ReturnScannedImage)
        {
            OnImageScanned?.Invoke(e.ImageData);
        }

        // Only a strictly higher confidence replaces the kept result. Results of 0.6, 0.75 and 0.7
        // keep 0.75; a later 0.85 replaces it and stops the timer, while exactly 0.8 would not
        // stop it.
        if (lastOCRResult == null ||
            result.AverageConfidence > lastOCRResult.AverageConfidence)
        {
            lastOCRResult = result;
            LastOCRResultText = result.ResultText;

            if (result.AverageConfidence > OCR_CONFIDENCE_THRESHOLD)
            { StopOCRTimer(); }
        }

        // After StopOCRTimer has run, the flag is false and scanning stays off.
        if (isOCRTimerRunning)
        {   // continue ocr until ocrtimer elapsed
            _cameraView.IsScanning = true;
        }
    }

    #region OCR TIMER
    private void StartOCRTimer()
    {
        if (isOCRTimerRunning)
        { return; }

        isOCRTimerRunning = true;
        ocrTimerStartTime = DateTime.Now;
        ocrTimer?.Dispose();
        // ocrtimer: it ticks on a thread-pool thread and hands each tick to the UI thread.
        ocrTimer = new Timer(_ => MainThread.BeginInvokeOnMainThread(() => UpdateOCR(null)),
                            null,
                            dueTime: 0,
                            period: OCR_TIMER_PERIOD_MILLIS);
    }
    /// <summary>
    /// Runs on the UI thread, which owns the camera view, the bound progress, the finish event's
    /// handlers and the timer flag.
    /// </summary>
    private void UpdateOCR(object? state)
    {
        // At 1000 ms the progress is 0.5. Once more than 2000 ms have passed the timer stops, so
        // the progress stays at the last value below 1.
        double elapsedMs = (DateTime.Now - ocrTimerStartTime).TotalMilliseconds;

        if (elapsedMs > OCR_TIMER_DURATION_MILLIS)
        { StopOCRTimer(); }
        else
        {
            OcrTimerProgress = Math.Clamp(elapsedMs / OCR_TIMER_DURATION_MILLIS, 0, 1);
        }
    }

    public void StopOCRTimer()
    {
        ocrTimer?.Dispose();
        isOCRTimerRunning = false;
        _cameraView.IsScanning = false;
        OnOCRTimerFinish?.Invoke();
    }
    #endregion
}
