using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GameStandIn;
using MyTestOpenCV3.Analyzer;
using MyTestOpenCV3.UI.Forms;
using OpenCvSharp;
using Xunit;

namespace System.Runtime.CompilerServices
{
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace MyTestOpenCV3.Tests
{
    static class OpenCvWindows
    {
        /// <summary>
        /// As Program.Main does: OpenCV's windows (GTK 3) start before any form loads Mono's GTK 2.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Start() => Cv2.StartWindowThread();
    }

    /// <summary>
    /// The image-test tools on a stand-in floor banner shown in a window on the X display; the
    /// user's drags are given to the area selections they open.
    /// </summary>
    [Collection("X display")]
    public class ImageToolTests : FormTestBase
    {
        // Below the tool forms, which the tests open at the top left.
        static readonly System.Drawing.Point ScreenAt = new System.Drawing.Point(700, 580);
        // The banner's band with the floor number and name, and an area round it with room below.
        static readonly Rectangle Band = new Rectangle(0, GameScreens.BannerCenterY - 40, GameScreens.Width, 80);
        static readonly Rectangle Area = new Rectangle(0, GameScreens.BannerCenterY - 60, GameScreens.Width, 130);

        readonly Bitmap banner = GameScreens.Banner(7, "食神のほこら");
        readonly GameScreenWindow screen = new GameScreenWindow(ScreenAt);

        public ImageToolTests()
        {
            screen.Show();
            screen.ShowScreen(new Bitmap(banner));
            Pump(0.5);
        }

        public override void Dispose()
        {
            Cv2.DestroyAllWindows();
            screen.Dispose();
            banner.Dispose();
            base.Dispose();
        }

        static Rectangle OnScreen(Rectangle r) => new Rectangle(ScreenAt.X + r.X, ScreenAt.Y + r.Y, r.Width, r.Height);

        static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        static void Click(Control form, string name) => Find<Button>(form, name).PerformClick();

        static T Open<T>(T form) where T : Form
        {
            form.StartPosition = FormStartPosition.Manual;
            form.Location = System.Drawing.Point.Empty;
            form.Show();
            Pump(0.3);
            return form;
        }

        /// <summary>
        /// The floor number's ink on the banner (it ends at NumberRight; the name starts at NameLeft).
        /// </summary>
        Rectangle Digit()
        {
            int l = int.MaxValue, t = int.MaxValue, r = -1, b = -1;
            for (int y = 0; y < banner.Height; y++)
                for (int x = 0; x < GameScreens.NameLeft - 10; x++)
                    if (banner.GetPixel(x, y).R > 128)
                    {
                        l = Math.Min(l, x); t = Math.Min(t, y); r = Math.Max(r, x); b = Math.Max(b, y);
                    }
            return Rectangle.FromLTRB(l, t, r + 1, b + 1);
        }

        /// <summary>
        /// TemplateMatchTestForm with the digit taken from the screen as template, after a match
        /// button is clicked with the source (スクショ or キャプチャ) on Area.
        /// </summary>
        TemplateMatchTestForm MatchDigit(string source, string button)
        {
            var form = Open(new TemplateMatchTestForm());
            SelectOnScreenWhenAsked(OnScreen(Digit()));
            Click(form, "SelectTempBtn");
            Find<RadioButton>(form, source).Checked = true;
            SelectOnScreenWhenAsked(OnScreen(Area));
            Click(form, button);
            return form;
        }

        [Fact]
        public void DebugFormShowsFloorRead()
        {
            // As the menu item 画像判定テスト opens it: the analyzer in debug, the area given.
            var analyzer = new FloorInfoAnalyzer(96, 96) { isDebug = true };
            ScanAreaInfo area;
            using (var selector = new RectSelector())
            {
                selector.SetResult(OnScreen(Band));
                area = selector.ResultArea;
            }
            using (var form = Open(new DebugForm(analyzer, area)))
            {
                Click(form, "btnAnalyze");
                Assert.StartsWith("7F: 食神のほこら:", Find<Label>(form, "resultLabel").Text);
                Assert.Equal(1, Cv2.GetWindowProperty("orgMat", WindowPropertyFlags.AutoSize));
            }
        }

        [Fact]
        public void TemplateMatchFindsDigitOnScreenAndDrawsScore()
        {
            using (var form = MatchDigit("RadioScrn", "MatchTemplateBtn"))
            {
                var digit = Digit();
                // The template is the digit as the screen shows it, without the selection's outline.
                var template = (Bitmap)Find<PictureBox>(form, "TemplatePictureBox").Image;
                Assert.Equal(digit.Size, template.Size);
                Assert.Empty(Enumerable.Range(0, digit.Width).SelectMany(x => Enumerable.Range(0, digit.Height)
                    .Where(y => template.GetPixel(x, y).ToArgb() != banner.GetPixel(digit.X + x, digit.Y + y).ToArgb())));
                var result = (Bitmap)Find<PictureBox>(form, "ResultPictureBox").Image;
                Assert.NotNull(result);
                var at = new System.Drawing.Point(digit.X - Area.X, digit.Y - Area.Y);
                // The best match's red box on the digit, its score in red 20 px below the box.
                Assert.Equal(Color.Red.ToArgb(), result.GetPixel(at.X, at.Y).ToArgb());
                var scoreRed = Enumerable.Range(at.X, 40).SelectMany(x => Enumerable.Range(at.Y + digit.Height + 2, 20)
                    .Select(y => result.GetPixel(x, y))).Count(c => c.R > 200 && c.G < 80 && c.B < 80);
                Assert.True(scoreRed > 10, scoreRed.ToString());
            }
        }

        [Fact]
        public void AkazeOpensItsWindows()
        {
            using (var form = MatchDigit("RadioScrn", "MatchTemplateAKAZEBtn"))
            {
                foreach (var name in new[] { "output1", "output2", "output3" })
                {
                    Assert.Equal(1, Cv2.GetWindowProperty(name, WindowPropertyFlags.AutoSize));
                }
            }
        }

        [Fact]
        public void CaptureTestFormHandsPictureBack()
        {
            using (var form = MatchDigit("RadioCapture", "MatchTemplateBtn"))
            {
                var capture = Application.OpenForms.OfType<CaptureTestForm>().Single();
                Pump(0.5);
                Click(capture, "btnTake");

                Assert.True(capture.IsDisposed);
                var target = (Bitmap)Find<PictureBox>(form, "TargetPictureBox").Image;
                Assert.Equal(Area.Size, target.Size);
                var differ = Enumerable.Range(0, Area.Width).SelectMany(x => Enumerable.Range(0, Area.Height)
                    .Where(y => target.GetPixel(x, y).ToArgb() != banner.GetPixel(Area.X + x, Area.Y + y).ToArgb())).Count();
                Assert.Equal(0, differ);
                // The callback ran the match on the picture.
                Assert.NotNull(Find<PictureBox>(form, "ResultPictureBox").Image);
            }
        }
    }
}
