namespace NorsaLix.Views.Custom.NativeCameraView.Models
{
    public class BarcodeResult
    {
        /// <summary>
        /// The barcode format
        /// </summary>
        public BarcodeFormats BarcodeFormat { get; set; }


        /// <summary>
        /// String value representing the encoded data in the barcode
        /// For e.g. in a QR code, if the QR contains a URL "https://developer.android.com",the rawValue will be "https://developer.android.com"
        /// </summary>
        public string? DisplayValue { get; set; }


        /// <summary>
        /// Barcode value as it was encoded in the barcode if the value if not in the UTF-8 format, else null
        /// For e.g. a URL "https://developer.android.com" would have a rawValue of "h\0t\0t\0p\0s\0:\0/\0/\0d\0e\0v\0e\0l\0o\0p\0e\0r\0.\0a\0n\0d\0r\0o\0i\0d\0.\0c\0o\0m\0" 
        /// </summary>
        public string? RawValue { get; set; }

        /// <summary>
        /// Barcode value in bytes.
        /// </summary>
        public byte[]? RawData { get; set; }
    }

    /// <summary>
    /// Result of one OCR pass; Lines and Elements start empty and are filled by the producer.
    /// </summary>
    public class OCRResult
    {
        /// <summary>
        /// Returns the OCR text been processed.<br />
        /// Middle line is the preferred text by MLKit.
        /// </summary>
        public string ResultText
        {
            get
            {
                if (Lines.Count > 0)
                {
                    // Picks the middle line by integer division: with 4 lines, 4 / 2 = 2 gives the
                    // third; with 1 line, the first.
                    return Lines[Lines.Count / 2];
                }

                // With no lines the result is an empty string, never null.
                return string.Empty;
            }
        }

        /// <summary>
        /// OCR preprocessing was successful.
        /// Image must be cropped within the scan area first.<br />
        /// If there are errors in detecting words, success = false.<br />
        /// e.g. noise
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// All text transcribed read.
        /// </summary>
        public string AllText { get; set; }

        /// <summary>
        /// The overall OCR confidence of the transcribed text. (Not the same with OCR-AI!)<br />
        /// Range from 0 to 1 (0.7464f).<br />
        /// </summary>
        public float AverageConfidence { get; set; }

        /// <summary>
        /// The detailed OCR texts that was read.
        /// </summary>
        public IList<OCRElement> Elements { get; } = new List<OCRElement>();

        /// <summary>
        /// Every single lines read.
        /// </summary>
        public IList<string> Lines { get; } = new List<string>();
    }

    /// <summary>
    /// A single recognised piece of text with its own confidence, in the same 0 to 1 range as the
    /// average.
    /// </summary>
    public class OCRElement
    {
        /// <summary>
        /// Every text read in the element.
        /// </summary>
        public string? Text { get; set; }

        /// <summary>
        /// The individual confidence of the element in the specified text. (Not the same with OCR-AI!)<br />
        /// Range from 0 to 1 (0.7464f).
        /// </summary>
        public float Confidence { get; set; }
    }

    /// <summary>
    /// The values are ML Kit's barcode format constants: the Android scanner casts ML Kit's format
    /// straight to this type.
    /// </summary>
    [Flags]
    public enum BarcodeFormats
    {
        Code128 = 1,
        Code39 = 2,
        Code93 = 4,
        CodaBar = 8,
        DataMatrix = 16,
        Ean13 = 32,
        Ean8 = 64,
        Itf = 128,
        QRCode = 256,
        Upca = 512,
        Upce = 1024,
        Pdf417 = 2048,
        Aztec = 4096,
        All = 0xFFFF
    }
}
