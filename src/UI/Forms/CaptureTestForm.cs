/*
 * Shows a live preview of a window area the user picks and hands one frame back to the caller. The
 * area is chosen in Load before the form appears, then the form is placed beside it, and a 100 ms
 * timer replaces the preview on each tick. 取得 stops the timer, copies the preview into the target
 * box and passes that copy to onCaptured.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyTestOpenCV3.UI.Forms
{
    /// <summary>
    /// キャプチャテスト: shows the live window capture of an area the user selects; 取得 puts
    /// the picture into the given box and calls back.
    /// </summary>
    public class CaptureTestForm : Form
    {
        private readonly PictureBox target;
        private readonly Action<Image> onCaptured;
        private ScanAreaInfo scanArea;

        public CaptureTestForm(PictureBox target, Action<Image> onCaptured)
        {
            this.target = target;
            this.onCaptured = onCaptured;
            InitializeComponent();
        }

        private void CaptureTestForm_Load(object sender, EventArgs e)
        {
            // Selected before this form shows: once shown, it would be the window under the area.
            using (var selector = new RectSelector())
            {
                selector.ShowDialog();
                scanArea = selector.ResultArea;
            }
            // The capture reads the screen, so the form goes beside the area, not over it.
            var origin = TargetWindowManager.GetClientOrigin(scanArea.Window.hnd);
            var area = new Rectangle(origin.X + scanArea.Rect.X, origin.Y + scanArea.Rect.Y, scanArea.Rect.Width, scanArea.Rect.Height);
            var screen = Screen.PrimaryScreen.Bounds;
            // The form goes right of the area if it fits there, otherwise left of it but not past
            // the screen's left edge, and its top is aligned with the area but kept on screen.
            // E.g. area right 1800, form width 440, screen right 1920: 2240 > 1920, so X = max(0,
            // area.Left − 440).
            Location = new Point(area.Right + Width <= screen.Right ? area.Right : Math.Max(screen.Left, area.Left - Width),
                                 Math.Max(screen.Top, Math.Min(area.Top, screen.Bottom - Height)));
            captureTimer.Start();
        }

        private void captureTimer_Tick(object sender, EventArgs e)
        {
            var r = scanArea.Rect;
            var bmp = WindowCapture.CaptureWindowModern(scanArea.Window.hnd, r.X, r.Y, r.Width, r.Height, true);
            // The previous frame is disposed before the new one replaces it, so frames do not pile
            // up over time.
            previewBox.Image?.Dispose();
            previewBox.Image = bmp;
        }

        private void btnTake_Click(object sender, EventArgs e)
        {
            if (previewBox.Image == null) return;
            captureTimer.Stop();
            target.Image?.Dispose();
            // A copy is stored, so the target's image does not share the preview's bitmap.
            target.Image = new Bitmap(previewBox.Image);
            onCaptured(target.Image);
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is created directly rather than through a components container, so it is
            // disposed here.
            if (disposing) captureTimer.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.previewBox = new System.Windows.Forms.PictureBox();
            this.btnTake = new System.Windows.Forms.Button();
            this.captureTimer = new System.Windows.Forms.Timer();
            ((System.ComponentModel.ISupportInitialize)(this.previewBox)).BeginInit();
            this.SuspendLayout();
            // 
            // previewBox
            // 
            this.previewBox.Location = new System.Drawing.Point(12, 12);
            this.previewBox.Name = "previewBox";
            this.previewBox.Size = new System.Drawing.Size(400, 300);
            this.previewBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.previewBox.BackColor = System.Drawing.Color.Black;
            // 
            // btnTake
            // 
            this.btnTake.Location = new System.Drawing.Point(312, 320);
            this.btnTake.Name = "btnTake";
            this.btnTake.Size = new System.Drawing.Size(100, 30);
            this.btnTake.Text = "取得";
            this.btnTake.UseVisualStyleBackColor = true;
            this.btnTake.Click += new System.EventHandler(this.btnTake_Click);
            // 
            // captureTimer
            // 
            this.captureTimer.Interval = 100;
            this.captureTimer.Tick += new System.EventHandler(this.captureTimer_Tick);
            // 
            // CaptureTestForm
            // 
            this.ClientSize = new System.Drawing.Size(424, 362);
            this.Controls.Add(this.previewBox);
            this.Controls.Add(this.btnTake);
            this.Name = "CaptureTestForm";
            this.Text = "キャプチャテスト";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.CaptureTestForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.previewBox)).EndInit();
            this.ResumeLayout(false);
        }

        private PictureBox previewBox;
        private Button btnTake;
        private Timer captureTimer;
    }
}
