using OpenCvSharp;

namespace MyTestOpenCV3.Extentions
{
    public static class MatExtentions
    {
        /// <summary>
        /// Copies the part of the image inside rect, clipped to the image. A rect of zero size
        /// means the whole image; one that misses the image gives an empty Mat.
        /// </summary>
        public static Mat CloneEx(this Mat mat, Rect rect)
        {
            if (rect.Width == 0 && rect.Height == 0)
            {
                return mat.Clone();
            }
            var clipped = rect & new Rect(0, 0, mat.Width, mat.Height);
            if (clipped.Width <= 0 || clipped.Height <= 0)
            {
                return new Mat();
            }
            using (var roi = new Mat(mat, clipped))
            {
                return roi.Clone();
            }
        }
    }
}
