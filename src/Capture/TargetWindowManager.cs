using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;

namespace MyTestOpenCV3
{
    /// <summary>
    /// Top-level windows of the X display (the game's window among them), their client areas
    /// and their pixels, through libX11.
    /// </summary>
    public static class TargetWindowManager
    {
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        public struct WINDOWINFO
        {
            /// <summary>
            /// Client area in screen coordinates.
            /// </summary>
            public RECT rcClient;
        }

        public class WindowDetail
        {
            public IntPtr hnd;
            public IntPtr dc;
            public WINDOWINFO wi;
        }

        const string LibX11 = "libX11.so.6";
        const int IsViewable = 2;
        const int ZPixmap = 2;

        [DllImport(LibX11)] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport(LibX11)] static extern int XCloseDisplay(IntPtr display);
        [DllImport(LibX11)] static extern IntPtr XDefaultRootWindow(IntPtr display);
        [DllImport(LibX11)] static extern int XQueryTree(IntPtr display, IntPtr w, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);
        [DllImport(LibX11)] static extern int XGetWindowAttributes(IntPtr display, IntPtr w, byte[] attributes);
        [DllImport(LibX11)] static extern bool XTranslateCoordinates(IntPtr display, IntPtr src, IntPtr dest, int x, int y, out int destX, out int destY, out IntPtr child);
        [DllImport(LibX11)] static extern IntPtr XGetImage(IntPtr display, IntPtr drawable, int x, int y, uint width, uint height, IntPtr planeMask, int format);
        [DllImport(LibX11)] static extern int XFree(IntPtr data);

        static IntPtr display;

        static IntPtr Display
        {
            get
            {
                if (display == IntPtr.Zero)
                {
                    display = XOpenDisplay(IntPtr.Zero);
                    if (display == IntPtr.Zero) throw new InvalidOperationException("X display を開けません");
                }
                return display;
            }
        }

        public static IntPtr RootWindow => XDefaultRootWindow(Display);

        /// <summary>
        /// The shown top-level windows, topmost first.
        /// </summary>
        public static List<WindowDetail> GetWindows()
        {
            var list = new List<WindowDetail>();
            XQueryTree(Display, RootWindow, out _, out _, out var children, out var count);
            for (int i = 0; i < count; i++)
            {
                var w = Marshal.ReadIntPtr(children, i * IntPtr.Size);
                // XWindowAttributes: x, y, width, height are the first ints; map_state sits at 92 (LP64).
                var attr = new byte[256];
                if (XGetWindowAttributes(Display, w, attr) == 0 || BitConverter.ToInt32(attr, 92) != IsViewable) continue;
                list.Add(Detail(w, BitConverter.ToInt32(attr, 0), BitConverter.ToInt32(attr, 4), BitConverter.ToInt32(attr, 8), BitConverter.ToInt32(attr, 12)));
            }
            if (children != IntPtr.Zero) XFree(children);
            // XQueryTree lists the children bottom to top.
            list.Reverse();
            return list;
        }

        /// <summary>
        /// The topmost window of the list that holds the point, or the whole screen.
        /// </summary>
        public static WindowDetail GetWindowAt(List<WindowDetail> windows, Point screenPoint)
        {
            return windows.FirstOrDefault(w => w.wi.rcClient.left <= screenPoint.X && screenPoint.X < w.wi.rcClient.right
                                               && w.wi.rcClient.top <= screenPoint.Y && screenPoint.Y < w.wi.rcClient.bottom)
                   ?? Detail(RootWindow, 0, 0, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height);
        }

        static WindowDetail Detail(IntPtr w, int x, int y, int width, int height)
        {
            return new WindowDetail
            {
                hnd = w,
                wi = new WINDOWINFO { rcClient = new RECT { left = x, top = y, right = x + width, bottom = y + height } }
            };
        }

        /// <summary>
        /// Where the window's client area starts on the screen now.
        /// </summary>
        public static Point GetClientOrigin(IntPtr hnd)
        {
            XTranslateCoordinates(Display, hnd, RootWindow, 0, 0, out var x, out var y, out _);
            return new Point(x, y);
        }

        /// <summary>
        /// The pixels of a rectangle of a drawable (a window, or the root window for the screen as
        /// shown), as a 32bpp RGB bitmap; what lies outside the drawable stays black.
        /// </summary>
        public static Bitmap GetImage(IntPtr drawable, Rectangle rect)
        {
            var bmp = new Bitmap(rect.Width, rect.Height, PixelFormat.Format32bppRgb);
            var attr = new byte[256];
            XGetWindowAttributes(Display, drawable, attr);
            // X stops the program on a request outside the drawable, so only the part inside is asked for.
            var clip = Rectangle.Intersect(rect, new Rectangle(0, 0, BitConverter.ToInt32(attr, 8), BitConverter.ToInt32(attr, 12)));
            if (clip.Width <= 0 || clip.Height <= 0) return bmp;
            var image = XGetImage(Display, drawable, clip.X, clip.Y, (uint)clip.Width, (uint)clip.Height, new IntPtr(-1), ZPixmap);
            if (image == IntPtr.Zero) return bmp;
            var bits = bmp.LockBits(new Rectangle(0, 0, rect.Width, rect.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppRgb);
            try
            {
                // XImage (LP64): data at 16, bytes_per_line at 44, bits_per_pixel at 48.
                var data = Marshal.ReadIntPtr(image, 16);
                var stride = Marshal.ReadInt32(image, 44);
                if (Marshal.ReadInt32(image, 48) != 32) throw new NotSupportedException("32bpp の画面のみ対応");
                var row = new byte[clip.Width * 4];
                for (int y = 0; y < clip.Height; y++)
                {
                    Marshal.Copy(data + y * stride, row, 0, row.Length);
                    Marshal.Copy(row, 0, bits.Scan0 + (clip.Y - rect.Y + y) * bits.Stride + (clip.X - rect.X) * 4, row.Length);
                }
                return bmp;
            }
            finally
            {
                bmp.UnlockBits(bits);
                XFree(Marshal.ReadIntPtr(image, 16));
                XFree(image);
            }
        }

        public static class WindowHandleUtil
        {
            /// <summary>
            /// A display connection kept for the window while it is the scan target.
            /// </summary>
            public static IntPtr GetDC(IntPtr hnd)
            {
                return XOpenDisplay(IntPtr.Zero);
            }

            public static void ReleaseDC(IntPtr hnd, IntPtr dc)
            {
                if (dc != IntPtr.Zero) XCloseDisplay(dc);
            }
        }
    }
}
