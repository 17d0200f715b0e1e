/*
 * Exposes a camera preview as a MAUI view that stores scanning settings (OCR or barcode mode,
 * formats, scan area, interval, frame rate, whether to return the image) and reports results
 * through events and commands. Nothing in this type reads those settings or starts the camera.
 * StartCamera only raises OnCameraStart, and results arrive when outside code calls
 * TriggerOnTextDetected or TriggerOnBarcodeDetected, which hand them to subscribers on the main
 * thread. Loading the view requests camera permission and unloading it disconnects its handler.
 */
using NorsaLix.Views.Custom.NativeCameraView.Models;
using CommunityToolkit.Maui;
using NorsaLix.Helpers;
using System.Collections;
using System.Windows.Input;

namespace NorsaLix.Views.Custom.NativeCameraView
{
    /// <summary>
    /// The defaults give an argument built without values an empty OCRResult and an empty image
    /// array instead of null.
    /// </summary>
    public class OnTextDetectedEventArg : EventArgs
    {
        public OCRResult OCRResult { get; set; } = new OCRResult();

        public byte[] ImageData { get; set; } = Array.Empty<byte>();
    }

    /// <summary>
    /// As with the text argument, the defaults are an empty list and an empty array, so an unset
    /// argument is never null.
    /// </summary>
    public class OnBarcodeDetectedEventArg : EventArgs
    {
        public IEnumerable<BarcodeResult> BarcodeResults { get; set; } = new List<BarcodeResult>();

        public byte[] ImageData { get; set; } = Array.Empty<byte>();
    }


    public class NativeCameraView : Microsoft.Maui.Controls.View, INativeCameraView
    {
        public static readonly BindableProperty OnTextDetectedCommandProperty = BindableProperty.Create(nameof(OnTextDetectedCommand), typeof(ICommand), typeof(NativeCameraView), default(ICommand));

        public static readonly BindableProperty OnBarcodeDetectedCommandProperty = BindableProperty.Create(nameof(OnBarcodeDetectedCommand), typeof(ICommand), typeof(NativeCameraView), default(ICommand));

        /// <summary>
        /// Nullable, so leaving it unset can be told apart from any number.
        /// </summary>
        public static readonly BindableProperty RequestedFPSProperty = BindableProperty.Create(nameof(RequestedFPS), typeof(float?), typeof(NativeCameraView), null);

        /// <summary>
        /// Defaults to 500. No range check is made here, so zero or negative values are stored as
        /// given.
        /// </summary>
        public static readonly BindableProperty ScanIntervalProperty = BindableProperty.Create(nameof(ScanInterval), typeof(int), typeof(NativeCameraView), 500);

        /// <summary>
        /// Defaults to true, while ReturnScannedImage and IsOCR default to false.
        /// </summary>
        public static readonly BindableProperty IsScanningProperty = BindableProperty.Create(nameof(IsScanning), typeof(bool), typeof(NativeCameraView), defaultValue: true); 

        public static readonly BindableProperty ReturnScannedImageProperty = BindableProperty.Create(nameof(ReturnScannedImage), typeof(bool), typeof(NativeCameraView), defaultValue: false);

        public static readonly BindableProperty IsOCRProperty = BindableProperty.Create(nameof(IsOCR), typeof(bool), typeof(NativeCameraView), defaultValue: false);

        /// <summary>
        /// Both scan-area sizes default to null, which leaves the area unset.
        /// </summary>
        public static readonly BindableProperty ScanAreaHeightProperty = BindableProperty.Create(nameof(ScanAreaHeight), typeof(double?), typeof(NativeCameraView), null);

        public static readonly BindableProperty ScanAreaWidthProperty = BindableProperty.Create(nameof(ScanAreaWidth), typeof(double?), typeof(NativeCameraView), null);

        public static readonly BindableProperty BarcodeFormatsProperty = BindableProperty.Create(nameof(BarcodeFormats), typeof(BarcodeFormats), typeof(NativeCameraView), null);


        public event EventHandler<OnTextDetectedEventArg>? OnTextDetected;

        public event EventHandler<OnBarcodeDetectedEventArg>? OnBarcodeDetected;

        /// <summary>
        /// Raised with no arguments by StartCamera, and it is the only signal this type sends
        /// toward whatever starts the camera.
        /// </summary>
        public event INativeCameraView.OnCameraStartHandler? OnCameraStart;

