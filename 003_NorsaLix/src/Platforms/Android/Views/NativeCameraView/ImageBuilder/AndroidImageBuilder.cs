/*
 * Turns a copied YUV_420_888 camera frame into an ARGB Bitmap and crops it to the on-screen scan
 * area. GetCropRect maps the scan area's size, taken as a fraction of the current Shell page, onto
 * the frame and centres the crop on each axis that has a size. GetCroppedBitmap then converts the
 * whole frame pixel by pixel and cuts out that rectangle, releasing the full-size bitmap
 * afterwards.
 */
using Android.Graphics;
using NorsaLix.Models;
using Rect = Android.Graphics.Rect;
using Trace = System.Diagnostics.Trace;

namespace NorsaLix.Platforms.Android.Views.NativeCameraView.ImageBuilder
{
	public static class AndroidImageBuilder
    {
        /// <summary>
        /// Rect is a reference type, so outRect is the caller's own rectangle and is changed in
        /// place. The scan width is applied along the frame's vertical axis and the scan height
        /// along its horizontal one. Example: for a 1280x720 frame, a 400-wide page and a 200 scan
        /// width give ratio 0.5 and target 360, so Top is 180 and Bottom 540; a null size leaves
        /// that axis whole.
        /// </summary>
        public static Rect GetCropRect(Rect proxyCropRect, double? scanAreaHeight, double? scanAreaWidth)
        {
            Rect outRect = proxyCropRect;

            if (scanAreaWidth != null)
            {
                double scanAreaWidthValue = scanAreaWidth ?? 0;
                // Reads the size of Shell.Current.CurrentPage on every call, so a Shell with a
                // current page is required.
                var viewWidth = Shell.Current.CurrentPage.Width;
                // Clamped to 0..1, so a scan area larger than the page keeps the full axis, and
                // the crop stays inside the frame.
                var targetWidthRatio = Math.Clamp(scanAreaWidthValue / viewWidth, 0, 1);
                var totalWidth = proxyCropRect.Height();
                var targetWidth = (int)(totalWidth * targetWidthRatio);
                var widthDiff = (totalWidth - targetWidth) / 2;
                var newTop = widthDiff + proxyCropRect.Top;
                var newBottom = newTop + targetWidth;

                outRect.Top = newTop;
                outRect.Bottom = newBottom;
            }

            if (scanAreaHeight != null)
            {
                double scanAreaHeightValue = scanAreaHeight ?? 0;
                var viewHeight = Shell.Current.CurrentPage.Height;
                var targetHeightRatio = Math.Clamp(scanAreaHeightValue / viewHeight, 0, 1);
                var totalHeight = proxyCropRect.Width();
                var targetHeight = (int)(totalHeight * targetHeightRatio);
                var heightDiff = (totalHeight - targetHeight) / 2;
                // The block above moves only Top and Bottom, so Width() and Left here still give
                // the original horizontal extent.
                var newLeft = heightDiff + proxyCropRect.Left;
                var newRight = newLeft + targetHeight;

                outRect.Left = newLeft;
                outRect.Right = newRight;
            }

            return outRect;
        }

        public static Bitmap GetCroppedBitmap(ImageData imageData, Rect cropRect, int rotationDegrees)
        {
            var unscaledBitmap = ConvertYuv420888ImageToBitmap(imageData);
            var croppedBitmap = CropBitmap(unscaledBitmap, cropRect, rotationDegrees);
            // The full frame's pixels are freed at once, unless the crop kept the whole frame and
            // CreateBitmap returned it as is.
            if (croppedBitmap != unscaledBitmap)
                unscaledBitmap.Recycle();

            return croppedBitmap;
        }

        private static Bitmap ConvertYuv420888ImageToBitmap(ImageData imageData)
        {
            var width = imageData.Width;
            var height = imageData.Height;
            var yuvByteArrays = imageData.Bytes;
            var yRowStride = imageData.YRowStride;
            var uvRowStride = imageData.UVRowStride;
            var uvPixelStride = imageData.UVPixelStride;

            var rgbaArray = new int[width * height];

            // Iterate over the whole image and apply a YUV -> RGB conversion
            var index = 0;

            // Chroma is subsampled by two in both directions, hence y >> 1 and x >> 1: with a UV
            // row stride of 640 and a pixel stride of 2, pixel (5, 3) reads chroma at 640 * 1 + 2
            // * 2 = 644.
            for (int y = 0; y < height; y++)
            {
                var pY = yRowStride * y;
                var uv_row_start = uvRowStride * (y >> 1);

                for (int x = 0; x < width; x++)
                {
                    var u_v_x = x >> 1;

                    var pUV = uv_row_start + (u_v_x * uvPixelStride);

                    // Plane 0 is Y and planes 1 and 2 are U and V, with plane 1's strides also
                    // used for plane 2; the output is row-major with width ints per row.
                    rgbaArray[index++] = GetRgbIntForYuv(yuvByteArrays[0][pY + x].ToUnsigned(), yuvByteArrays[1][pUV].ToUnsigned(), yuvByteArrays[2][pUV].ToUnsigned());
                }
            }
            var bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
            bitmap.SetPixels(rgbaArray, 0, width, 0, 0, width, height);

            return bitmap;
        }

        private static Bitmap CropBitmap(Bitmap bitmap, Rect cropRect, int rotationDegrees)
        {
            var rotationMatrix = new Matrix();
            rotationMatrix.PreRotate(rotationDegrees);
            // The rectangle must lie inside the bitmap, which GetCropRect's clamped ratios ensure
            // for frame-sized input.
            var rotatedBitmap = Bitmap.CreateBitmap(bitmap, cropRect.Left, cropRect.Top, cropRect.Width(), cropRect.Height(), rotationMatrix, true);

            return rotatedBitmap;
        }

        /// <summary>
        /// Fixed-point conversion: each channel is clamped to 18 bits and its top 8 bits are kept.
        /// Example: Y 235 with U and V 128 gives nY 219 and nR = nG = nB = 261048, which becomes
        /// 254 per channel, an opaque 0xFFFEFEFE.
        /// </summary>
        private static int GetRgbIntForYuv(int nY, int nU, int nV)
        {
            // Yuv Conversion
            // offset the result by the difference
            nY -= 16;
            nU -= 128;
            nV -= 128;

            // Make sure that the YValue is not negative
            nY = Math.Max(nY, 0);

            var nR = 1192 * nY + 1634 * nV;
            var nG = 1192 * nY - 833 * nV - 400 * nU;
            var nB = 1192 * nY + 2066 * nU;

            // Clamping to 0..0x3FFFF keeps the shifts below from spilling into a neighbouring
            // channel or bringing in sign bits.
            nR = Math.Min(Math.Max(nR, 0), 0x3FFFF);
            nG = Math.Min(Math.Max(nG, 0), 0x3FFFF);
            nB = Math.Min(Math.Max(nB, 0), 0x3FFFF);

            // Shifting R left by 6, G right by 2 and B right by 10 moves bits 10 to 17 of each
            // into bytes 2, 1 and 0; the opaque alpha constant does not fit in int, hence
            // unchecked.
            return unchecked((int)(0xff000000 | ((nR << 6) & 0xff0000) |
            ((nG >> 2) & 0xff00) |
            ((nB >> 10) & 0xff)));
        }

        /// <summary>
        /// Widens the byte to an int in 0..255 for the colour arithmetic.
        /// </summary>
        private static int ToUnsigned(this byte b)
        {
            return b & 0xFF;
        }
    }
}
