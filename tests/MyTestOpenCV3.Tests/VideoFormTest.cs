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
        /// <summary>
        /// A stand-in run (inn, floors 1-3 of フェイの最終問題, back to the inn) scanned by SCAN START
        /// over the whole frame, as AREA sets it.
        /// </summary>
        [Fact]
        public void ScanReadsFloorsAndRecordsTheReturnToTheInn()
        {
            var video = Path.Combine(WorkDir, "run.mp4");
            GameStandIn.Program.Main(new[] { "--dungeon", "fei", "--floors", "3", "--map-seconds", "1", "--video", video });
            using (var form = new VideoForm())
            using (var vcap = new VideoCapture(video))
            {
                form.Show();
                // The return to the inn clears the floor grid, so its rows are kept as they come.
                var rows = new List<DataGridViewRow>();
                var grid = Field<DataGridView>(form, "dataGridView1");
                grid.RowsAdded += (s, e) => rows.Add(grid.Rows[e.RowIndex]);
                // LOAD and AREA: the video, and the whole frame as the game area.
                typeof(VideoForm).GetField("vcap", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, vcap);
                Field<TickScanState>(form, "tickState").TargetArea = new ScanAreaInfo { Rect = new Rectangle(0, 0, vcap.FrameWidth, vcap.FrameHeight) };

                Call(form, "button2_Click", null, EventArgs.Empty);
                var scan = Field<Task>(form, "scanTask");
                // The scan hands its rows to the grid through Invoke, so the test thread pumps messages.
                while (!scan.IsCompleted) Application.DoEvents();

                Assert.Equal(new object[] { 1, 2, 3 }, rows.Select(r => r.Cells[0].Value));
                // A floor lasts fade + banner + map = 2.8 s = 84 frames: 区間フレーム, and 区間タイム in whole seconds.
                Assert.Equal(new object[] { 84L, 84L }, rows.Skip(1).Select(r => r.Cells[grid.Columns["SegFrame"].Index].Value));
                Assert.Equal(new object[] { "0:02.00", "0:02.00" }, rows.Skip(1).Select(r => r.Cells[grid.Columns["Time"].Index].Value));
                var records = Field<DataGridView>(form, "TARecordGridView");
                Assert.Equal(1, records.Rows.Count);
                Assert.Equal("フェイの最終問題", records.Rows[0].Cells[1].Value);
                var summary = Utils.JsonUtil.LoadJson<RecordListForm.RecordSummary>("records/video_summary.json");
                Assert.Equal(ScanStatus.DungeonProgress.FAILED, summary.records.Single().progress);
            }
        }

        [Fact]
        public void PreviewShowsTheLastFrame_AndTheTrackBarsEndKeepsIt()
        {
            var video = Path.Combine(WorkDir, "run.mp4");
            GameStandIn.Program.Main(new[] { "--dungeon", "syoku", "--floors", "1", "--map-seconds", "1", "--video", video });
            using (var form = new VideoForm())
            using (var vcap = new VideoCapture(video))
            using (var frame = new Mat())
            using (var last = new Mat())
            {
                form.Show();
                while (vcap.Read(frame)) frame.CopyTo(last);
                typeof(VideoForm).GetField("vcap", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, vcap);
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
