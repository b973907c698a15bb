using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using OpenCvSharp;
using Xunit;

namespace MyTestOpenCV3.Tests
{
    [Collection("X display")]
    public class VideoFormTest : FormTestBase
    {
        /// <summary>A stand-in run written to a 30 fps video in the test's folder.</summary>
        string StandInVideo(string dungeon, int floors)
        {
            var video = Path.Combine(WorkDir, "run.mp4");
            GameStandIn.Program.Main(new[] { "--dungeon", dungeon, "--floors", floors.ToString(), "--map-seconds", "1", "--video", video });
            return video;
        }

        /// <summary>The window shown with the video loaded, as LOAD leaves it.</summary>
        static void Load(VideoForm form, VideoCapture vcap)
        {
            form.Show();
            typeof(VideoForm).GetField("vcap", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, vcap);
        }

        /// <summary>
        /// A stand-in run (inn, floors 1-3 of フェイの最終問題, back to the inn) at 30 fps, or with each
        /// frame twice at 60 fps, scanned by SCAN START over the whole frame, as AREA sets it.
        /// </summary>
        [Theory]
        [InlineData(30)]
        [InlineData(60)]
        public void ScanReadsFloorsAndRecordsTheReturnToTheInn(int fps)
        {
            var video = StandInVideo("fei", 3);
            if (fps == 60)
            {
                var video60 = Path.Combine(WorkDir, "run60.mp4");
                using (var source = new VideoCapture(video))
                using (var writer = new VideoWriter(video60, FourCC.MP4V, 60, new OpenCvSharp.Size(source.FrameWidth, source.FrameHeight)))
                using (var frame = new Mat())
                {
                    while (source.Read(frame)) { writer.Write(frame); writer.Write(frame); }
                }
                video = video60;
            }
            using (var form = new VideoForm())
            using (var vcap = new VideoCapture(video))
            {
                // The return to the inn clears the floor grid, so its rows are kept as they come.
                var rows = new List<DataGridViewRow>();
                var grid = Field<DataGridView>(form, "dataGridView1");
                grid.RowsAdded += (s, e) => rows.Add(grid.Rows[e.RowIndex]);
                // LOAD and AREA: the video, and the whole frame as the game area.
                Load(form, vcap);
                Field<TickScanState>(form, "tickState").TargetArea = new ScanAreaInfo { Rect = new Rectangle(0, 0, vcap.FrameWidth, vcap.FrameHeight) };

                Call(form, "btnScanStartStop_Click", null, EventArgs.Empty);
                var scan = Field<Task>(form, "scanTask");
                // The scan hands its rows to the grid through Invoke, so the test thread pumps messages,
                // and the user moves the track bar meanwhile.
                var bar = Field<TrackBar>(form, "trackBar1");
                for (int i = 0; !scan.IsCompleted; i++)
                {
                    Application.DoEvents();
                    bar.Value = i * 7 % bar.Maximum;
                    Call(form, "trackBar1_Scroll", bar, EventArgs.Empty);
                }
                Pump(0.2);

                Assert.Equal(new object[] { 1, 2, 3 }, rows.Select(r => r.Cells[0].Value));
                // A floor lasts fade + banner + map = 2.8 s = 84 frames at 30 fps: 区間フレーム and 区間タイム.
                Assert.Equal(new object[] { 84L * fps / 30, 84L * fps / 30 }, rows.Skip(1).Select(r => r.Cells[grid.Columns["SegFrame"].Index].Value));
                Assert.Equal(new object[] { "0:02.80", "0:02.80" }, rows.Skip(1).Select(r => r.Cells[grid.Columns["Time"].Index].Value));
                var records = Field<DataGridView>(form, "TARecordGridView");
                Assert.Equal(1, records.Rows.Count);
                Assert.Equal("フェイの最終問題", records.Rows[0].Cells[1].Value);
                // 記録: from 1F to 3F, two floors.
                Assert.Equal("00:00:05.60", records.Rows[0].Cells[2].Value);
                var summary = Utils.JsonUtil.LoadJson<RecordListForm.RecordSummary>("records/video_summary.json");
                Assert.Equal(ScanStatus.DungeonProgress.FAILED, summary.records.Single().progress);
                // The scan ended on its own: one click starts the next.
                Assert.Equal("SCAN\nSTART", Field<Button>(form, "btnScanStartStop").Text);
            }
        }

