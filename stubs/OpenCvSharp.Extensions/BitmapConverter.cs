// Stand-in for OpenCvSharp.Extensions' BitmapConverter: copies an OpenCV image into a GDI bitmap.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace OpenCvSharp.Extensions
{
    public static class BitmapConverter
    {
        /// <summary>
        /// A new bitmap of the image's size: one channel gives 8-bit grey, three 24-bit BGR and four
        /// 32-bit BGRA. A 16-bit image keeps its upper 8 bits.
        /// </summary>
        public static Bitmap ToBitmap(Mat src)
        {
            using (var image = new Mat())
            {
                src.ConvertTo(image, MatType.CV_8UC(src.Channels()), src.Depth() == MatType.CV_16U ? 1.0 / 256 : 1);
                var bitmap = new Bitmap(image.Width, image.Height, PixelFormatOf(image.Channels()));
                if (bitmap.PixelFormat == PixelFormat.Format8bppIndexed)
                {
                    var palette = bitmap.Palette;
                    for (var index = 0; index < 256; index++)
                    {
                        palette.Entries[index] = Color.FromArgb(index, index, index);
                    }
                    bitmap.Palette = palette;
                }

                var data = bitmap.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.WriteOnly, bitmap.PixelFormat);
                try
                {
                    // Rows of the bitmap are padded to 4 bytes, rows of the image may not be.
                    var row = new byte[image.Width * image.Channels()];
                    var height = image.Height;
                    for (var y = 0; y < height; y++)
                    {
                        Marshal.Copy(image.Ptr(y), row, 0, row.Length);
                        Marshal.Copy(row, 0, data.Scan0 + y * data.Stride, row.Length);
                    }
                }
                finally
                {
                    bitmap.UnlockBits(data);
                }

                return bitmap;
            }
        }

        private static PixelFormat PixelFormatOf(int channels)
        {
            switch (channels)
            {
                case 1: return PixelFormat.Format8bppIndexed;
                case 3: return PixelFormat.Format24bppRgb;
                case 4: return PixelFormat.Format32bppArgb;
                default: throw new ArgumentException($"An image of {channels} channels has no bitmap format.");
            }
        }
    }
}
