using System;
using System.Drawing;

namespace MyTestOpenCV3
{
    /// <summary>
    /// Pixels of a rectangle of a window's client area, as the screen shows them.
    /// </summary>
    public static class WindowCapture
    {
        /// <summary>
        /// 旧キャプチャ: reads the window's own drawable.
        /// </summary>
        public static Bitmap CaptureWindowLegacy(IntPtr hnd, int x, int y, int width, int height)
        {
            return TargetWindowManager.GetImage(hnd, new Rectangle(x, y, width, height));
        }

        /// <summary>
        /// Reads the screen where the window's client area lies now. The windows here have no
        /// frame of their own, so clientOnly changes nothing.
        /// </summary>
        public static Bitmap CaptureWindowModern(IntPtr hnd, int x, int y, int width, int height, bool clientOnly)
        {
            var origin = TargetWindowManager.GetClientOrigin(hnd);
            return TargetWindowManager.GetImage(TargetWindowManager.RootWindow, new Rectangle(origin.X + x, origin.Y + y, width, height));
        }
    }

    public static class ScreenManager
    {
        /// <summary>
        /// The area's rectangle (relative to its window's client area) as the screen shows it.
        /// </summary>
        public static Bitmap PrintScreen(ScanAreaInfo area)
        {
            return WindowCapture.CaptureWindowModern(area.Window.hnd, area.Rect.X, area.Rect.Y, area.Rect.Width, area.Rect.Height, true);
        }
    }
}
