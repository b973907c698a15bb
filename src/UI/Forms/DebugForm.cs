/*
 * Captures the scan area, runs the same floor-info analysis a scan uses on it, and shows the
 * capture with the ScanResult as text. Analyze passes the capture through the analyzer's image
 * step, converts it to gray and then to a binary image using the analyzer's threshold settings.
 * The colour and binary mats then go to the dungeon's AnalyzeFloorInfo. A second button opens the
 * template-match test window.
 */
using System;
using System.Windows.Forms;
using MyTestOpenCV3.Analyzer;
using OpenCvSharp;
using OpenCvSharp.Extensions;

namespace MyTestOpenCV3.UI.Forms
{
    /// <summary>
    /// 画像判定テスト: captures the scan area, runs the floor analysis on it and shows what it
    /// read; with the analyzer in debug mode its steps open in OpenCV windows.
    /// </summary>
    public class DebugForm : Form
    {
        private readonly FloorInfoAnalyzer floorAnalyzer;
        private ScanAreaInfo scanArea;

        public DebugForm(FloorInfoAnalyzer floorAnalyzer, ScanAreaInfo scanArea)
        {
            this.floorAnalyzer = floorAnalyzer;
            this.scanArea = scanArea;
            InitializeComponent();
        }

        private void btnAnalyze_Click(object sender, EventArgs e)
        {
            // With no area given at construction, the first click asks for one and keeps it for
            // every later click.
            if (scanArea == null)
            {
                using (var selector = new RectSelector())
                {
                    selector.ShowDialog();
                    scanArea = selector.ResultArea;
                }
            }
            previewBox.Image?.Dispose();
            previewBox.Image = ScreenManager.PrintScreen(scanArea);
            // The bitmap being shown is the one analysed, so the preview and the result always
            // match.
            resultLabel.Text = Analyze((System.Drawing.Bitmap)previewBox.Image).ToString();
        }

        /// <summary>
        /// The floor number and name read from one capture, as a scan does after a fade.
        /// </summary>
        public ScanResult Analyze(System.Drawing.Bitmap capture)
        {
            // Every image here is disposed when Analyze returns, so AnalyzeFloorInfo may use the
            // mats only during the call.
            using (var image = floorAnalyzer.GetImage(capture))
            using (var orgMat = image.ToMat())
            using (var grayMat = orgMat.CvtColor(ColorConversionCodes.BGR2GRAY))
            using (var binMat = grayMat.Threshold(floorAnalyzer.ThresholdValue, 255, floorAnalyzer.ThresholdType))
            {
                // Threshold value and type come from the analyzer, so this test follows its
                // current settings.
                return floorAnalyzer.GetDungeonBase().AnalyzeFloorInfo(floorAnalyzer,
                    new ScanStatus.InputImage { OriginalImage = orgMat, BinaryImage = binMat });
            }
        }

        private void btnTemplateMatch_Click(object sender, EventArgs e)
        {
            new TemplateMatchTestForm().Show();
        }

        private void InitializeComponent()
        {
            this.previewBox = new System.Windows.Forms.PictureBox();
            this.btnAnalyze = new System.Windows.Forms.Button();
            this.btnTemplateMatch = new System.Windows.Forms.Button();
            this.resultLabel = new System.Windows.Forms.Label();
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
            // btnAnalyze
            // 
            this.btnAnalyze.Location = new System.Drawing.Point(12, 320);
            this.btnAnalyze.Name = "btnAnalyze";
            this.btnAnalyze.Size = new System.Drawing.Size(130, 30);
            this.btnAnalyze.Text = "キャプチャ解析";
            this.btnAnalyze.UseVisualStyleBackColor = true;
            this.btnAnalyze.Click += new System.EventHandler(this.btnAnalyze_Click);
            // 
            // btnTemplateMatch
            // 
            this.btnTemplateMatch.Location = new System.Drawing.Point(252, 320);
            this.btnTemplateMatch.Name = "btnTemplateMatch";
            this.btnTemplateMatch.Size = new System.Drawing.Size(160, 30);
            this.btnTemplateMatch.Text = "テンプレートマッチテスト";
            this.btnTemplateMatch.UseVisualStyleBackColor = true;
            this.btnTemplateMatch.Click += new System.EventHandler(this.btnTemplateMatch_Click);
            // 
            // resultLabel
            // 
            this.resultLabel.Location = new System.Drawing.Point(12, 358);
            this.resultLabel.Name = "resultLabel";
            this.resultLabel.Size = new System.Drawing.Size(400, 20);
            this.resultLabel.Text = "--";
            // 
            // DebugForm
            // 
            this.ClientSize = new System.Drawing.Size(424, 388);
            this.Controls.Add(this.previewBox);
            this.Controls.Add(this.btnAnalyze);
            this.Controls.Add(this.btnTemplateMatch);
            this.Controls.Add(this.resultLabel);
            this.Name = "DebugForm";
            this.Text = "画像判定テスト";
            ((System.ComponentModel.ISupportInitialize)(this.previewBox)).EndInit();
            this.ResumeLayout(false);
        }

        private PictureBox previewBox;
        private Button btnAnalyze;
        private Button btnTemplateMatch;
        private Label resultLabel;
    }
}