        /// <summary>
        /// The property is declared non-nullable, but its default is null, which is why the Trigger
        /// methods call it with ?.
        /// </summary>
        public ICommand OnTextDetectedCommand
        {
            get => (ICommand)GetValue(OnTextDetectedCommandProperty);
            set => SetValue(OnTextDetectedCommandProperty, value);
        }
        
        public ICommand OnBarcodeDetectedCommand
        {
            get => (ICommand)GetValue(OnBarcodeDetectedCommandProperty);
            set => SetValue(OnBarcodeDetectedCommandProperty, value);
        }

        public float? RequestedFPS
        {
            get => (float?)GetValue(RequestedFPSProperty);
            set => SetValue(RequestedFPSProperty, value);
        }

        public int ScanInterval
        {
            get => (int)GetValue(ScanIntervalProperty);
            set => SetValue(ScanIntervalProperty, value);
        }

        public bool IsScanning
        {
            get => (bool)GetValue(IsScanningProperty);
            set => SetValue(IsScanningProperty, value);
        }

        public bool ReturnScannedImage
        {
            get => (bool)GetValue(ReturnScannedImageProperty);
            set => SetValue(ReturnScannedImageProperty, value);
        }

        public bool IsOCR
        {
            get => (bool)GetValue(IsOCRProperty);
            set => SetValue(IsOCRProperty, value);
        }

        public double? ScanAreaHeight
        {
            get => (double?)GetValue(ScanAreaHeightProperty);
            set => SetValue(ScanAreaHeightProperty, value);
        }

        public double? ScanAreaWidth
        {
            get => (double?)GetValue(ScanAreaWidthProperty);
            set => SetValue(ScanAreaWidthProperty, value);
        }

        public BarcodeFormats BarcodeFormats
        {
            get => (BarcodeFormats)GetValue(BarcodeFormatsProperty);
            set => SetValue(BarcodeFormatsProperty, value);
        }

        /// <summary>
        /// Does nothing if no one has subscribed to OnCameraStart.
        /// </summary>
        public void StartCamera()
        {
            OnCameraStart?.Invoke();
        }

        /// <summary>
        /// Triggers OnTextDetected event
        /// </summary>
        public void TriggerOnTextDetected(OCRResult ocrResult, byte[] imageData)
        {
            // Posting to the main thread lets callers on any thread reach UI-bound handlers. The
            // method returns before the event or the command has run.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // Unlike InteractiveGrid, both run here: the event first, then the command. Each
                // gets its own argument object, but both share the same result and image
                // references.
                OnTextDetected?.Invoke(this, new OnTextDetectedEventArg()
                {
                    OCRResult = ocrResult,
                    ImageData = imageData
                });

                // Execute is called without a CanExecute check, and the argument object itself is
                // the command parameter.
                OnTextDetectedCommand?.Execute(new OnTextDetectedEventArg()
                {
                    OCRResult = ocrResult,
                    ImageData = imageData
                });
            });
        }

        /// <summary>
        /// Triggers OnBarcodeDetected event
        /// </summary>
        public void TriggerOnBarcodeDetected(IEnumerable<BarcodeResult> barCodeResults, byte[] imageData)
        {
            // Same threading and order as TriggerOnTextDetected. barCodeResults is passed on
            // as-is, so a lazy sequence is enumerated separately by each consumer.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                OnBarcodeDetected?.Invoke(this, new OnBarcodeDetectedEventArg()
                {
                    BarcodeResults = barCodeResults,
                    ImageData = imageData
                });

                OnBarcodeDetectedCommand?.Execute(new OnBarcodeDetectedEventArg()
                {
                    BarcodeResults = barCodeResults,
                    ImageData = imageData
                });
            });
        }

        public NativeCameraView()
        {
            // Handler is null when none is attached, hence ?., and the handler is disconnected
            // each time the view is unloaded.
            Unloaded += (_, __) => Handler?.DisconnectHandler();
            // Permission is requested on every Loaded, and its outcome is neither checked nor
            // awaited by anything else in this type.
            this.Loaded += async (_, __) =>
            {
                await DevicePermissionsHelper.RequestCameraPermissions();
            };
        }
    }
}
