/*
 * Lets the user take a template image from a screen rectangle, get a target image from either a
 * screenshot or a capture form, and run one of two matches using the settings typed into the text
 * boxes and chosen in the combo box. Both match buttons go through ScreenShotAction or
 * CaptureAction, which obtain the target first and only then invoke the match method.
 * MatchTemplateArea tries many scaled template sizes and keeps the highest score, while
 * MatchTemplateAKAZE hands the unscaled images to MatchTemplate2. Exceptions inside either match
 * are shown in message boxes instead of propagating.
 */
using MyTestOpenCV3.Analyzer;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Point = OpenCvSharp.Point;

namespace MyTestOpenCV3.UI.Forms
{
    public partial class TemplateMatchTestForm : Form
    {
        public TemplateMatchTestForm()
        {
            InitializeComponent();
        }

        private void TemplateMatchTestForm_Load(object sender, EventArgs e)
        {
            // The list is bound before it is filled; BindingList raises change notifications, so
            // the combo still shows all six modes, and index 1 then selects CCoeffNormed, the
            // second one added.
            BindingList<TemplateMatchModes> modesList = new BindingList<TemplateMatchModes>();
            ComboMatchModes.DataSource = modesList;
            modesList.Add(TemplateMatchModes.CCoeff);
            modesList.Add(TemplateMatchModes.CCoeffNormed);
            modesList.Add(TemplateMatchModes.CCorr);
            modesList.Add(TemplateMatchModes.CCorrNormed);
            modesList.Add(TemplateMatchModes.SqDiff);
            modesList.Add(TemplateMatchModes.SqDiffNormed);
            ComboMatchModes.SelectedIndex = 1;

        }
        private void SelectTemplateBtn_Click(object sender, EventArgs e)
        {
            using(RectSelector selector = new RectSelector())
            {
                selector.ShowDialog();
                // The previous bitmap is disposed before it is replaced. If no template has been
                // chosen before a match, TemplatePictureBox.Image is null, and the resulting
                // exception ends up in the match method's message box.
                TemplatePictureBox.Image?.Dispose();
                TemplatePictureBox.Image = ScreenManager.PrintScreen(selector.ResultArea);
            }
        }

        private void MatchTemplate_Click(object sender, EventArgs e)
        {
            // Any state other than RadioScrn being checked, including neither radio button being
            // checked, falls through to the capture path.
            if (RadioScrn.Checked)
            {
                ScreenShotAction(MatchTemplateArea);
                return;
            }
            CaptureAction(MatchTemplateArea);
        }

