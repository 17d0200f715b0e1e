/*
 * Managed snapshot of a YUV camera Image: each plane's bytes, plus the frame size and the strides
 * needed to index them. Because the data is copied, the native Image can be closed before the
 * slower conversion and analysis run.
 */
using Android.Media;
using Java.Nio;
using static Android.Media.Image;
using Image = Android.Media.Image;

namespace NorsaLix.Platforms.Android.Views.NativeCameraView.ImageBuilder
{
    public class ImageData
    {
        public byte[][] Bytes { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public int YRowStride { get; set; }

        public int UVRowStride { get; set; }

        public int UVPixelStride { get; set; }

        /// <summary>
        /// Private, so instances only come from FromImage.
        /// </summary>
        private ImageData()
        {
        }

        public static ImageData FromImage(Image image)
        {
            var planes = image.GetPlanes();

            var yuvBytes = planes.Select(plane =>
            {
                var buffer = plane.Buffer;
                // Copies the buffer's whole capacity, then rewinds it so the buffer's position is
                // back at the start.
                var bytes = new byte[buffer.Capacity()];
                buffer.Get(bytes);
                buffer.Rewind();
                return bytes;
            }).ToArray();

            // Only plane 1's strides are stored; the bitmap converter applies them to plane 2 as
            // well.
            var yRowStride = planes[0].RowStride;
            var uvRowStride = planes[1].RowStride;
            var uvPixelStride = planes[1].PixelStride;

            var imageData = new ImageData
            {
                Bytes = yuvBytes,
                Width = image.Width,
                Height = image.Height,
                YRowStride = yRowStride,
                UVRowStride = uvRowStride,
                UVPixelStride = uvPixelStride
            };

            return imageData;
        }
    }
}
