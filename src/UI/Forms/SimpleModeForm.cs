/*
 * Runs the main window of a screen-capture timing tool. The user picks a window region, a menu
 * template match confirms it, and then timers capture that region over and over and pass each
 * frame to FloorAnalyzer.TickScan through the shared TickState. FormStatus changes only through
 * SetFormStatus, and it decides what btnFunction does next and which buttons are enabled.
 * Callbacks wired into TickState bring analyzer results back here as grid rows, sector-bar
 * colours, JSON records under records/ and progress writes to a Firebase Realtime Database node
 * keyed by the signed-in Uid. Window size, splitter position, timer-font mode and profile fields
 * are read from ConfigModel at start and written back on close or on an explicit save.
 */
using MyTestOpenCV3.Analyzer;
using MyTestOpenCV3.DAO;
using MyTestOpenCV3.Dungeons;
using MyTestOpenCV3.Extentions;
using MyTestOpenCV3.Models;
using MyTestOpenCV3.Properties;
using MyTestOpenCV3.Update;
using MyTestOpenCV3.Utils;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MyTestOpenCV3.UI.Forms
{
    public partial class SimpleModeForm : Form
    {
        /// <summary>
        /// SetFormStatus shows these texts on btnFunction: 1 for START, 2 for NOW_SELECTING, 3 for
        /// SELECTED_FAIL, 4 for SELECTED_SUC and 5 for SCAN_STARTED. LOAD sets its own text inline.
        /// </summary>
        private const string FUNCTION_BTN_TEXT_1 = "このボタンを押し\n日記選択画面を\n選択して下さい";
        private const string FUNCTION_BTN_TEXT_2 = "エリア選択中";
        private const string FUNCTION_BTN_TEXT_3 = "メニュー解析失敗\n再度選択してください。";
        private const string FUNCTION_BTN_TEXT_4 = "メニュー解析成功\n自動計測開始する";
        private const string FUNCTION_BTN_TEXT_5 = "領域選択からやり直す";

        /// <summary>
        /// One entry in comboBoxMatchRate. Rate is the threshold that SelectArea passes to
        /// MenuAnalyzer.MatchTemplate, and Deprecated only adds a marker to the displayed text.
        /// </summary>
        private class MatchRateConfig
        {
            public MatchRateConfig(double rate, bool deprecated)
            {
                Rate = rate;
                Deprecated = deprecated;
            }

            public double Rate { get; set; }
            public bool Deprecated { get; set; }

            public override string ToString()
            {
                // The combo box displays this text. Example: Rate 0.4 with Deprecated true gives
                // "40% 以上 (非推奨)", and a non-deprecated 0.6 gives "60% 以上 " with a trailing space.
                return string.Format("{0:F0}% 以上 {1}", Rate * 100.0, Deprecated ? "(非推奨)" : "");
            }
        }

        /// <summary>
        /// Load moves LOAD to START. btnFunction moves START or SELECTED_FAIL to NOW_SELECTING and
        /// then to SELECTED_SUC or SELECTED_FAIL. It moves SELECTED_SUC to SCAN_STARTED and
        /// SCAN_STARTED back to START.
        /// </summary>
        public enum FormState
        {
            LOAD, START, NOW_SELECTING, SELECTED_SUC, SELECTED_FAIL, SCAN_STARTED
        }
        /// <summary>
        /// The region chosen through RectSelector. Only SetTargetArea sets it, and that method also
        /// hands it to TickState and gets a DC for its window, which is released when the next
        /// selection replaces it.
        /// </summary>
        private ScanAreaInfo TargetScanAreaInfo;
        private FormState FormStatus = FormState.START;
        private FloorInfoAnalyzer FloorAnalyzer;
        private MenuAnalyzer MenuAnalyzer;

        /// <summary>
        /// FloorAnalyzer.TickScan reads and updates this state on every capture. Load wires in its
        /// grid and callbacks, so that wiring must be done before any scan timer starts.
        /// </summary>
        private TickScanState TickState = new TickScanState();
        private RecordListForm recordListForm;
        /// <summary>
        /// Index of saved runs. Load fills it from records/summary.json and SaveRecord appends to
        /// it. Its record count also numbers the next rec_N.json file.
        /// </summary>
        private RecordListForm.RecordSummary recordSummary = new RecordListForm.RecordSummary();

        /// <summary>
        /// Column indices in tableLayoutPanelSectors. Separator columns hold black labels and get
        /// no boxes. Sector start columns also carry a box five columns wide in row 1. With 23
        /// columns this leaves four groups of five mini-sector boxes in row 0: columns 0–4, 6–10,
        /// 12–16 and 18–22.
        /// </summary>
        private int[] SectorSeparaters = new[] { 5, 11, 17 };
        private int[] SectorIndexies = new[] { 0, 6, 12, 18 };
        
        /// <summary>
        /// Sent with every runner-info write. It is loaded from config, replaced by
        /// btnShirenRankCombine_Click and persisted only by btnSaveUserInfo_Click.
        /// </summary>
        private string UserHash = "";
        private VideoForm videoForm = new VideoForm();
        /// <summary>
        /// Built during field initialisation from ConfigModel values, so the configuration must be
        /// loadable before the constructor body runs.
        /// </summary>
        private readonly FirebaseRealtimeDbManager firebaseRealtimeDbManager =
            new FirebaseRealtimeDbManager(ConfigModel.Get().FirebaseRTDBUrl, ConfigModel.Get().FirebaseRTDBAPIKey);
        /// <summary>
        /// True while AdjustTimeLabelFont fits the timer label's font to the label's size. Choosing
        /// a fixed font size sets it to false.
        /// </summary>
        private bool TimeLabelResponsive = true;

        public SimpleModeForm()
        {
            // InitializeComponent has to come first because the event wiring and the restore code
            // below use TimeLabel, splitContainer1 and the font menu items it creates.
            InitializeComponent();
            this.DoubleBuffered = true;
            this.Resize += SimpleModeForm_Resize;
            this.Layout += SimpleModeForm_Layout;
            if (TimeLabel != null)
            {
                TimeLabel.Resize += TimeLabel_Resize;
            }

            // 前回ウィンドウサイズを反映
            try
            {
                var cfg = ConfigModel.Get();
                if (cfg != null)
                {
                    // The saved size is applied only when both dimensions are positive. A value of
                    // 0 means nothing has been stored yet.
                    if (cfg.MainWindowWidth > 0 && cfg.MainWindowHeight > 0)
                    {
                        this.StartPosition = FormStartPosition.Manual;
                        this.Size = new Size(cfg.MainWindowWidth, cfg.MainWindowHeight);
                    }
                    // The saved splitter distance is applied only when it is positive. FormClosing
                    // stores it again on every close.
                    if (cfg.SplitterDistance > 0 && splitContainer1 != null)
                    {
                        splitContainer1.SplitterDistance = cfg.SplitterDistance;
                    }
                    // タイムラベルのフォントサイズ/モードを反映
                    try
                    {
                        // The responsive flag takes priority. Otherwise a positive saved size is
                        // applied and its menu item checked. Only 24, 32, 48 and 64 have menu
                        // items, so any other saved size is applied with no item checked. The 0
                        // that toolStripMenuItem7_Click stores falls through to the automatic
                        // branch.
                        if (cfg.TimeLabelResponsive)
                        {
                            // 自動（レスポンシブ）に戻す
                            TimeLabelResponsive = true;
                            if (toolStripMenuItem7 != null) toolStripMenuItem7.Checked = true;
                        }
                        else if (cfg.TimeLabelFontSize > 0)
                        {
                            TimeLabelResponsive = false;
                            TimeLabel.Font = new Font(TimeLabel.Font.FontFamily, cfg.TimeLabelFontSize);
                            toolStripMenuItem7.Checked = false;
                            if (cfg.TimeLabelFontSize == 24f) toolStripMenuItem2.Checked = true;
                            else if (cfg.TimeLabelFontSize == 32f) toolStripMenuItem3.Checked = true;
                            else if (cfg.TimeLabelFontSize == 48f) toolStripMenuItem4.Checked = true;
                            else if (cfg.TimeLabelFontSize == 64f) toolStripMenuItem5.Checked = true;
                        }
                        else
                        {
                            // デフォルトは自動
                            TimeLabelResponsive = true;
                            if (toolStripMenuItem7 != null) toolStripMenuItem7.Checked = true;
                        }
                    }
                    catch { }
                }
            }
            catch { }
        }

        //################################
        //Winformちょっとした制御監視系
        private void SimpleModeForm_Load(object sender, EventArgs e)
        {
            // LOAD keeps btnFunction and both force buttons disabled while the analyzers and
            // records are built.
            SetFormStatus(FormState.LOAD);
            // Both analyzers take the screen DPI from this form's Graphics object, which is
            // disposed right after.
            Graphics graphics = CreateGraphics();
            FloorAnalyzer = new FloorInfoAnalyzer(graphics.DpiX, graphics.DpiY);
            MenuAnalyzer = new MenuAnalyzer(graphics.DpiX, graphics.DpiY);
            graphics.Dispose();

            // The summary must be loaded before RecordListForm is constructed, because that form
            // is given this same instance and SaveRecord keeps appending to it.
            LoadRecordSummary();
            recordListForm = new RecordListForm(FloorAnalyzer, recordSummary);
            recordListForm.LoadBestTime();

            // This is how scan results reach the form. The analyzer adds rows to floorDataGrid,
            // and SaveAction, SendProgresAction and SectorProgressAction call back here.
            // ForceResetSwitch reacts only to false, which clears the sector bar.
            TickState.DataGridView = floorDataGrid;
            TickState.scanResultRowsView = floorDataGrid.Rows;
            TickState.SaveAction = SaveRecord;
            TickState.ForceResetSwitch = (enable) =>
            {
                if (!enable) ResetSectorLabelsColor();
            };
            TickState.SendProgresAction = SendProgresAction;
            TickState.SectorProgressAction = UpdateSectorLabelsColor;

            // The first entry, 0.6, is selected by default, and SelectArea reads it unless the
            // user picks another.
            comboBoxMatchRate.DataSource = new BindingList<MatchRateConfig>()
            {
                new MatchRateConfig(0.6d, false),
                new MatchRateConfig(0.5d, false),
                new MatchRateConfig(0.4d, true),
            };

            // Builds the sector bar. Each non-separator column gets a gray mini-sector box in row
            // 0, and each sector start column also gets a box spanning five columns in row 1. The
            // reset and update methods find these boxes by cell position, so the index arrays must
            // match the designer's 23 columns.
            Enumerable.Range(0, tableLayoutPanelSectors.ColumnCount).ToList().ForEach(i =>
            {
                if (SectorSeparaters.Contains(i)) return;
                Func<Color, PictureBox> pbGen = (color) =>
                {
                    var pb = new PictureBox();
                    pb.AutoSize = false;
                    pb.SizeMode = PictureBoxSizeMode.StretchImage;
                    pb.Dock = DockStyle.Fill;
                    pb.BackColor = color;
                    pb.BorderStyle = BorderStyle.FixedSingle;
                    pb.Padding = new Padding(0);
                    pb.Margin = new Padding(0);
                    return pb;
                };
                tableLayoutPanelSectors.Controls.Add(pbGen(Color.DarkGray), i, 0);
                if (SectorIndexies.Contains(i))
                {
                    var pb = pbGen(Color.DarkGray);
                    tableLayoutPanelSectors.SetColumnSpan(pb, 5);
                    tableLayoutPanelSectors.Controls.Add(pb, i, 1);
                }
            });

            // Restores saved values into the controls. Setting checkBoxSendServer.Checked raises
            // CheckedChanged only when the saved value differs from the designer's default of
            // true. FormStatus is still LOAD at that point, so unchecking here does not delete
            // server data.
            textBoxCombineKey.Text = ConfigModel.Get().CombineKey;
            textBoxName.Text    = ConfigModel.Get().UserName?.Trim();
            textBoxChannnelUrl.Text = ConfigModel.Get().ChannelUrl?.Trim();
            UserHash = ConfigModel.Get().UserHash ?? "";
            tsMenuItemLegacy.Checked = ConfigModel.Get().UseLegacyCapture;
            checkBoxSendServer.Checked = ConfigModel.Get().EnableSendToServer;

            // The update-information dialog opens modally at every start unless the config marks
            // this assembly version as skipped. The online version check then starts and is not
            // awaited.
            if (!isSkipUpdateCheck())
            {
                using (var form = new UpdateInformationForm(false))
                {
                    form.ShowDialog();
                }
            }
            CheckUpdateAsync();

            // START is set only after everything above, so btnFunction cannot be pressed before
            // the analyzers and the summary exist.
            SetFormStatus(FormState.START);

        }

        private void LoadRecordSummary()
        {
            // Paths are relative to the working directory. A missing summary file is created empty
            // so that later saves have a file to update.
            if (File.Exists("records/summary.json"))
            {
                recordSummary = JsonUtil.LoadJson<RecordListForm.RecordSummary>("records/summary.json");
            }
            else
            {
                recordSummary = new RecordListForm.RecordSummary();
                JsonUtil.SaveJson("records/summary.json", recordSummary);
            }
        }

        /// <summary>
        /// Called through TickState.SaveAction. A given clearTime replaces the last row's time as
        /// Cleartime. The method writes rec_N.json, rewrites the summary and then updates the best
        /// records. Any exception ends the save without telling the user.
        /// </summary>
        private void SaveRecord(TimeSpan? clearTime = null)
        {
            try
            {
                // An empty grid means there is no run to save, so nothing is written.
                if (floorDataGrid.Rows.Count > 0)
                {
                    var record = new TARecord();
                    // Every grid row must be a ScanResultRow, because the cast takes its Src scan
                    // for the record.
                    foreach (DataGridViewRow row in floorDataGrid.Rows)
                    {
                        record.ScanList.Add(((ScanResultRow)row).Src);
                    }
                    var lastResult = record.ScanList.Last();
                    record.Dungeon = lastResult.Dungeon;
                    // COMPLETE on the last row is stored as BEST. Any other final progress is
                    // stored as GIVEUP.
                    record.Progress = (lastResult.Progress == ScanStatus.DungeonProgress.COMPLETE) ? ScanStatus.DungeonProgress.BEST : ScanStatus.DungeonProgress.GIVEUP;
                    record.Cleartime = clearTime ?? lastResult.Time;

                    // N is the current record count plus one. Example: with 3 records in the
                    // summary, the new file is rec_4.json.
                    var fileName = string.Format("rec_{0}.json", recordSummary.records.Count + 1);
                    JsonUtil.SaveJson("records/" + fileName, record);

                    var recordSummaryData = new RecordListForm.RecordSummary.RecordSummaryData()
                    {
                        progress = record.Progress, cleartime = record.Cleartime, date = DateTime.Now,
                        dungeon = record.Dungeon.GetName(), filename = fileName
                    };
                    recordSummary.records.Add(recordSummaryData);
                    JsonUtil.SaveJson("records/summary.json", recordSummary);

                    var dungeonBase = FloorAnalyzer.GetDungeonBase(record.Dungeon);
                    bool isBestTimeUpdated = false;
                    // Only BEST runs can become a best. The comparison uses the last scan's Time,
                    // not Cleartime, and a missing best is replaced by any BEST run. The personal
                    // best and the season best are checked separately, so one save can update
                    // both.
                    if (record.Progress == ScanStatus.DungeonProgress.BEST && (dungeonBase.MyBestRecord == null || record.ScanList.Last().Time < dungeonBase.MyBestRecord.ScanList.Last().Time))
                    {
                        dungeonBase.MyBestRecord = record;
                        isBestTimeUpdated = true;
                    }
                    if (record.Progress == ScanStatus.DungeonProgress.BEST && (dungeonBase.SeasonBestRecord == null || record.ScanList.Last().Time < dungeonBase.SeasonBestRecord.ScanList.Last().Time))
                    {
                        dungeonBase.SeasonBestRecord = record;
                        isBestTimeUpdated = true;
                    }
                    if (isBestTimeUpdated)
                    {
                        // The list form reloads best times only when one of them changed.
                        recordListForm.LoadBestTime();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The only place FormStatus changes. The force buttons are enabled only in SCAN_STARTED,
        /// and the match-rate combo only in START and SELECTED_FAIL.
        /// </summary>
        private void SetFormStatus(FormState newStatus)
        {
            FormStatus = newStatus;
            switch (FormStatus)
            {
                case FormState.START:
                    btnForceStart.Enabled = false;
                    btnForceReset.Enabled = false;
                    comboBoxMatchRate.Enabled = true;
                    this.btnFunction.Enabled = true;
                    this.btnFunction.BackColor = Color.Transparent;
                    this.btnFunction.Text = FUNCTION_BTN_TEXT_1;
                    break;
                case FormState.NOW_SELECTING:
                    btnForceStart.Enabled = false;
                    btnForceReset.Enabled = false;
                    comboBoxMatchRate.Enabled = false;
                    this.btnFunction.Enabled = false;
                    this.btnFunction.BackColor = Color.Transparent;
                    this.btnFunction.Text = FUNCTION_BTN_TEXT_2;
                    // The current preview image is disposed before the instruction picture
                    // replaces it, because during a scan previewBox holds cloned captures.
                    previewBox.Image?.Dispose();
                    previewBox.Image = Resources.日記選択;
                    break;
                case FormState.SELECTED_FAIL:
                    btnForceStart.Enabled = false;
                    btnForceReset.Enabled = false;
                    comboBoxMatchRate.Enabled = true;
                    this.btnFunction.Enabled = true;
                    this.btnFunction.BackColor = Color.Coral;
                    this.btnFunction.Text = FUNCTION_BTN_TEXT_3;
                    break;
                case FormState.SELECTED_SUC:
                    btnForceStart.Enabled = false;
                    btnForceReset.Enabled = false;
                    comboBoxMatchRate.Enabled = false;
                    this.btnFunction.Enabled = true;
                    this.btnFunction.BackColor = Color.LightGreen;
                    this.btnFunction.Text = FUNCTION_BTN_TEXT_4;
                    break;
                case FormState.SCAN_STARTED:
                    btnForceStart.Enabled = true;
                    btnForceReset.Enabled = true;
                    comboBoxMatchRate.Enabled = false;
                    this.btnFunction.Enabled = true;
                    this.btnFunction.BackColor = Color.Khaki;
                    this.btnFunction.Text = FUNCTION_BTN_TEXT_5;
                    break;
                case FormState.LOAD:
                    btnForceStart.Enabled = false;
                    btnForceReset.Enabled = false;
                    comboBoxMatchRate.Enabled = false;
                    this.btnFunction.Enabled = false;
                    this.btnFunction.BackColor = Color.Transparent;
                    this.btnFunction.Text = "初期化中...";
                    break;
            }
        }

        /// <summary>
        /// NOW_SELECTING and LOAD have no case here. btnFunction is disabled in both states anyway.
        /// </summary>
        private void btnFunction_Click(object sender, EventArgs e)
        {
            switch (FormStatus)
            {
                case FormState.START:
                case FormState.SELECTED_FAIL:
                    SelectArea();
                    break;
                case FormState.SELECTED_SUC:
                    StartScan();
                    break;
                case FormState.SCAN_STARTED:
                    ReStart();
                    break;
            }
        }

        /// <summary>
        /// Runs the whole selection synchronously: the RectSelector dialog, then the template
        /// match, then a fresh capture of the chosen region for the preview.
        /// </summary>
        private void SelectArea()
        {
            SetFormStatus(FormState.NOW_SELECTING);
            var result = InitializeTargetAreaInfo(((MatchRateConfig)comboBoxMatchRate.SelectedItem).Rate);
            // The preview is forced on and locked first. On success it is unlocked and unchecked,
            // so scan ticks do not copy every frame unless the user turns it back on.
            checkBoxPreview.Enabled = false;
            checkBoxPreview.Checked = true;
            previewBox.Image?.Dispose();
            previewBox.Image = ScreenManager.PrintScreen(TargetScanAreaInfo);
            // Example: a MatchRate of 0.5234 shows "現在 52.34%".
            lbInitialMatchRate.Text = string.Format("現在 {0:F2}%", result.MatchRate * 100.0);
            if (result.Result)
            {
                // The size warnings run on both success and failure.
                checkWarningSize();
                checkBoxPreview.Enabled = true;
                checkBoxPreview.Checked = false;
                SetFormStatus(FormState.SELECTED_SUC);
            }
            else
            {
                checkWarningSize();
                SetFormStatus(FormState.SELECTED_FAIL);
            }
        }

        /// <summary>
        /// Warns when the target's client area looks too small or too large. Width and height come
        /// from rcClient, and each falls back to 1000 when the window data is missing.
        /// </summary>
        private void checkWarningSize()
        {
            // その時のウィンドウサイズ
            var setSize = new
            {
                width = TargetScanAreaInfo?.Window?.wi.rcClient.right - TargetScanAreaInfo?.Window?.wi.rcClient.left ?? 1000,
                height = TargetScanAreaInfo?.Window?.wi.rcClient.bottom - TargetScanAreaInfo?.Window?.wi.rcClient.top ?? 1000,
            };
            
            var recommendedSize = new
            {
                width = 400,
                height = 300,
            };

            // Too small when the width is at most 400 or the height is at most 300.
            if (setSize.width <= recommendedSize.width || setSize.height <= recommendedSize.height)
            {
                MessageBox.Show(
                    $"スキャン対象のウィンドウが小さい可能性があります。\nもうウィンドウを少し大きくしてみてください。\n検出: {setSize.width} x {setSize.height}\n推奨: {recommendedSize.width} x {recommendedSize.height}",
                    "警告",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning
                );
            }

            // Too large when the width is at least 600 or the height is at least 450. The two
            // checks are independent: 300×500 shows both warnings, 640×480 shows only the large
            // one and 500×350 shows neither.
            if (setSize.width >= recommendedSize.width * 1.5 || setSize.height >= recommendedSize.height * 1.5)
            {
                MessageBox.Show(
                    $"スキャン対象のウィンドウが大きすぎる可能性があります。\n負荷を下げる為、ウィンドウを少し小さくしてみてください。\n検出: {setSize.width} x {setSize.height}\n推奨: {recommendedSize.width} x {recommendedSize.height}",
                    "警告",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning
                );
            }
        }

        /// <summary>
        /// Switches to the scan tab, clears the grid and starts all three timers. The first status
        /// text depends on whether area selection set AUTO_SET.
        /// </summary>
        private void StartScan()
        {
            tabControl1.SelectedTab = tabPage2;
            SetFormStatus(FormState.SCAN_STARTED);
            floorDataGrid.Rows.Clear();
            scanTimer.Start();
            rateTimer.Start();
            stopWatchTimer.Start();
            var initText = FloorAnalyzer.AreaSetting.CurrentStatus == ScanAreaSetting.Status.AUTO_SET ? "渓谷の宿場待ち" : "開始";
            FloorAnalyzer.SetText(initText);
            // LOW makes scanTimer_Tick keep the 100 ms interval until the analyzer asks for HIGH.
            TickState.interval = TickScanState.Interval.LOW;
        }

        /// <summary>
        /// Stopping the timers returns the form to START. The grid, the target area and its DC stay
        /// as they are until the next selection.
        /// </summary>
        private void ReStart()
        {
            SetFormStatus(FormState.START);
            stopWatchTimer.Stop();
            scanTimer.Stop();
            rateTimer.Stop();
        }

        /// <summary>
        /// On a match, FloorAnalyzer.LoadScanSetting replaces the scan rectangle using the template
        /// name and the matched rect, and the area is marked AUTO_SET. Any exception, whether from
        /// the dialog, the capture or the match, becomes a failed result.
        /// </summary>
        private MenuAnalyzer.MenuAnalyzerResult InitializeTargetAreaInfo(double rate)
        {
            try
            {
                using (var selector = new RectSelector())
                {
                    selector.ShowDialog();
                    SetTargetArea(selector.ResultArea);

                    // This capture is disposed when the block ends. SelectArea takes its own
                    // capture for the preview.
                    using (Bitmap bmpScreenCapture = ScreenManager.PrintScreen(TargetScanAreaInfo))
                    {
                        var result = MenuAnalyzer.MatchTemplate(bmpScreenCapture, rate);
                        if (result.Result)
                        {
                            TargetScanAreaInfo.Rect = FloorAnalyzer.LoadScanSetting(result.Template.Name, result.Rect, TargetScanAreaInfo.Rect);
                            FloorAnalyzer.AreaSetting.CurrentStatus = ScanAreaSetting.Status.AUTO_SET;
                        }
                        return result;
                    }
                }
            }
            catch (Exception)
            {
                return new MenuAnalyzer.MenuAnalyzerResult() { Result = false };
            }
        }

        /// <summary>
        /// The previous target's DC is released before the area is replaced, so only one DC is held
        /// at a time. A new DC is then taken for the new window handle.
        /// </summary>
        private void SetTargetArea(ScanAreaInfo scanArea)
        {
            if (TargetScanAreaInfo != null)
            {
                TargetWindowManager.WindowHandleUtil.ReleaseDC(TargetScanAreaInfo.Window.hnd, TargetScanAreaInfo.Window.dc);
            }
            TargetScanAreaInfo = scanArea;
            TickState.TargetArea = scanArea;
            TargetScanAreaInfo.Window.dc = TargetWindowManager.WindowHandleUtil.GetDC(TargetScanAreaInfo.Window.hnd);
        }

        /// <summary>
        /// Clears the image on every box that Load built, which leaves their gray background
        /// showing.
        /// </summary>
        private void ResetSectorLabelsColor()
        {
            for (int i = 0; i < tableLayoutPanelSectors.ColumnCount; i++)
            {
                if (SectorSeparaters.Contains(i)) continue;
                var miniSectorBox = tableLayoutPanelSectors.GetControlFromPosition(i, 0) as PictureBox;
                if (miniSectorBox != null) miniSectorBox.Image = null;
                if (SectorIndexies.Contains(i))
                {
                    var sectorBox = tableLayoutPanelSectors.GetControlFromPosition(i, 1) as PictureBox;
                    if (sectorBox != null) sectorBox.Image = null;
                }
            }
        }

        /// <summary>
        /// Called through TickState.SectorProgressAction. It colours the finished mini-sector, and
        /// colours its sector only when the run leaves that sector, meaning next is null or has a
        /// higher sector number. It then marks the next mini-sector and its sector as active and
        /// shows the next name. When next is null, nothing is marked active and the label shows
        /// "--".
        /// </summary>
        private void UpdateSectorLabelsColor(DungeonSectorBase.MiniSector miniSector, DungeonSectorBase.SectorColor miniSectorColor, DungeonSectorBase.SectorColor sectorColor, DungeonSectorBase.MiniSector nextMiniSector)
        {
            if (miniSector != null)
            {
                // Maps each of the four colours to its image. NONE maps to null, which clears the
                // box.
                var sectorImages = new Dictionary<DungeonSectorBase.SectorColor, Bitmap>()
                {
                    { DungeonSectorBase.SectorColor.NONE, null },
                    { DungeonSectorBase.SectorColor.OVER, Resources.MiniSector1_00000 },
                    { DungeonSectorBase.SectorColor.UNDER_SEASON, Resources.MiniSector2_00000 },
                    { DungeonSectorBase.SectorColor.UNDER_MY_BEST, Resources.MiniSector3_00000 },
                };

                UpdateMiniSectorLabelsColor(miniSector, sectorImages[miniSectorColor]);
                if (nextMiniSector == null || miniSector.Sector.No < nextMiniSector.Sector.No)
                    UpdateSectorLabelsColor(miniSector.Sector, sectorImages[sectorColor]);
            }

            UpdateMiniSectorLabelsColor(nextMiniSector, Resources.ActiveSector);
            UpdateSectorLabelsColor(nextMiniSector?.Sector, Resources.ActiveSector);
            labelSector.Text = nextMiniSector?.Name ?? "--";
        }

        private void UpdateMiniSectorLabelsColor(DungeonSectorBase.MiniSector miniSector, Image miniSectorImage)
        {
            if (miniSector == null) return;
            // Turns the 1-based AllNo into a column by skipping one separator for every five
            // mini-sectors: 1–5 map to 0–4, 6–10 to 6–10, 11–15 to 12–16 and 16–20 to 18–22.
            var prev = (miniSector.AllNo > 15 ? miniSector.AllNo + 3 :
                        (miniSector.AllNo > 10 ? miniSector.AllNo + 2 :
                         (miniSector.AllNo > 5 ? miniSector.AllNo + 1 : miniSector.AllNo))) - 1;
            // Paints Size consecutive boxes, steps over any separator column it lands on and stops
            // at column 23. Example: AllNo 10 with Size 2 paints column 10, then column 12,
            // because 11 is a separator.
            for (var i = 0; i < miniSector.Size && prev < tableLayoutPanelSectors.ColumnCount; i++)
            {
                if (SectorSeparaters.Contains(prev)) prev++;
                var pb = tableLayoutPanelSectors.GetControlFromPosition(prev, 0) as PictureBox;
                if (pb != null) pb.Image = miniSectorImage;
                prev++;
            }
        }

        private void UpdateSectorLabelsColor(DungeonSectorBase.Sector sector, Image sectorImage)
        {
            if (sector == null) return;
            var idx = 0;
            // Sector numbers 1–4 map to the start columns in SectorIndexies. Any other number
            // falls back to column 0.
            switch (sector.No)
            {
                case 1:
                    idx = 0;
                    break;
                case 2:
                    idx = 6;
                    break;
                case 3:
                    idx = 12;
                    break;
                case 4:
                    idx = 18;
                    break;
            }
            var pb = tableLayoutPanelSectors.GetControlFromPosition(idx, 1) as PictureBox;
            if (pb != null) pb.Image = sectorImage;
        }

        /// <summary>
        /// After a successful ValidAndReAuth, deletes this user's Uid node under FirebaseRTDBPath.
        /// Errors are ignored. It runs when sending is switched off and when the form closes.
        /// </summary>
        private async Task StopSendProgress()
        {
            try
            {
                if (await firebaseRealtimeDbManager.ValidAndReAuth())
                {
                    await firebaseRealtimeDbManager.DeleteDataAsync(ConfigModel.Get().FirebaseRTDBPath ?? "", firebaseRealtimeDbManager.Uid);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Being async void, it is not awaited by its callers, so several calls can be in progress
        /// at once. Nothing is sent when the checkbox is off or re-authentication fails, and
        /// exceptions are ignored.
        /// </summary>
        private async void SendProgresAction(ScanResultRow row, DungeonSectorBase currentDungeonSector)
        {
            if (!checkBoxSendServer.Checked) return;
            try
            {
                if (!await firebaseRealtimeDbManager.ValidAndReAuth()) return;
                // Every write below goes under FirebaseRTDBPath/Uid.
                var parent = $"{ConfigModel.Get().FirebaseRTDBPath}/{firebaseRealtimeDbManager.Uid}";
                // Null arguments come from checkBoxSendServer_CheckedChanged. They reset the
                // entry: the sector and mini-sector nodes are removed, and the runner info is
                // rewritten as READY with no dungeon and index -1.
                if (row == null || currentDungeonSector == null)
                {
                    await firebaseRealtimeDbManager.DeleteDataAsync(parent ?? "", ConfigModel.Get().FirebaseRTDBSector);
                    await firebaseRealtimeDbManager.DeleteDataAsync(parent ?? "", ConfigModel.Get().FirebaseRTDBMiniSector);
                    await firebaseRealtimeDbManager.SetDataAsync(parent ?? "", ConfigModel.Get().FirebaseRTDBRunnerInfo,
                        new
                        {
                            Date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                            UserHash,
                            UserName = textBoxName.Text.Trim() ?? "",
                            ChannelUrl = textBoxChannnelUrl.Text.Trim() ?? "",
                            Dungeon = DungeonUtil.Get(ScanStatus.Dungeon.NONE).GetName(),
                            StatusIndex = -1,
                            StatusText = "",
                            StatusUrl = "",
                            GameProgress = ScanStatus.DungeonProgress.READY,
                            PrevSectorNo = 0,
                            prevMiniSectorSize = 0,
                            prevSectorTime = 0,
                            prevAllSectorNo = 0,
                            Sectors = new string[] { },
                        }
                    );
                    return;
                }

                // No previous row means a run has just started, so old sector results are removed
                // instead of written.
                if (row.Prev == null)
                {
                    await firebaseRealtimeDbManager.DeleteDataAsync(parent ?? "", ConfigModel.Get().FirebaseRTDBSector);
                }
                else
                {
                    // Uses the current scan once the dungeon is COMPLETE, otherwise the previous
                    // row's scan, which is the floor just finished. The entry is keyed by that
                    // scan's sector number.
                    var resultScan = row.Src.Progress == ScanStatus.DungeonProgress.COMPLETE ? row.Src : row.Prev;
                    await firebaseRealtimeDbManager.SetDataAsync($"{parent}/{ConfigModel.Get().FirebaseRTDBSector}", $"{resultScan.SectorNo}", new
                    {
                        SectorColor = resultScan.SectorColor,
                        SectorName = resultScan.SectorName,
                        SectorTime = resultScan.SectorTime?.ToString("h\\:mm\\:ss\\.ff")
                    });
                }

                if (row.Prev == null)
                {
                    await firebaseRealtimeDbManager.DeleteDataAsync(parent, ConfigModel.Get().FirebaseRTDBMiniSector);
                }
                else
                {
                    var resultScan = row.Src.Progress == ScanStatus.DungeonProgress.COMPLETE ? row.Src : row.Prev;
                    // Mini-sector results are keyed by AllSectorNo, so each of the run's
                    // mini-sectors gets its own child node.
                    await firebaseRealtimeDbManager.SetDataAsync($"{parent}/{ConfigModel.Get().FirebaseRTDBMiniSector}", $"{resultScan.AllSectorNo}", new
                    {
                        SectorColor = resultScan.MiniSectorColor,
                        Size = resultScan.MiniSectorSize,
                        SectorTime = resultScan.MiniSectorTime?.ToString("h\\:mm\\:ss\\.ff")
                    });
                }

                // Rewritten on every call. The rates and averages come from TickState, taken at
                // this row's time, and all times use the h:mm:ss.ff format.
                await firebaseRealtimeDbManager.SetDataAsync(parent ?? "", ConfigModel.Get().FirebaseRTDBRunnerInfo,
                    new
                    {
                        Date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                        UserHash,
                        UserName = textBoxName.Text.Trim() ?? "",
                        ChannelUrl = textBoxChannnelUrl.Text.Trim() ?? "",
                        Dungeon = row.Src.Dungeon.GetName(),
                        FloorNumber = row.Src.FloorNumber,
                        FloorName = row.Src.FloorName,
                        Time = row.Src.Time.ToString("h\\:mm\\:ss\\.ff"),
                        Progress = row.Src.Progress.ToString(),
                        FloorRate = TickState.FloorRate(row.Src.Time).ToString("F2"),
                        FloorRateLast5 = TickState.FloorRateLast5(row.Src.Time).ToString("F2"),
                        AverageTime = TickState.AverageTime(row.Src.Time).ToString("F1"),
                        AverageTimeLast5 = TickState.AverageTimeLast5(row.Src.Time).ToString("F1"),
                        prevSectorNo = row.Src.SectorNo,
                        prevSectorName = row.Src.SectorName,
                        prevMiniSectorSize = row.Src.MiniSectorSize,
                        prevAllSectorNo = row.Src.AllSectorNo,
                        Sectors = currentDungeonSector?.Sectors.Select(s => s.SectorName).ToArray() ?? new string[] { },
                    }
                );
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs every 50 ms, separately from scanTimer, and keeps running after scanTimer stops
        /// itself. Example: 1 h 2 min 3.456 s shows as "1:02:03.45".
        /// </summary>
        private void stopWatchTimer_Tick(object sender, EventArgs e)
        {
            var span = FloorAnalyzer.GetTime();
            TimeLabel.Text = span.ToString("h\\:mm\\:ss\\.ff") ?? "";
        }

        /// <summary>
        /// Each tick captures the target rect with the legacy or modern method, according to the
        /// menu check, which is read every tick. It then passes the frame to TickScan, refreshes
        /// the labels, scrolls the grid and sets the next interval.
        /// </summary>
        private void scanTimer_Tick(object sender, EventArgs e)
        {
            using (var bmpScreenCapture =
                tsMenuItemLegacy.Checked
                ? WindowCapture.CaptureWindowLegacy(
                TargetScanAreaInfo.Window.hnd,
                TargetScanAreaInfo.Rect.Left,
                TargetScanAreaInfo.Rect.Top,
                TargetScanAreaInfo.Rect.Width,
                TargetScanAreaInfo.Rect.Height)
                : WindowCapture.CaptureWindowModern(
                TargetScanAreaInfo.Window.hnd,
                TargetScanAreaInfo.Rect.Left,
                TargetScanAreaInfo.Rect.Top,
                TargetScanAreaInfo.Rect.Width,
                TargetScanAreaInfo.Rect.Height,
                true))
            {
                // A failed capture skips the rest of this tick, and the timer keeps its current
                // interval.
                if (bmpScreenCapture == null) return;
                FloorAnalyzer.TickScan(TickState, bmpScreenCapture);
                if (checkBoxPreview.Checked)
                {
                    previewBox.Image?.Dispose();
                    // The frame is cloned because the captured bitmap is disposed at the end of
                    // the using block. The previous preview is disposed first.
                    previewBox.Image = (Bitmap)bmpScreenCapture.Clone();
                }
            }
            // An empty status text leaves the previous message on screen.
            if(TickState.ScanStatusText!="")
                scanStatusText.Text = TickState.ScanStatusText;
            currentDungeonText.Text = string.Format("{0} {1}F", TickState.CurrentDungeon.GetName(), TickState.CurrentFloorNumber);

            if (floorDataGrid.Rows.Count > 0)
            {
                // Keeps the newest row in view.
                floorDataGrid.FirstDisplayedScrollingRowIndex = floorDataGrid.Rows.Count - 1;
            }

            // The analyzer picks the speed through TickState.interval: HIGH gives 50 ms and LOW
            // gives 100 ms. Any other value stops scanTimer and rateTimer, but stopWatchTimer and
            // FormStatus stay unchanged, so btnFunction still offers the restart.
            switch (TickState.interval)
            {
                case TickScanState.Interval.HIGH:
                    scanTimer.Interval = 50;
                    break;
                case TickScanState.Interval.LOW:
                    scanTimer.Interval = 100;
                    break;
                default:
                    scanTimer.Interval = 100;
                    scanTimer.Stop();
                    rateTimer.Stop();
                    break;
            }
        }

        /// <summary>
        /// True when the current client size taken from rcClient differs from ExpectWindowSize.
        /// False when there is no target window.
        /// </summary>
        private bool isChangeTargetWindowSize()
        {
            if (TargetScanAreaInfo?.Window == null) return false;
            return new Size(
                TargetScanAreaInfo.Window.wi.rcClient.right - TargetScanAreaInfo.Window.wi.rcClient.left,
                TargetScanAreaInfo.Window.wi.rcClient.bottom - TargetScanAreaInfo.Window.wi.rcClient.top
            ) != TargetScanAreaInfo.ExpectWindowSize;
        }

        private void btnForceStart_Click(object sender, EventArgs e)
        {
            // Opens the dungeon menu just below the button. Each menu item calls
            // ForceStartDungeon.
            contextMenuDungeons.Show(btnForceStart, new Point(0, btnForceStart.Height));
        }

        private void tsItemTM_Click(object sender, EventArgs e)
        {
            ForceStartDungeon(ScanStatus.Dungeon.TM);
        }

        private void tsItemSH_Click(object sender, EventArgs e)
        {
            ForceStartDungeon(ScanStatus.Dungeon.SYOKU);
        }

        private void tsItemKK_Click(object sender, EventArgs e)
        {
            ForceStartDungeon(ScanStatus.Dungeon.KAKEJIKU);
        }

        private void tsItemFE_Click(object sender, EventArgs e)
        {
            ForceStartDungeon(ScanStatus.Dungeon.FEI);
        }

        /// <summary>
        /// The order matters. First the analyzer state is reset, then StartScan clears the grid,
        /// starts the timers and sets LOW, then the dungeon is set. Finally a synthetic floor-1
        /// STARTED result with zero time is evaluated so the run counts as begun. The labels are
        /// updated here instead of waiting for the next tick.
        /// </summary>
        private void ForceStartDungeon(ScanStatus.Dungeon dungeon)
        {
            FloorAnalyzer.ResetKeikoku(TickState, new ScanResult());
            StartScan();
            FloorAnalyzer.CurrentStatus.CurrentDungeon = dungeon;
            FloorAnalyzer.EvalResult(TickState, new ScanResult(
                dungeon, 1, "", new TimeSpan(), 0, 0, 0, ScanStatus.DungeonProgress.STARTED));
            scanStatusText.Text = TickState.ScanStatusText;
            currentDungeonText.Text = string.Format("{0} {1}F", TickState.CurrentDungeon.GetName(), TickState.CurrentFloorNumber);
        }

        private void btnForceReset_Click(object sender, EventArgs e)
        {
            // Resets the analyzer's run state and clears the sector bar. The timers keep running,
            // so scanning carries on.
            FloorAnalyzer.ResetKeikoku(TickState, new ScanResult());
            ResetSectorLabelsColor();
        }

        /// <summary>
        /// Started from Load without being awaited. Any version string that differs from
        /// ProductVersion triggers the prompt, whether it is older or newer. Answering No, or any
        /// error, ends the check silently.
        /// </summary>
        private async void CheckUpdateAsync()
        {
            try
            {
                UpdateInfo updateInfo = await UpdateChecker.CheckForUpdateAsync();
                var version = Application.ProductVersion;

                if (!string.IsNullOrEmpty(updateInfo?.Version) && updateInfo.Version != version)
                {
                    DialogResult result = MessageBox.Show(
                        "新しいバージョンが利用可能です。\n\n" +
                        $"最新バージョン: {updateInfo.Version}\n" +
                        $"現在のバージョン: {version}\n\n" +
                        updateInfo.Message + "\n\n" +
                        "今すぐ自動アップデートを実行しますか？",
                        "アップデートのお知らせ",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Information
                    );

                    // ユーザーがYesを選択した場合
                    if (result == DialogResult.Yes)
                    {
                        await DownloadAndUpdateAsync(updateInfo.Url);
                    }
                    
                }
            }
            catch (Exception)
            {
                // ネットワークエラーなど
            }
        }

        /// <summary>
        /// Downloads to sas_update.exe in the executable's directory, replacing any existing file,
        /// starts it and exits the application. Any failure is shown in a message box and the
        /// application keeps running.
        /// </summary>
        private async Task DownloadAndUpdateAsync(string downloadUrl)
        {
            try
            {
                string exeDirectory = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\');
                // ダウンロード先 (ここでは同じディレクトリの sas_update.exe とする)
                string tempPath = Path.Combine(exeDirectory, "sas_update.exe");

                using (WebClient client = new WebClient())
                {
                    await client.DownloadFileTaskAsync(downloadUrl, tempPath);
                }

                System.Diagnostics.Process.Start(tempPath);
                // アプリケーションを終了（新しいexeを実行するため）
                Application.Exit();
            }
            catch (Exception ex)
            {
                MessageBox.Show($"アップデートに失敗しました: {ex.Message}", "アップデートエラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnRecordsForm_Click(object sender, EventArgs e)
        {
            recordListForm.ShowDialog();
        }

        /// <summary>
        /// Runs every 500 ms and shows the last-five-floor average at the current time with one
        /// decimal. The label is written only when its current text has at least two characters,
        /// and the designer's "00.0" meets that.
        /// </summary>
        private void rateTimer_Tick(object sender, EventArgs e)
        {
            var span = FloorAnalyzer.GetTime();
            var rate = TickState.AverageTimeLast5(span).ToString("F1");
            if(FloorRateLabel.Text.Length >= 2)
            {
                FloorRateLabel.Text = rate;
            }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Opens the configured URL through the shell. A failure is reported in a message
                // box.
                System.Diagnostics.Process.Start(ConfigModel.Get().ShirenrankUrl);
            }
            catch (Exception ex)
            {
                MessageBox.Show("番付ページを開くことができませんでした。\n" + ex.Message,"エラー",MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Same base URL as linkLabel1 with a fixed path appended.
                System.Diagnostics.Process.Start(ConfigModel.Get().ShirenrankUrl + "/livetiming/sfcshiren");
            }
            catch (Exception ex)
            {
                MessageBox.Show("ライブタイミングページを開くことができませんでした。\n" + ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void textBoxCombineKey_TextChanged(object sender, EventArgs e)
        {
            // The combine button is enabled only when the key is not blank.
            btnShirenRankCombine.Enabled = !string.IsNullOrEmpty(textBoxCombineKey.Text.Trim());
        }

        /// <summary>
        /// Fetches the profile for the entered key. The server group box is disabled during the
        /// request and re-enabled in finally on every path. On success it fills in the name, URL
        /// and hash, which are saved only by btnSaveUserInfo_Click. An empty name shows "データ取得失敗"
        /// and an exception shows "通信エラー".
        /// </summary>
        private async void btnShirenRankCombine_Click(object sender, EventArgs e)
        {
            groupBoxServerProfile.Enabled = false;
            errorLabel.Visible = false;
            var url =  ConfigModel.Get().ShirenrankUrl + "/api/v1/user/scanUserInfo?key=" + textBoxCombineKey.Text.Trim();
            try
            {
                using (var httpClient = new HttpClient())
                {
                    var response = await httpClient.GetStringAsync(url);
                    var json = Newtonsoft.Json.JsonConvert.DeserializeObject<JObject>(response);
                    if (json != null && !string.IsNullOrEmpty($"{json["data"]["name"] ?? ""}"))
                    {
                        textBoxName.Text = $"{json["data"]["name"]}";
                        // Setting this text runs textBoxChannnelUrl_TextChanged, which clears it
                        // unless the URL has an accepted prefix, because the box is not focused.
                        textBoxChannnelUrl.Text = $"{json["data"]["channelurl"]}";
                        UserHash = $"{json["data"]["userhash"]}";
                        return;
                    }

                    errorLabel.Text = "データ取得失敗";
                    errorLabel.Visible = true;
                }
            }
            catch (Exception)
            {
                errorLabel.Text = "通信エラー";
                errorLabel.Visible = true;
            }
            finally
            {
                groupBoxServerProfile.Enabled = true;
            }
        }

        /// <summary>
        /// Copies the checkbox state to the monitor label and to the name and URL inputs. Checking
        /// it resets the server entry through SendProgresAction(null, null). Unchecking it deletes
        /// the entry, except during LOAD when Load is only restoring the setting. Neither call is
        /// awaited.
        /// </summary>
        private void checkBoxSendServer_CheckedChanged(object sender, EventArgs e)
        {
            labelSendServer.Text = checkBoxSendServer.Checked ? "送信:ON" : "送信:OFF";
            labelSendServer.ForeColor = checkBoxSendServer.Checked ? Color.LightGreen : Color.Crimson;
            textBoxChannnelUrl.Enabled = checkBoxSendServer.Checked;
            textBoxName.Enabled = checkBoxSendServer.Checked;
            if (checkBoxSendServer.Checked) SendProgresAction(null, null);
            else
            {
                if (FormStatus != FormState.LOAD) StopSendProgress();
            }
        }

        private void textBoxChannnelUrl_TextChanged(object sender, EventArgs e)
        {
            // While the user types, the URL is checked when the box loses focus.
            if (textBoxChannnelUrl.Focused) return;
            var url = textBoxChannnelUrl.Text.Trim();
            if (!Uri.IsWellFormedUriString(url, UriKind.Absolute)
                || (!url.StartsWith("https://www.youtube.com")
                    && !url.StartsWith("https://www.nicovideo.jp")
                    && !url.StartsWith("https://www.twitch.tv")))
            {
                textBoxChannnelUrl.Text = "";
            }
        }

        private void btnSaveUserInfo_Click(object sender, EventArgs e)
        {
            // Only this button saves these five values. A hash fetched by the combine button stays
            // in memory until then.
            ConfigModel.Get().UserName = textBoxName.Text.Trim();
            ConfigModel.Get().ChannelUrl = textBoxChannnelUrl.Text.Trim();
            ConfigModel.Get().UserHash = UserHash;
            ConfigModel.Get().CombineKey = textBoxCombineKey.Text.Trim();
            ConfigModel.Get().EnableSendToServer = checkBoxSendServer.Checked;
            ConfigModel.SaveInstance();
            MessageBox.Show("ユーザー情報を保存しました。", "保存完了", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void tsMenuItemLegacy_Click(object sender, EventArgs e)
        {
            // The toggle is saved at once. scanTimer_Tick reads the check on every tick, so the
            // change applies to the next capture.
            tsMenuItemLegacy.Checked = !tsMenuItemLegacy.Checked;
            ConfigModel.Get().UseLegacyCapture = tsMenuItemLegacy.Checked;
            ConfigModel.SaveInstance();
        }

        private void tsMenuItemDebugForm_Click(object sender, EventArgs e)
        {
            // isDebug is true only while the modal debug form is open. The designer hides this
            // menu item.
            FloorAnalyzer.isDebug = true;
            using (var form = new DebugForm(FloorAnalyzer, TargetScanAreaInfo))
            {
                form.ShowDialog();
            }
            FloorAnalyzer.isDebug = false;
        }

        /// <summary>
        /// Deletes the server entry first. Then the window size is saved only in the Normal state,
        /// so maximised or minimised bounds are never stored, and the splitter distance is saved
        /// before the form disposes itself. Config-save errors are ignored.
        /// </summary>
        private async void SimpleModeForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // フォーム閉鎖前に配信停止を行う
            try
            {
                e.Cancel = true;
                await StopSendProgress();
            }
            finally
            {
                e.Cancel = false;
                try
                {
                    var cfg = ConfigModel.Get();
                    if (cfg != null)
                    {
                        if (WindowState == FormWindowState.Normal)
                        {
                            cfg.MainWindowWidth = this.Width;
                            cfg.MainWindowHeight = this.Height;
                        }
                        if (splitContainer1 != null)
                        {
                            cfg.SplitterDistance = splitContainer1.SplitterDistance;
                        }
                        ConfigModel.SaveInstance();
                    }
                }
                catch { }
                this.Dispose();
            }
        }

        private bool isSkipUpdateCheck()
        {
            // True when the saved SkipVersion equals the assembly version string. CheckUpdateAsync
            // compares against ProductVersion instead.
            return ConfigModel.Get().SkipVersion == Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        private void linkLabelUpdateInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (var form = new UpdateInformationForm(isSkipUpdateCheck()))
            {
                form.ShowDialog();
            }
        }

        private void tsMenuItemVideo_Click(object sender, EventArgs e)
        {
            // A single VideoForm instance, created with this form, is reused and shown modeless. A
            // visible one is brought to the front instead of shown again.
            if (videoForm.Visible)
            {
                videoForm.BringToFront();
            }
            else
            {
                videoForm.Show();
            }
        }

        private void btnBestEntry_Click(object sender, EventArgs e)
        {
            // 画面呼び出し、フォーム表示後のイベント実行後、Disposeする
            using (var form = new BestTimeEntryForm(FloorAnalyzer, recordSummary, recordListForm))
            {
                // Modal. It gets the same analyzer, summary and list form, so its entries apply to
                // the data shared with them.
                form.ShowDialog();
            }
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // The four fixed sizes and the automatic item behave as one exclusive choice. Each
            // handler checks its own item and clears the other four before applying the size.
            toolStripMenuItem2.Checked = true;
            toolStripMenuItem3.Checked = false;
            toolStripMenuItem4.Checked = false;
            toolStripMenuItem5.Checked = false;
            toolStripMenuItem7.Checked = false;
            SetFontSize(24f);
        }

        private void SetFontSize(float size)
        {
            // A fixed size sets the font and turns off responsive fitting, so the Resize and
            // Layout handlers stop overriding it. The size and mode are then saved, and save
            // errors are ignored.
            TimeLabel.Font = new System.Drawing.Font(TimeLabel.Font.FontFamily, size);
            // 固定フォントサイズ指定 -> レスポンシブ無効化
            TimeLabelResponsive = false;

            // 設定保存
            try
            {
                var cfg = ConfigModel.Get();
                if (cfg != null)
                {
                    cfg.TimeLabelFontSize = size;
                    cfg.TimeLabelResponsive = false;
                    ConfigModel.SaveInstance();
                }
            }
            catch { }
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            toolStripMenuItem2.Checked = false;
            toolStripMenuItem3.Checked = true;
            toolStripMenuItem4.Checked = false;
            toolStripMenuItem5.Checked = false;
            toolStripMenuItem7.Checked = false;
            SetFontSize(32f);
        }

        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            toolStripMenuItem2.Checked = false;
            toolStripMenuItem3.Checked = false;
            toolStripMenuItem4.Checked = true;
            toolStripMenuItem5.Checked = false;
            toolStripMenuItem7.Checked = false;
            SetFontSize(48f);
        }

        private void toolStripMenuItem5_Click(object sender, EventArgs e)
        {
            toolStripMenuItem2.Checked = false;
            toolStripMenuItem3.Checked = false;
            toolStripMenuItem4.Checked = false;
            toolStripMenuItem5.Checked = true;
            toolStripMenuItem7.Checked = false;
            SetFontSize(64f);
        }

        private void SimpleModeForm_Resize(object sender, EventArgs e)
        {
            // Resize, Layout and TimeLabel.Resize all lead to AdjustTimeLabelFont, but only in
            // responsive mode.
            if (TimeLabelResponsive)
            {
                AdjustTimeLabelFont();
            }
        }

        private void SimpleModeForm_Layout(object sender, LayoutEventArgs e)
        {
            if (TimeLabelResponsive)
            {
                AdjustTimeLabelFont();
            }
        }

        private void TimeLabel_Resize(object sender, EventArgs e)
        {
            if (TimeLabelResponsive)
            {
                AdjustTimeLabelFont();
            }
        }

        private void AdjustTimeLabelFont()
        {
            try
            {
                // Finds the largest font that fits, stepping down by 0.5 from 90% of the label's
                // smaller dimension, and stops at the first size whose measured text fits within
                // width−4 and height−2. Example: a 247×33 client size starts at 29.7 and tries
                // 29.2, 28.7 and so on. If nothing fits down to 6, the font stays as it is. Errors
                // are ignored.
                if (TimeLabel == null || string.IsNullOrEmpty(TimeLabel.Text)) return;
                var size = TimeLabel.ClientSize;
                if (size.Width <= 0 || size.Height <= 0) return;

                var fam = TimeLabel.Font.FontFamily;
                var style = TimeLabel.Font.Style;
                float maxHeight = Math.Min(size.Height, size.Width) * 0.9f;
                if (maxHeight < 6f) maxHeight = 6f;

                using (var g = TimeLabel.CreateGraphics())
                {
                    for (float emSize = maxHeight; emSize >= 6f; emSize -= 0.5f)
                    {
                        using (var f = new Font(fam, emSize, style))
                        {
                            var measured = g.MeasureString(TimeLabel.Text, f);
                            if (measured.Width <= size.Width - 4 && measured.Height <= size.Height - 2)
                            {
                                // The font is reassigned only when the size differs by more than
                                // 0.1. Setting Font can raise layout or resize events that call
                                // back here, and leaving an unchanged size alone ends that cycle.
                                if (Math.Abs(TimeLabel.Font.Size - emSize) > 0.1f)
                                {
                                    TimeLabel.Font = new Font(fam, emSize, style);
                                }
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        private void toolStripMenuItem7_Click(object sender, EventArgs e)
        {
            toolStripMenuItem2.Checked = false;
            toolStripMenuItem3.Checked = false;
            toolStripMenuItem4.Checked = false;
            toolStripMenuItem5.Checked = false;
            toolStripMenuItem7.Checked = true;
            // Automatic mode clears the fixed-size items, turns responsive fitting back on and
            // refits immediately. It stores size 0 so that the constructor takes the automatic
            // branch on the next start.
            TimeLabelResponsive = true;
            AdjustTimeLabelFont();
            // 設定保存（自動に戻す）
            try
            {
                var cfg = ConfigModel.Get();
                if (cfg != null)
                {
                    cfg.TimeLabelResponsive = true;
                    cfg.TimeLabelFontSize = 0f;
                    ConfigModel.SaveInstance();
                }
            }
            catch { }
        }
    }
}