        private void MatchTemplateAKAZE_Click(object sender, EventArgs e)
        {
            if (RadioScrn.Checked)
            {
                ScreenShotAction(MatchTemplateAKAZE);
                return;
            }
            CaptureAction(MatchTemplateAKAZE);

        }
        /// <summary>
        /// Matches the template at each scaled size against the target and shows the best-scoring
        /// result. An exception is shown in a message box.
        /// </summary>
        private void MatchTemplateArea()
        {
            try
            {
                // A failed parse leaves 0. Example: a 100×50 template with the defaults 1.0 and
                // 1.2 gives widths 100..120 and heights 50..60. If rateMax is below rateMin, the
                // count passed to Enumerable.Range is negative and it throws.
                Double.TryParse(RateMin.Text, out var rateMin);
                Double.TryParse(RateMax.Text, out var rateMax);
                var minW = (Int32)Math.Round(TemplatePictureBox.Image.Width * rateMin, 0);
                var maxW = (Int32)Math.Round(TemplatePictureBox.Image.Width * rateMax, 0);
                var minH = (Int32)Math.Round(TemplatePictureBox.Image.Height * rateMin, 0);
                var maxH = (Int32)Math.Round(TemplatePictureBox.Image.Height * rateMax, 0);
                var skip = 2;
                // Only even offsets are kept, so the example yields 11 widths (100, 102 … 120) and
                // 6 heights, or 66 sizes.
                var w = Enumerable.Range(0, 1 + (maxW - minW)).Where((i) => i % skip == 0);
                var h = Enumerable.Range(0, 1 + (maxH - minH)).Where((i) => i % skip == 0);
                // Width is the outer loop, so Take(200) cuts off the larger widths first. With 11
                // heights, it covers 18 widths fully and 2 heights of the 19th.
                var sizes =
                    w.SelectMany((dw) => h.Select((dh) => new OpenCvSharp.Size(minW + dw, minH + dh))).Take(200).ToList();

                using (var graphics = CreateGraphics())
                {
                    var analyzer = new ImageAnalyzerBase(graphics.DpiX, graphics.DpiY);
                    var ranked = sizes.Select(size =>
                    {
                        // Each size works on fresh copies of both picture-box images, because the
                        // using blocks dispose everything at the end of every iteration.
                        using (var targetCopy = new Bitmap(TargetPictureBox.Image))
                        using (var img2 = analyzer.GetImage(targetCopy))
                        using (var target = img2.ToMat())
                        using (var templateCopy = new Bitmap(TemplatePictureBox.Image))
                        using (var imgt2 = analyzer.GetTemplate(size.Width, size.Height,
                            templateCopy))
                        using (var template = imgt2.ToMat())
                        {
                            analyzer.ThresholdValue = Double.TryParse(ThresouldValue.Text, out var d) ? d : 0.00;
                            analyzer.mode = (TemplateMatchModes)ComboMatchModes.SelectedItem;
                            var (dst, maxloc, score) = analyzer.MatchTemplate(target, template);
                            // The score text is drawn 20 pixels below the bottom edge of the
                            // matched region.
                            var text = new Point(maxloc.X, maxloc.Y + imgt2.Height + 20);
                            OpenCvSharp.Cv2.PutText(dst, score.ToString(), text, HersheyFonts.HersheyPlain, 2.0,
                                OpenCvSharp.Scalar.Red, 1, LineTypes.AntiAlias);
                            return (score, dst: dst.ToBitmap());
                        }
                    }).OrderByDescending((ret) => ret.score).ToList();
                    var results = ranked.First();
                    // Only the best result is shown; the other sizes' images are released.
                    foreach (var ret in ranked.Skip(1)) ret.dst.Dispose();
                    ResultPictureBox.Image?.Dispose();
                    ResultPictureBox.Image = results.dst;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "テンプレートマッチング", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        /// <summary>
        /// Runs the feature-based match on the unscaled template. An exception is shown in a message box.
        /// </summary>
        private void MatchTemplateAKAZE()
        {
            try
            {

                using (var graphics = CreateGraphics())
                {
                    var analyzer = new ImageAnalyzerBase(graphics.DpiX, graphics.DpiY);
                    // Both images go through GetImage, not GetTemplate, so the template is used at
                    // its original size.
                    using (var img1 = analyzer.GetImage(new Bitmap(TargetPictureBox.Image)))
                    using (var target = img1.ToMat())
                    using (var img2 = analyzer.GetImage(new Bitmap(TemplatePictureBox.Image)))
                    using (var template = img2.ToMat())
                    {
                        analyzer.ThresholdValue = Double.TryParse(ThresouldValue.Text, out var d) ? d : 0.00;
                        analyzer.mode = (TemplateMatchModes)ComboMatchModes.SelectedItem;
                        analyzer.MatchTemplate2(target, template);
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "AKAZE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ScreenShotAction(Action action)
        {
            using (RectSelector selector = new RectSelector())
            {
                // ShowDialog blocks until the selection closes, so the target image is replaced
                // before the action runs synchronously.
                selector.ShowDialog();
                TargetPictureBox.Image?.Dispose();
                TargetPictureBox.Image = ScreenManager.PrintScreen(selector.ResultArea);
                action.Invoke();
            }
        }
        private void CaptureAction(Action action)
        {
            // The form is non-modal, so the match runs later, whenever the capture form invokes
            // the callback. The callback's image argument is ignored, and the match reads whatever
            // TargetPictureBox holds at that moment.
            var frm = new CaptureTestForm(TargetPictureBox, (img) =>
            {
                action.Invoke();
            });
            frm.Show();
        }
    }
}
