/*
 * Loads a video file, shows chosen frames, and runs a background scan. Every few frames, the scan
 * cuts out a user-chosen area, shrinks it and passes it to a FloorInfoAnalyzer, which fills the
 * upper grid through a shared TickScanState. The buttons are enabled in order: load a video, then
 * pick an area, then start the scan. The UI thread and the scan task share vcap under vcapLock,
 * and the scan sends its control updates back through Invoke. When the state's SaveAction runs, a
 * summary row goes into the lower grid and the full record list is rewritten as JSON.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using Newtonsoft.Json;
using OpenCvSharp;
using OpenCvSharp.Extensions;

using MyTestOpenCV3.Analyzer;
using MyTestOpenCV3.DAO;
using MyTestOpenCV3.Extentions;
using MyTestOpenCV3.Models;
using MyTestOpenCV3.Utils;
namespace MyTestOpenCV3
{
    /// <summary>
    /// The form has no border. The user moves it by dragging its background with the left button,
    /// and the close button only hides it.
    /// </summary>
    public class VideoForm : Form
    {
        /// <summary>
        /// A new analyzer is built with the screen DPI each time a scan starts. The field stays
        /// null until the first start.
        /// </summary>
        FloorInfoAnalyzer floorAnalyzer;

        /// <summary>
        /// The path is relative, so File.Exists and the JSON helpers resolve it against the current
        /// working directory.
        /// </summary>
        const String VIDEO_RECORD_JSON = "records/video_summary.json";

        /// <summary>
        /// Each saved run is appended here, and the whole object is written back to
        /// VIDEO_RECORD_JSON each time.
        /// </summary>
        RecordListForm.RecordSummary recordSummary = new RecordListForm.RecordSummary();
        List<(string, List<ScanResultRow>)> recordList = new List<(string, List<ScanResultRow>)>();
        /// <summary>
        /// InitTickState replaces or resets this state and wires its callbacks to both grids. The
        /// scan task reads and updates it while it runs.
        /// </summary>
        TickScanState tickState;
        VideoCapture vcap;
        // The preview (UI thread) and the scan (pool thread) seek and read vcap one at a time.
        readonly object vcapLock = new object();
        string fileName;
        /// <summary>
        /// The field is non-null only while the button shows STOP, and the start/stop handler
        /// decides which branch to take from it.
        /// </summary>
        CancellationTokenSource taskCancelSource;
        Task scanTask;
        /// <summary>
        /// Holds the mouse position inside the form when the left button goes down. Form_MouseMove
        /// uses it as the drag anchor.
        /// </summary>
        public System.Drawing.Point clickPoint;

        public System.Drawing.Point StartPoint;
        public System.Drawing.Point EndPoint;
        public System.Drawing.Point ClickedOffset;

        public VideoForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The tick state is built first, so the grid callbacks exist before anything else runs.
        /// </summary>
        private void VideoForm_Load(object sender, EventArgs e)
        {
            InitTickState();
            // An empty summary is written when the file is missing, so the LoadJson below finds a
            // file on first run.
            if (!File.Exists(VIDEO_RECORD_JSON))
            {
                recordSummary = new RecordListForm.RecordSummary();
                JsonUtil.SaveJson(VIDEO_RECORD_JSON, recordSummary);
            }
            recordSummary = JsonUtil.LoadJson<RecordListForm.RecordSummary>(VIDEO_RECORD_JSON);
        }
        /// <summary>
        /// ビデオ読み込み
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            // Only .mp4 and .ts files are offered.
            OpenFileDialog openFileDialog = new OpenFileDialog() { Filter = "mp4,ts|*.mp4;*.ts" };
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                fileName = openFileDialog.FileName;
                // The capture is swapped under vcapLock, so the old one is not disposed while the
                // other thread is between its Set and Read.
                lock (vcapLock)
                {
                    vcap?.Dispose();
                    vcap = new VideoCapture(fileName);
                }
                PreviewFrame(0);
                // Setting the text fires FrameNo_TextChanged, which shows frame 0 again unless the
                // box already read 0.
                CurrentFrameNo.Text = "0";
                btnArea.Enabled = true;
                // A new video needs an area picked first, so scanning stays disabled until
                // initialScan enables it.
                btnScanStartStop.Enabled = false;
            }
        }
        /// <summary>
        /// データ抽出開始
        /// </summary>
        private void btnScanStartStop_Click(object sender, EventArgs e)
        {
            if (taskCancelSource != null)
            {
                // Cancelling makes ExecuteScan return at its next ThrowIfCancellationRequested.
                // The task is not awaited here.
                taskCancelSource.Cancel();
                taskCancelSource.Dispose();
                // Clearing the field makes the continuation's source check fail, so a manual stop
                // does not toggle the button a second time.
                taskCancelSource = null;
                btnScanStartStop.Text = "SCAN\nSTART";
            }
            else
            {
                // Keeps the same TickScanState object but clears both grids and its rows, and
                // rewires its callbacks.
                InitTickState(false);
                // The DPI of the form's Graphics is read once and the Graphics is disposed right
                // after.
                var g = this.CreateGraphics();
                floorAnalyzer = new FloorInfoAnalyzer(g.DpiX, g.DpiY) { CurrentScanMode = FloorInfoAnalyzer.ScanMode.VIDEO_INPUT };
                g.Dispose();
                floorAnalyzer.AreaSetting.CurrentStatus = ScanAreaSetting.Status.DOCK;

                taskCancelSource = new CancellationTokenSource();
                var tk = taskCancelSource.Token;
                int startFrameNo = 1;
                // TryParse writes 0 when parsing fails, so an empty start box scans from frame 0,
                // not 1.
                Int32.TryParse(StartFrameNo.Text, out startFrameNo);
                int endFrameNo = -1;
                Int32.TryParse(EndFrameNo.Text, out endFrameNo);
                // A zero, negative, unparsable or too-large end falls back to the last frame. For
                // example, an empty box with 36000 frames scans up to 35999.
                endFrameNo = endFrameNo > 0 && endFrameNo < vcap.FrameCount ? endFrameNo : vcap.FrameCount - 1;
                // The token is also passed to Task.Run, so a cancel before the task starts skips
                // ExecuteScan entirely.
                scanTask = Task.Run(() => ExecuteScan(startFrameNo, endFrameNo, tk), tk);
                // A scan that ends on its own is stopped as the button stops it.
                var source = taskCancelSource;
                // The continuation runs on a pool thread, so BeginInvoke moves the stop onto the
                // UI thread without blocking.
                scanTask.ContinueWith(t => BeginInvoke((MethodInvoker)(() => { if (taskCancelSource == source) btnScanStartStop_Click(sender, e); })));
                btnScanStartStop.Text = "SCAN\nSTOP";
            }
        }
        /// <summary>
        /// トラックバー
        /// </summary>
        private void trackBar1_Scroll(object sender, EventArgs e)
        {
            if (vcap == null) return;
            // The track bar runs 0 to 200. For example, value 100 on a 36000-frame video gives
            // frame 18000. Value 200 gives FrameCount, which PreviewFrame does not show.
            double per = trackBar1.Value / (double)trackBar1.Maximum;
            int cu = (int)(vcap.FrameCount * per);
            // Changing the text triggers FrameNo_TextChanged, which previews the same frame a
            // second time.
            CurrentFrameNo.Text = cu.ToString();
            PreviewFrame(cu);
        }
        /// <summary>
        /// テキストボックス変更
        /// </summary>
        private void FrameNo_TextChanged(object sender, EventArgs e)
        {
            // The start and end boxes are also wired here, but the handler always previews the
            // CurrentFrameNo value. Text that is not a number is ignored.
            if (vcap == null) return;
            int currentFrameNo = 0;
            if (Int32.TryParse(CurrentFrameNo.Text, out currentFrameNo))
            {
                PreviewFrame(currentFrameNo);
            }            
        }
        /// <summary>
        /// フレームプレビュー
        /// </summary>
        private void PreviewFrame(int frameNo, Rect clip = new Rect())
        {
            // Seeks, reads one frame, crops it to clip when clip has size, and stretches it to the
            // picture box. A default Rect is 0×0, so leaving clip out shows the whole frame. A
            // number at or past FrameCount leaves the old image showing.
            lock (vcapLock)
            using (Mat targetMat = new Mat())
            {
                vcap.Set(VideoCaptureProperties.PosFrames, frameNo);
                if (frameNo < vcap.FrameCount)
                {
                    vcap.Set(VideoCaptureProperties.PosFrames, frameNo);
                    vcap.Read(targetMat);
                    Mat previewMat = targetMat;
                    if (clip.Width >= 1 && clip.Height >= 1)
                    {
                        // previewMat becomes a separate cropped copy, and the using below frees it
                        // once the bitmap is made.
                        previewMat = targetMat.CloneEx(clip);
                    }
                    // The old bitmap is disposed before it is replaced, so each preview does not
                    // leak a GDI bitmap.
                    pictureBox1.Image?.Dispose();
                    using (var p = previewMat)
                    {
                        using (var outBmp = BitmapConverter.ToBitmap(p))
                        {
                            // The frame is stretched to the box size without keeping its aspect
                            // ratio.
                            Bitmap videoBitmap = new Bitmap(outBmp, Convert.ToInt16(pictureBox1.Width), Convert.ToInt16(pictureBox1.Height));
                            pictureBox1.Image = videoBitmap;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Runs on a pool thread. From frameNo up to endFramNo, each pass seeks and reads a frame,
        /// crops it to the target area, fits it into 400×300 and hands it to the analyzer. Then it
        /// steps forward by the interval the analyzer's state picks. It returns on cancel, on any
        /// error, on a STOP interval, or once past endFramNo.
        /// </summary>
        private void ExecuteScan(int frameNo, int endFramNo, CancellationToken cancelToken)
        {
            int skippedFrameCount = 0;
            // The preview refreshes after every 300 processed frames, not video frames. At a step
            // of 3, that is every 900 video frames.
            int updateWindowInterval = 300;
            using (var cutMat = new Mat())
            {
                lock (vcapLock)
                {
                    vcap.Set(VideoCaptureProperties.PosFrames, frameNo);
                    // Fps is cut to an int, so 29.97 becomes 29.
                    tickState.videoFps = (int)vcap.Get(VideoCaptureProperties.Fps);
                }
                tickState.interval = TickScanState.Interval.LOW;

                // The step keeps the sampling rate near the same speed. At 30 fps or below, HIGH
                // steps 2 and LOW steps 3, which is 15 or 10 samples a second. At 60 fps the steps
                // are 4 and 6, again 15 and 10.
                var mediumInterval = tickState.videoFps <= 30 ? 2 : 4;
                var lowInterval = tickState.videoFps <= 30 ? 3 : 6;
                int interval = lowInterval;
                while (frameNo <= endFramNo)
                {
                    // Invoke blocks until the label is set, so each pass waits for the UI thread
                    // once.
                    lblStatus.Invoke((MethodInvoker)(() =>
                    {
                        lblStatus.Text = $"Processing Frame {frameNo}/{endFramNo} ({tickState.videoFps}fps)";
                    }));
                    try
                    {
                        // Cancellation is checked once per pass, before the frame is read.
                        cancelToken.ThrowIfCancellationRequested();

                        lock (vcapLock)
                        {
                            // The seek is needed because the step skips frames, so reading on from
                            // the last position would give the wrong frame.
                            vcap.Set(VideoCaptureProperties.PosFrames, frameNo);
                            vcap.Read(cutMat);
                        }

                        skippedFrameCount++;
                        if (skippedFrameCount >= updateWindowInterval) // 更新カウンタ
                        {
                            // Invoke is synchronous, so the scan thread waits while the frame is
                            // cloned. cutMat cannot be overwritten by the next Read during that
                            // time.
                            void UpdateWindow(Mat targetMat)
                            {
                                this.Invoke(new MethodInvoker(() =>
                                {
                                    // 前のPictureBoxのイメージを解放
                                    pictureBox1.Image?.Dispose();
                                    using (var p = targetMat.Clone())
                                    {
                                        // 新しいビットマップを作成
                                        using (var r = BitmapConverter.ToBitmap(p))
                                        {
                                            Bitmap videoBitmap = new Bitmap(r, Convert.ToInt16(pictureBox1.Width), Convert.ToInt16(pictureBox1.Height));
                                            pictureBox1.Image = videoBitmap;
                                            pictureBox1.Update();
                                        }
                                    }
                                }));
                            }
                            UpdateWindow(cutMat);
                            skippedFrameCount = 0;
                        }
                        // scan対象エリアをキャプチャ
                        var rect = new Rect(
                            tickState.TargetArea.Rect.X,
                            tickState.TargetArea.Rect.Y,
                            tickState.TargetArea.Rect.Width,
                            tickState.TargetArea.Rect.Height
                        );
                        using (Mat cloneRectMat = cutMat.CloneEx(rect))
                        {
                            // The channel order is changed from BGR to RGB before the bitmap is
                            // made.
                            using (Mat rgbMat = cloneRectMat.CvtColor(ColorConversionCodes.BGR2RGB))
                            {
                                using (Bitmap imgBmp = BitmapConverter.ToBitmap(rgbMat))
                                {
                                    // The crop is fitted inside 400×300. For example, an 800×300
                                    // crop becomes 400×150.
                                    using (Bitmap resizedBitmap = ResizeBitmapAspectRatio(imgBmp, 400, 300))
                                    {
                                        Console.WriteLine($"{resizedBitmap.Width} x {resizedBitmap.Height}");
                                        // The analyzer updates tickState, and its interval field
                                        // then picks the next step size below.
                                        Scan(tickState, resizedBitmap, frameNo);
                                        switch (tickState.interval)
                                        {
                                            case TickScanState.Interval.HIGH:
                                                interval = mediumInterval;
                                                break;
                                            case TickScanState.Interval.LOW:
                                                interval = lowInterval;
                                                break;
                                            case TickScanState.Interval.STOP:
                                            default:
                                                // STOP or any other value ends the scan. The finally
                                                // still advances frameNo, but the loop is left, and
                                                // the continuation then resets the button.
                                                return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        // A cancel ends the scan without a message.
                        return;
                    }
                    catch (Exception ex)
                    {
                        // The message box is shown on the UI thread while this thread waits. After
                        // it closes, the scan ends.
                        this.Invoke((MethodInvoker)(() => MessageBox.Show("エラーが発生しました。\n" + ex.Message)));
                        return;
                    }
                    finally
                    {
                        // Runs on every exit from the try, including returns. The frame number
                        // moves by the interval chosen in this pass; the first pass uses
                        // lowInterval.
                        frameNo = frameNo + interval;
                    }
                }
            }
        }
        private void Scan(TickScanState tickState, Bitmap bmp, int frameNo)
        {
            // The analyzer is told the video frame number before each tick.
            floorAnalyzer.CurrentStatus.CurrentFrameNo = frameNo;
            floorAnalyzer.TickScan(tickState, bmp);
        }
        /// <summary>
        /// 事前スキャン枠設定
        /// </summary>
        private void initialScan(object sender, EventArgs e)
        {
            using (var r = new RectSelector())
            {
                r.ShowDialog();

                // The device context taken for the previous area is released before the new area
                // replaces it. It is paired with the GetDC below.
                if (tickState.TargetArea != null && tickState.TargetArea.Window != null)
                {
                    TargetWindowManager.WindowHandleUtil.ReleaseDC(tickState.TargetArea.Window.hnd, tickState.TargetArea.Window.dc);
                }

                // Converts from picture-box pixels to video pixels. For a 1920×1080 video in the
                // 547×345 box, widthRatio ≈ 3.51. A selection starting 50 px right of the box's
                // left edge and 100 px wide gives cx = 175 and cw = 351.
                var widthRatio = (double)vcap.FrameWidth / pictureBox1.Width;
                var heightRatio = (double)vcap.FrameHeight / pictureBox1.Height;

                int cx = (int)Math.Floor((r.ResultArea.Rect.X - pictureBox1.Left) * widthRatio);
                int cy = (int)Math.Floor((r.ResultArea.Rect.Y - pictureBox1.Top) * heightRatio);
                int cw = (int)Math.Floor((r.ResultArea.Rect.Width) * widthRatio);
                int ch = (int)Math.Floor((r.ResultArea.Rect.Height) * heightRatio);


                // The area is cut to the frame. One that misses the frame is empty, which reads the
                // whole frame.
                var area = Rectangle.Intersect(new Rectangle(cx, cy, cw, ch), new Rectangle(0, 0, vcap.FrameWidth, vcap.FrameHeight));
                r.ResultArea.Rect = area.Width > 0 && area.Height > 0 ? area : Rectangle.Empty;
                tickState.TargetArea = r.ResultArea;
                // A new device context is taken for the chosen window. It stays held until the
                // next area selection releases it.
                tickState.TargetArea.Window.dc = TargetWindowManager.WindowHandleUtil.GetDC(tickState.TargetArea.Window.hnd);
                // Int32.Parse throws if CurrentFrameNo does not hold a number. The preview is
                // cropped to the new area so the choice can be checked.
                PreviewFrame(Int32.Parse(CurrentFrameNo.Text), new Rect(
                            tickState.TargetArea.Rect.X,
                            tickState.TargetArea.Rect.Y,
                            tickState.TargetArea.Rect.Width,
                            tickState.TargetArea.Rect.Height
                        ));
            }
            // Scanning is enabled even when the area came out empty; the existing comment above
            // explains what an empty area reads.
            btnScanStartStop.Enabled = true;
        }
        /// <summary>
        /// ウィンドウ移動（マウスドラック時）
        /// </summary>
        public void Form_MouseMove(object sender, MouseEventArgs e)
        {
            // Dragging only happens while the cursor is the default one.
            if (e.Button == MouseButtons.Left && Cursor == Cursors.Default)
            {
                // e is relative to the form, so adding the mouse's move since the press to Left
                // and Top drags the form with the pointer.
                int posX = this.Left + (e.X - this.clickPoint.X);
                int posY = this.Top + (e.Y - this.clickPoint.Y);
                this.SetPosition(posX, posY);
            }
        }
        /// <summary>
        /// マウスドラック開始時
        /// </summary>
        public void Form_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The form's bounds at the moment of the press are stored in StartPoint and
                // EndPoint.
                this.clickPoint.X = e.X;
                this.clickPoint.Y = e.Y;
                StartPoint.X = this.Left;
                StartPoint.Y = this.Top;
                EndPoint.X = StartPoint.X + this.Width;
                EndPoint.Y = StartPoint.Y + this.Height;
            }
        }
        public void SetPosition(int targetX, int targetY)
        {
            // Negative coordinates are set to 0, so the form cannot leave the screen past the left
            // or top edge. The right and bottom edges are not limited.
            targetX = targetX < 0 ? 0 : targetX;
            targetY = targetY < 0 ? 0 : targetY;
            this.Left = targetX; this.Top = targetY;
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            // 動画解析 shows this one instance again, so it is hidden, not disposed.
            Hide();
        }
        /// <summary>
        /// 開始時点のフレーム番号を現在の再生位置で設定する
        /// </summary>
        private void SetStartFrameNo_Click(object sender, EventArgs e)
        {
            // The text is copied as-is, so text that is not a number is copied too.
            StartFrameNo.Text = CurrentFrameNo.Text;
        }
        /// <summary>
        /// 終了時点のフレーム番号を現在の再生位置で設定する
        /// </summary>
        private void SetEndFrameNo_Click(object sender, EventArgs e)
        {
            EndFrameNo.Text = CurrentFrameNo.Text;
        }
        private void CutVideo_Click(object sender, EventArgs e)
        {
            try
            {
                // The output keeps the source's size, frame rate and FourCC codec.
                var width = vcap.Get(VideoCaptureProperties.FrameWidth);
                var height = vcap.Get(VideoCaptureProperties.FrameHeight);
                var fps = vcap.Get(VideoCaptureProperties.Fps);
                var fourCC = (int)vcap.Get(VideoCaptureProperties.FourCC);
                // These defaults do not survive: TryParse writes 0 into each value that fails to
                // parse.
                var startFrameNo = vcap.FrameCount;
                var endFrameNo = vcap.FrameCount;

                Int32.TryParse(StartFrameNo.Text, out startFrameNo);
                Int32.TryParse(EndFrameNo.Text, out endFrameNo);

                // The division uses the double fps, so the length is in hours. For example, 216000
                // frames at 30 fps is exactly 2 hours and is rejected.
                if ((endFrameNo - startFrameNo) / fps / 60 / 60 >= 2) // 2時間以上は処理しない
                {
                    throw new Exception("最大制限時間超過");
                }
                using (var outputVideo = new VideoWriter("E:/test.mp4", fourCC, fps, new OpenCvSharp.Size(width, height)))
                {
                    using (var targetMat = new Mat())
                    {
                        // Frames come from the capture's current read position. The loop stops
                        // after end − start + 1 frames or at the first empty read.
                        for (int i = startFrameNo; i <= endFrameNo; i++)
                        {
                            vcap.Read(targetMat);
                            // An empty Mat means the capture had no more frames.
                            if (targetMat.Empty())
                            {
                                break;
                            }
                            // write
                            outputVideo.Write(targetMat);
                        }
                    }
                }
            }
            catch (Exception x)
            {
                Console.WriteLine(x.StackTrace);
                System.Windows.Forms.MessageBox.Show("エラーが発生しました。\n" + x.Message);
            }
        }
        /// <summary>
        /// With newInstance false, the existing object is kept and reset, so anything else holding
        /// it sees the reset. It clears TARecordGridView, so it must run on the UI thread.
        /// </summary>
        void InitTickState(bool newInstance = true)
        {
            this.TARecordGridView.Rows.Clear();
            tickState = newInstance ? new TickScanState() : tickState;
            tickState.CurrentDungeon = ScanStatus.Dungeon.NONE;
            tickState.ClearRows();
            // Reads dataGridView1 directly, then adds to TARecordGridView through Invoke. First
            // and Last throw InvalidOperationException when the grid holds no ScanResultRow.
            tickState.SaveAction = clearTime =>
            {
                var rows = dataGridView1.Rows.OfType<ScanResultRow>().ToList();
                var endRow = rows.Last();
                // The record time is the FrameCount of the last row minus that of the first,
                // turned into time at the video fps.
                var start = rows.First().Src.FrameCount;
                var end = endRow.Src.FrameCount;
                // The file name counts the rows now in the lower grid. For example, it is
                // rec_3.json when two rows exist. The count starts again after InitTickState
                // clears the grid.
                RecordSummaryViewRow newRecord = new RecordSummaryViewRow()
                {
                    src = new RecordListForm.RecordSummary.RecordSummaryData()
                    {
                        progress = endRow.Src.Progress,
                        cleartime = clearTime ?? endRow.Src.Time,
                        date = DateTime.Now,
                        dungeon = endRow.Src.Dungeon.GetName(),
                        filename = $"rec_{TARecordGridView.Rows.Count + 1}.json"
                    }
                };
                // Cells are made from TARecordGridView's columns, so indexes 0–3 match time,
                // dungeon, record and result.
                newRecord.CreateCells(TARecordGridView);
                // Frames are turned into seconds at the video's frame rate. For example, 5400 frames
                // at 30 fps shows 00:03:00.00.
                newRecord.Cells[0].Value =
                    TimeSpan.FromSeconds(endRow.Src.StartVideoFrameNo / (double)tickState.videoFps).ToString(@"hh\:mm\:ss\.ff");
                newRecord.Cells[1].Value = newRecord.src.dungeon;
                newRecord.Cells[2].Value =
                    TimeSpan.FromSeconds((end - start) / (double)tickState.videoFps).ToString(@"hh\:mm\:ss\.ff");

                newRecord.Cells[3].Value =
                    endRow.Src.Progress == ScanStatus.DungeonProgress.COMPLETE ? "クリア" : $"{endRow.Prev?.FloorNumber ?? 0}F";
                this.Invoke(new MethodInvoker(() =>
                {
                    TARecordGridView.Rows.Add(newRecord);
                }));

                // The list is changed on whichever thread runs SaveAction, and the whole file is
                // rewritten on each save.
                recordSummary.records.Add(newRecord.src);
                JsonUtil.SaveJson(VIDEO_RECORD_JSON, recordSummary);
            };
            // These callbacks do nothing on this form.
            tickState.InitAction = () =>
            {
            };
            tickState.ForceResetSwitch = enable =>
            {
            };
            // The analyzer's state writes its rows into the upper grid through these two
            // references.
            tickState.scanResultRowsView = dataGridView1.Rows;
            tickState.DataGridView = dataGridView1;
        }
        private void createFFmpegCommand(string videoPath, long startFrameNo, long endFrameNo, int fps)
        {
            var commandLine = "set SRC_VIDEO=" + videoPath +
                 "set DST_VIDEO=" + videoPath + ".out.mp4" +
                 "ffmpeg -ss ";
        }
        /// <summary>
        /// フレーム/タイム切替
        /// </summary>
        private void BtnSwitchView_Click(object sender, EventArgs e)
        {
            // Starts at 1, so the Floor column always stays. The frame columns start visible and
            // the three time columns start hidden, so each click swaps one set for the other.
            for (int i = 1; i < dataGridView1.Columns.Count; i++)
            {
                dataGridView1.Columns[i].Visible = !dataGridView1.Columns[i].Visible;
            }
        }
        /// <summary>
        /// Scales by the smaller of the two ratios, so the result fits inside maxWidth×maxHeight;
        /// small inputs are enlarged. For example, 1280×720 into 400×300 uses min(0.3125, 0.4167)
        /// and gives 400×225. 200×100 uses 2 and gives 400×200. The caller owns the returned
        /// bitmap.
        /// </summary>
        public Bitmap ResizeBitmapAspectRatio(Bitmap originalBitmap, int maxWidth, int maxHeight)
        {
            // 縦横比を保つために拡大/縮小率を計算
            int originalWidth = originalBitmap.Width;
            int originalHeight = originalBitmap.Height;

            // 横と縦の比率を計算して小さい方に合わせる
            float widthRatio = (float)maxWidth / originalWidth;
            float heightRatio = (float)maxHeight / originalHeight;
            float aspectRatio = Math.Min(widthRatio, heightRatio);

            // 新しいサイズを計算
            int newWidth = (int)(originalWidth * aspectRatio);
            // Sizes are truncated. A very thin input such as 2000×1 gives 400×0, and the Bitmap
            // constructor throws for a zero size.
            int newHeight = (int)(originalHeight * aspectRatio);

            // 新しいBitmapを作成
            Bitmap resizedBitmap = new Bitmap(newWidth, newHeight);
            using (Graphics g = Graphics.FromImage(resizedBitmap))
            {
                // High-quality bicubic sampling and pixel offset are used to smooth the shrunk
                // image.
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                g.DrawImage(
                    originalBitmap,
                    new Rectangle(0, 0, newWidth, newHeight),
                    new Rectangle(0, 0, originalWidth, originalHeight),
                    GraphicsUnit.Pixel);
            }

            return resizedBitmap;
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnLoad = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnArea = new System.Windows.Forms.Button();
            this.btnScanStartStop = new System.Windows.Forms.Button();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.CurrentFrameNo = new System.Windows.Forms.TextBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Floor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SegFrame = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AllFrame = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VideoFrameNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TotalTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Time = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VideoTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StartFrameNo = new System.Windows.Forms.TextBox();
            this.EndFrameNo = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.TARecordGridView = new System.Windows.Forms.DataGridView();
            this.EndTimestamp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RecordTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.result = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.button4 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.BtnSwitchView = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TARecordGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // btnLoad
            // 
            this.btnLoad.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnLoad.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnLoad.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLoad.ForeColor = System.Drawing.Color.White;
            this.btnLoad.Location = new System.Drawing.Point(3, 3);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(117, 94);
            this.btnLoad.TabIndex = 0;
            this.btnLoad.Text = "LOAD";
            this.btnLoad.UseVisualStyleBackColor = false;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.btnLoad);
            this.flowLayoutPanel1.Controls.Add(this.btnArea);
            this.flowLayoutPanel1.Controls.Add(this.btnScanStartStop);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(565, 21);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(120, 378);
            this.flowLayoutPanel1.TabIndex = 2;
            // 
            // btnArea
            // 
            this.btnArea.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnArea.Enabled = false;
            this.btnArea.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnArea.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnArea.ForeColor = System.Drawing.Color.White;
            this.btnArea.Location = new System.Drawing.Point(3, 103);
            this.btnArea.Name = "btnArea";
            this.btnArea.Size = new System.Drawing.Size(117, 119);
            this.btnArea.TabIndex = 2;
            this.btnArea.Text = "AREA";
            this.btnArea.UseVisualStyleBackColor = false;
            this.btnArea.Click += new System.EventHandler(this.initialScan);
            // 
            // btnScanStartStop
            // 
            this.btnScanStartStop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnScanStartStop.Enabled = false;
            this.btnScanStartStop.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnScanStartStop.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnScanStartStop.ForeColor = System.Drawing.Color.White;
            this.btnScanStartStop.Location = new System.Drawing.Point(3, 228);
            this.btnScanStartStop.Name = "btnScanStartStop";
            this.btnScanStartStop.Size = new System.Drawing.Size(117, 147);
            this.btnScanStartStop.TabIndex = 1;
            this.btnScanStartStop.Text = "SCAN\r\nSTART";
            this.btnScanStartStop.UseVisualStyleBackColor = false;
            this.btnScanStartStop.Click += new System.EventHandler(this.btnScanStartStop_Click);
            // 
            // trackBar1
            // 
            this.trackBar1.Location = new System.Drawing.Point(61, 372);
            this.trackBar1.Maximum = 200;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(498, 45);
            this.trackBar1.TabIndex = 3;
            this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
            // 
            // CurrentFrameNo
            // 
            this.CurrentFrameNo.Location = new System.Drawing.Point(12, 377);
            this.CurrentFrameNo.Name = "CurrentFrameNo";
            this.CurrentFrameNo.Size = new System.Drawing.Size(52, 19);
            this.CurrentFrameNo.TabIndex = 4;
            this.CurrentFrameNo.TextChanged += new System.EventHandler(this.FrameNo_TextChanged);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Floor,
            this.SegFrame,
            this.AllFrame,
            this.VideoFrameNo,
            this.TotalTime,
            this.Time,
            this.VideoTime});
            this.dataGridView1.Location = new System.Drawing.Point(691, 24);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 21;
            this.dataGridView1.Size = new System.Drawing.Size(347, 219);
            this.dataGridView1.TabIndex = 15;
            // 
            // Floor
            // 
            this.Floor.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Floor.DefaultCellStyle = dataGridViewCellStyle1;
            this.Floor.FillWeight = 110F;
            this.Floor.Frozen = true;
            this.Floor.HeaderText = "階層";
            this.Floor.Name = "Floor";
            this.Floor.ReadOnly = true;
            this.Floor.Width = 54;
            // 
            // SegFrame
            // 
            this.SegFrame.Frozen = true;
            this.SegFrame.HeaderText = "区間フレーム";
            this.SegFrame.Name = "SegFrame";
            this.SegFrame.ReadOnly = true;
            // 
            // AllFrame
            // 
            this.AllFrame.Frozen = true;
            this.AllFrame.HeaderText = "総フレーム";
            this.AllFrame.Name = "AllFrame";
            this.AllFrame.ReadOnly = true;
            // 
            // VideoFrameNo
            // 
            this.VideoFrameNo.Frozen = true;
            this.VideoFrameNo.HeaderText = "動画位置";
            this.VideoFrameNo.Name = "VideoFrameNo";
            this.VideoFrameNo.ReadOnly = true;
            // 
            // TotalTime
            // 
            this.TotalTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.TotalTime.DefaultCellStyle = dataGridViewCellStyle2;
            this.TotalTime.Frozen = true;
            this.TotalTime.HeaderText = "総タイム";
            this.TotalTime.Name = "TotalTime";
            this.TotalTime.ReadOnly = true;
            this.TotalTime.Visible = false;
            // 
            // Time
            // 
            this.Time.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Time.DefaultCellStyle = dataGridViewCellStyle3;
            this.Time.Frozen = true;
            this.Time.HeaderText = "区間タイム";
            this.Time.Name = "Time";
            this.Time.ReadOnly = true;
            this.Time.Visible = false;
            // 
            // VideoTime
            // 
            this.VideoTime.Frozen = true;
            this.VideoTime.HeaderText = "動画位置";
            this.VideoTime.Name = "VideoTime";
            this.VideoTime.ReadOnly = true;
            this.VideoTime.Visible = false;
            // 
            // StartFrameNo
            // 
            this.StartFrameNo.Location = new System.Drawing.Point(72, 415);
            this.StartFrameNo.Name = "StartFrameNo";
            this.StartFrameNo.Size = new System.Drawing.Size(73, 19);
            this.StartFrameNo.TabIndex = 4;
            this.StartFrameNo.TextChanged += new System.EventHandler(this.FrameNo_TextChanged);
            // 
            // EndFrameNo
            // 
            this.EndFrameNo.Location = new System.Drawing.Point(203, 414);
            this.EndFrameNo.Name = "EndFrameNo";
            this.EndFrameNo.Size = new System.Drawing.Size(73, 19);
            this.EndFrameNo.TabIndex = 4;
            this.EndFrameNo.TextChanged += new System.EventHandler(this.FrameNo_TextChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(12, 21);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(547, 345);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.ForeColor = System.Drawing.Color.White;
            this.btnClose.Location = new System.Drawing.Point(1010, 0);
            this.btnClose.Margin = new System.Windows.Forms.Padding(0);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(40, 21);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "X";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // TARecordGridView
            // 
            this.TARecordGridView.AllowUserToAddRows = false;
            this.TARecordGridView.AllowUserToDeleteRows = false;
            this.TARecordGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.TARecordGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.EndTimestamp,
            this.name,
            this.RecordTime,
            this.result});
            this.TARecordGridView.Location = new System.Drawing.Point(691, 249);
            this.TARecordGridView.Name = "TARecordGridView";
            this.TARecordGridView.ReadOnly = true;
            this.TARecordGridView.RowHeadersVisible = false;
            this.TARecordGridView.RowTemplate.Height = 21;
            this.TARecordGridView.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TARecordGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.TARecordGridView.ShowEditingIcon = false;
            this.TARecordGridView.Size = new System.Drawing.Size(347, 150);
            this.TARecordGridView.TabIndex = 16;
            // 
            // EndTimestamp
            // 
            this.EndTimestamp.HeaderText = "時間";
            this.EndTimestamp.Name = "EndTimestamp";
            this.EndTimestamp.ReadOnly = true;
            // 
            // name
            // 
            this.name.HeaderText = "ダンジョン";
            this.name.Name = "name";
            this.name.ReadOnly = true;
            // 
            // RecordTime
            // 
            this.RecordTime.HeaderText = "記録";
            this.RecordTime.Name = "RecordTime";
            this.RecordTime.ReadOnly = true;
            // 
            // result
            // 
            this.result.HeaderText = "結果";
            this.result.Name = "result";
            this.result.ReadOnly = true;
            // 
            // button4
            // 
            this.button4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.button4.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button4.ForeColor = System.Drawing.Color.White;
            this.button4.Location = new System.Drawing.Point(148, 415);
            this.button4.Margin = new System.Windows.Forms.Padding(0);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(36, 19);
            this.button4.TabIndex = 17;
            this.button4.Text = "SET";
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Click += new System.EventHandler(this.SetStartFrameNo_Click);
            // 
            // button5
            // 
            this.button5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.button5.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button5.ForeColor = System.Drawing.Color.White;
            this.button5.Location = new System.Drawing.Point(279, 414);
            this.button5.Margin = new System.Windows.Forms.Padding(0);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(39, 19);
            this.button5.TabIndex = 18;
            this.button5.Text = "SET";
            this.button5.UseVisualStyleBackColor = false;
            this.button5.Click += new System.EventHandler(this.SetEndFrameNo_Click);
            // 
            // BtnSwitchView
            // 
            this.BtnSwitchView.Location = new System.Drawing.Point(893, 405);
            this.BtnSwitchView.Name = "BtnSwitchView";
            this.BtnSwitchView.Size = new System.Drawing.Size(145, 23);
            this.BtnSwitchView.TabIndex = 19;
            this.BtnSwitchView.Text = "フレーム/タイム切替";
            this.BtnSwitchView.UseVisualStyleBackColor = true;
            this.BtnSwitchView.Click += new System.EventHandler(this.BtnSwitchView_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.lblStatus.Location = new System.Drawing.Point(523, 414);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(35, 12);
            this.lblStatus.TabIndex = 20;
            this.lblStatus.Text = "label1";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // VideoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ClientSize = new System.Drawing.Size(1051, 447);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.BtnSwitchView);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.TARecordGridView);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.EndFrameNo);
            this.Controls.Add(this.StartFrameNo);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.CurrentFrameNo);
            this.Controls.Add(this.trackBar1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.HelpButton = true;
            this.Name = "VideoForm";
            this.ShowIcon = false;
            this.Text = "VideoForm";
            this.Load += new System.EventHandler(this.VideoForm_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Form_MouseMove);
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TARecordGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region "フィールド"

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnLoad;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.TrackBar trackBar1;
        private System.Windows.Forms.Button btnArea;
        private System.Windows.Forms.TextBox CurrentFrameNo;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.TextBox StartFrameNo;
        private System.Windows.Forms.TextBox EndFrameNo;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.DataGridView TARecordGridView;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.DataGridViewTextBoxColumn EndTimestamp;
        private System.Windows.Forms.DataGridViewTextBoxColumn name;
        private System.Windows.Forms.DataGridViewTextBoxColumn RecordTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn result;
        private System.Windows.Forms.Button btnScanStartStop;
        private System.Windows.Forms.Button BtnSwitchView;
        private System.Windows.Forms.DataGridViewTextBoxColumn Floor;
        private System.Windows.Forms.DataGridViewTextBoxColumn SegFrame;
        private System.Windows.Forms.DataGridViewTextBoxColumn AllFrame;
        private System.Windows.Forms.DataGridViewTextBoxColumn VideoFrameNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn TotalTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn Time;
        private System.Windows.Forms.DataGridViewTextBoxColumn VideoTime;
        private System.Windows.Forms.Label lblStatus;
        #endregion
    }
}