        [Fact]
        public void AScanThatCannotReadItsArea_SaysSo_AndEnds()
        {
            var video = StandInVideo("fei", 1);
            var messages = new List<string>();
            using (AnswerMessageBoxes(messages))
            using (var form = new VideoForm())
            using (var vcap = new VideoCapture(video))
            {
                Load(form, vcap);
                // An area the frame does not hold, so every crop fails.
                Field<TickScanState>(form, "tickState").TargetArea = new ScanAreaInfo { Rect = new Rectangle(vcap.FrameWidth, 0, 100, 100) };

                Call(form, "btnScanStartStop_Click", null, EventArgs.Empty);
                var scan = Field<Task>(form, "scanTask");
                while (!scan.IsCompleted) Application.DoEvents();
                Pump(0.2);

                Assert.StartsWith("エラーが発生しました。", Assert.Single(messages));
                Assert.Equal("SCAN\nSTART", Field<Button>(form, "btnScanStartStop").Text);
            }
        }

        [Fact]
        public void Area_IsCutToTheFrame_AndOneThatMissesItReadsTheWholeFrame()
        {
            var video = StandInVideo("syoku", 1);
            using (var form = new VideoForm())
            using (var vcap = new VideoCapture(video))
            {
                Load(form, vcap);
                Pump(0.2);
                Field<TextBox>(form, "CurrentFrameNo").Text = "0";
                var box = Field<PictureBox>(form, "pictureBox1");
                var tickState = Field<TickScanState>(form, "tickState");

                // From above and left of the preview into it.
                SelectOnScreenWhenAsked(new Rectangle(form.PointToScreen(new System.Drawing.Point(box.Left - 8, box.Top - 8)), new System.Drawing.Size(100, 80)));
                Call(form, "initialScan", null, EventArgs.Empty);
                Assert.Equal(new System.Drawing.Point(0, 0), tickState.TargetArea.Rect.Location);

                // Below and right of the preview.
                SelectOnScreenWhenAsked(new Rectangle(form.PointToScreen(new System.Drawing.Point(box.Right + 8, box.Bottom + 8)), new System.Drawing.Size(100, 30)));
                Call(form, "initialScan", null, EventArgs.Empty);
                Assert.Equal(Rectangle.Empty, tickState.TargetArea.Rect);
            }
        }

        [Fact]
        public void PreviewShowsTheLastFrame_AndTheTrackBarsEndKeepsIt()
        {
            var video = StandInVideo("syoku", 1);
            using (var form = new VideoForm())
            using (var vcap = new VideoCapture(video))
            using (var frame = new Mat())
            using (var last = new Mat())
            {
                while (vcap.Read(frame)) frame.CopyTo(last);
                Load(form, vcap);
                var preview = Field<PictureBox>(form, "pictureBox1");

                Field<TextBox>(form, "CurrentFrameNo").Text = (vcap.FrameCount - 1).ToString();
                var shown = (Bitmap)preview.Image;
                using (var lastBitmap = OpenCvSharp.Extensions.BitmapConverter.ToBitmap(last))
                using (var expected = new Bitmap(lastBitmap, preview.Width, preview.Height))
                {
                    Assert.Empty(Enumerable.Range(0, expected.Width).SelectMany(x => Enumerable.Range(0, expected.Height)
                        .Where(y => shown.GetPixel(x, y).ToArgb() != expected.GetPixel(x, y).ToArgb())));
                }

                var bar = Field<TrackBar>(form, "trackBar1");
                bar.Value = bar.Maximum;
                Call(form, "trackBar1_Scroll", bar, EventArgs.Empty);
                Assert.Equal(vcap.FrameCount.ToString(), Field<TextBox>(form, "CurrentFrameNo").Text);
                Assert.Same(shown, preview.Image);
            }
        }
    }
}
