using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MyTestOpenCV3
{
    /// <summary>
    /// 領域選択: shows the screen as it was when opened and lets the user drag a rectangle; it
    /// closes when one is dragged. ResultArea gives the window under the rectangle's centre and
    /// the rectangle relative to that window's client area.
    /// </summary>
    public class RectSelector : Form
    {
        public ScanAreaInfo ResultArea { get; private set; }

        private readonly List<TargetWindowManager.WindowDetail> windows;
        private readonly Bitmap screen;
        private Point start;
        private Rectangle selection;
        private bool dragging;

        public RectSelector()
        {
            var bounds = Screen.PrimaryScreen.Bounds;
            // The windows and the picture are taken before this form covers them.
            windows = TargetWindowManager.GetWindows();
            screen = TargetWindowManager.GetImage(TargetWindowManager.RootWindow, bounds);

            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            Bounds = bounds;
            TopMost = true;
            ShowInTaskbar = false;
            DoubleBuffered = true;
            Cursor = Cursors.Cross;
        }

        /// <summary>
        /// Shows the selector; when it returns, the windows it covered have drawn themselves again,
        /// so a capture the caller takes next shows them and not the selection's outline.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            var result = base.ShowDialog();
            for (var until = DateTime.Now.AddMilliseconds(300); DateTime.Now < until; System.Threading.Thread.Sleep(10))
            {
                Application.DoEvents();
            }
            return result;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            dragging = true;
            start = e.Location;
            selection = new Rectangle(start, Size.Empty);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (!dragging) return;
            selection = Rectangle.FromLTRB(Math.Min(start.X, e.X), Math.Min(start.Y, e.Y), Math.Max(start.X, e.X), Math.Max(start.Y, e.Y));
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (!dragging) return;
            dragging = false;
            OnMouseMove(e);
            if (selection.Width <= 0 || selection.Height <= 0) return;
            SetResult(new Rectangle(PointToScreen(selection.Location), selection.Size));
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Takes a rectangle in screen coordinates as the selection.
        /// </summary>
        public void SetResult(Rectangle screenRect)
        {
            var window = TargetWindowManager.GetWindowAt(windows, new Point(screenRect.X + screenRect.Width / 2, screenRect.Y + screenRect.Height / 2));
            var client = window.wi.rcClient;
            ResultArea = new ScanAreaInfo
            {
                Window = window,
                Rect = new Rectangle(screenRect.X - client.left, screenRect.Y - client.top, screenRect.Width, screenRect.Height),
                ExpectWindowSize = new Size(client.right - client.left, client.bottom - client.top),
            };
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawImageUnscaled(screen, 0, 0);
            using (var pen = new Pen(Color.Red, 2))
            {
                e.Graphics.DrawRectangle(pen, selection);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) screen.Dispose();
            base.Dispose(disposing);
        }
    }
}
