// Replacement for OpenCvSharp.Extensions' BitmapConverter, which no registry here serves.
// Written from the program's calls: Bitmap <-> Mat for 24/32-bit colour and 8-bit gray.
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace OpenCvSharp.Extensions
{
    public static class BitmapConverter
    {
        /// <summary>
        /// 24bpp and 32bpp RGB (the fourth byte unused) give CV_8UC3, 32bpp ARGB gives CV_8UC4 and
        /// 8bpp indexed gives CV_8UC1 holding the palette indices.
        /// </summary>
        public static Mat ToMat(this Bitmap src)
        {
            MatType srcType;
            switch (src.PixelFormat)
            {
                case PixelFormat.Format24bppRgb: srcType = MatType.CV_8UC3; break;
                case PixelFormat.Format32bppRgb:
                case PixelFormat.Format32bppArgb:
                case PixelFormat.Format32bppPArgb: srcType = MatType.CV_8UC4; break;
                case PixelFormat.Format8bppIndexed: srcType = MatType.CV_8UC1; break;
                default: throw new NotSupportedException($"PixelFormat {src.PixelFormat}");
            }
            var data = src.LockBits(new Rectangle(0, 0, src.Width, src.Height), ImageLockMode.ReadOnly, src.PixelFormat);
            try
            {
                using (var view = Mat.FromPixelData(src.Height, src.Width, srcType, data.Scan0, data.Stride))
                {
                    return src.PixelFormat == PixelFormat.Format32bppRgb
                        ? view.CvtColor(ColorConversionCodes.BGRA2BGR)
                        : view.Clone();
                }
            }
            finally
            {
                src.UnlockBits(data);
            }
        }

        /// <summary>
        /// CV_8UC1 gives an 8bpp bitmap with a gray palette, CV_8UC3 24bpp RGB and CV_8UC4 32bpp ARGB.
        /// </summary>
        public static Bitmap ToBitmap(this Mat src)
        {
            PixelFormat format;
            switch (src.Channels())
            {
                case 1: format = PixelFormat.Format8bppIndexed; break;
                case 3: format = PixelFormat.Format24bppRgb; break;
                case 4: format = PixelFormat.Format32bppArgb; break;
                default: throw new NotSupportedException($"{src.Channels()} channels");
            }
            var dst = new Bitmap(src.Width, src.Height, format);
            if (format == PixelFormat.Format8bppIndexed)
            {
                var palette = dst.Palette;
                for (int i = 0; i < 256; i++)
                {
                    palette.Entries[i] = Color.FromArgb(i, i, i);
                }
                dst.Palette = palette;
            }
            var data = dst.LockBits(new Rectangle(0, 0, dst.Width, dst.Height), ImageLockMode.WriteOnly, format);
            try
            {
                using (var view = Mat.FromPixelData(dst.Height, dst.Width, src.Type(), data.Scan0, data.Stride))
                {
                    src.CopyTo(view);
                }
            }
            finally
            {
                dst.UnlockBits(data);
            }
            return dst;
        }
    }
}
