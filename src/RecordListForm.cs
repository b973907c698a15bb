/*
 * A dialog over the saved runs. It lists the caller's RecordSummary newest first each time it
 * becomes visible. Selecting a run loads that run's file from records/ into the floor grid.
 * LoadBestTime, which the caller invokes, fills the best-time grid and also writes per-sector best
 * times into the dungeon tables of the shared FloorInfoAnalyzer. The summary and analyzer belong
 * to the caller and are not copied, so changes made here are visible to it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MyTestOpenCV3.Analyzer;
using MyTestOpenCV3.Dungeons;
using MyTestOpenCV3.Extentions;
using MyTestOpenCV3.Utils;

namespace MyTestOpenCV3
{
    /// <summary>
    /// 記録確認: the saved runs, the floors of the chosen one, and each dungeon's best times.
    /// </summary>
    public class RecordListForm : Form
    {
        /// <summary>
        /// Lists every saved run, each as a summary entry that points to its full record file.
        /// </summary>
        public class RecordSummary
        {
            public List<RecordSummaryData> records { get; set; } = new List<RecordSummaryData>();

            public class RecordSummaryData
            {
                public ScanStatus.DungeonProgress progress { get; set; }
                public TimeSpan cleartime { get; set; }
                public DateTime date { get; set; }
                /// <summary>
                /// The display name from DungeonUtil.GetName; LoadBestTime matches it by string
                /// equality.
                /// </summary>
                public string dungeon { get; set; }
                /// <summary>
                /// A file name relative to RECORD_DIR.
                /// </summary>
                public string filename { get; set; }
            }
        }

        /// <summary>
        /// Relative to the working directory; file names are appended directly, so the trailing
        /// slash is required.
        /// </summary>
        public const string RECORD_DIR = "records/";

        private readonly FloorInfoAnalyzer floorAnalyzer;
        private readonly RecordSummary recordSummary;

        public RecordListForm(FloorInfoAnalyzer floorAnalyzer, RecordSummary recordSummary)
        {
            this.floorAnalyzer = floorAnalyzer;
            this.recordSummary = recordSummary;
            InitializeComponent();
        }

        /// <summary>
        /// A saved run's file under records/, or null when it is missing.
        /// </summary>
        public static TARecord LoadRecord(string filename)
        {
            // The summary's filename is joined to the folder, so a filename with its own folder
            // part is read from below records/.
            return JsonUtil.LoadJson<TARecord>(RECORD_DIR + filename);
        }

        public static bool IsCleared(RecordSummary.RecordSummaryData data)
        {
            // Only BEST counts as a clear; every other progress is shown as リタイア.
            return data.progress == ScanStatus.DungeonProgress.BEST;
        }

        /// <summary>
        /// A grid row for a saved run: date, dungeon, time and result.
        /// </summary>
        public static RecordSummaryViewRow CreateRow(DataGridView grid, RecordSummary.RecordSummaryData data)
        {
            var row = new RecordSummaryViewRow { filename = data.filename, src = data };
            // Cell order matches recordGrid's columns; the time is truncated to hundredths, so
            // 1:02:03.456 shows as 01:02:03.45.
            row.CreateCells(grid, data.date.ToString("yyyy/MM/dd HH:mm"), data.dungeon,
                data.cleartime.ToString(@"hh\:mm\:ss\.ff"), IsCleared(data) ? "クリア" : "リタイア");
            return row;
        }

        /// <summary>
        /// Gives each dungeon's sector table the times of its best records: MyBestRecord (the
        /// fastest cleared saved run when not set yet) and SeasonBestRecord.
        /// </summary>
        public void LoadBestTime()
        {
            // Cleared first so repeated calls do not stack rows.
            bestGrid.Rows.Clear();
            foreach (var dungeon in ScanStatus.EnableDungeons)
            {
                var dungeonBase = floorAnalyzer.GetDungeonBase(dungeon);
                // A record assigned earlier, by this method or elsewhere, is kept; only a missing
                // one is looked up.
                if (dungeonBase.MyBestRecord == null)
                {
                    // Runs are ordered fastest first and loaded lazily one by one, so a fastest
                    // run whose file is missing is skipped for the next one; the result is null
                    // when no cleared run's file loads.
                    dungeonBase.MyBestRecord = recordSummary.records
                        .Where(r => r.dungeon == dungeon.GetName() && IsCleared(r))
                        .OrderBy(r => r.cleartime)
                        .Select(r => LoadRecord(r.filename))
                        .FirstOrDefault(r => r != null);
                }
                // The same walk fills both kinds of best time, with the setter delegates picking
                // the MyBest or SeasonBest field.
                SetSectorTimes(dungeonBase.MyBestRecord, dungeonBase.DungeonSector, (ms, t) => ms.MyBestTime = t, (s, t) => s.MyBestTime = t);
                SetSectorTimes(dungeonBase.SeasonBestRecord, dungeonBase.DungeonSector, (ms, t) => ms.SeasonBestTtime = t, (s, t) => s.SeasonBestTtime = t);
                // "--" stands for a dungeon with no record of that kind.
                bestGrid.Rows.Add(dungeon.GetName(),
                    dungeonBase.MyBestRecord?.Cleartime.ToString(@"hh\:mm\:ss\.ff") ?? "--",
                    dungeonBase.SeasonBestRecord?.Cleartime.ToString(@"hh\:mm\:ss\.ff") ?? "--");
            }
        }

        /// <summary>
        /// Writes a time only from results flagged as the last of their mini-sector or sector and
        /// carrying a time; results with no matching table entry are skipped, and a later result
        /// overwrites an earlier one for the same entry.
        /// </summary>
        private static void SetSectorTimes(TARecord record, DungeonSectorBase sectorBase,
            Action<DungeonSectorBase.MiniSector, TimeSpan?> setMiniSector, Action<DungeonSectorBase.Sector, TimeSpan?> setSector)
        {
            if (record == null) return;
            foreach (var result in record.ScanList)
            {
                // Mini-sectors are matched by their dungeon-wide number across all sectors, and
                // sectors by their own number on the next lookup.
                var miniSector = sectorBase.Sectors.SelectMany(s => s.MiniSectors).FirstOrDefault(ms => ms.AllNo == result.AllSectorNo);
                if (result.LastOfMiniSector && result.MiniSectorTime != null && miniSector != null)
                {
                    setMiniSector(miniSector, result.MiniSectorTime);
                }
                var sector = sectorBase.Sectors.FirstOrDefault(s => s.No == result.SectorNo);
                if (result.LastOfSector && result.SectorTime != null && sector != null)
                {
                    setSector(sector, result.SectorTime);
                }
            }
        }

        private void RecordListForm_VisibleChanged(object sender, EventArgs e)
        {
            // Runs only when the form is shown, not when it is hidden.
            if (!Visible) return;
            recordGrid.Rows.Clear();
            floorGrid.Rows.Clear();
            // Reversed so the run appended last appears on top; the list is read as it is now, so
            // runs added while the form was hidden appear.
            foreach (var data in Enumerable.Reverse(recordSummary.records))
            {
                recordGrid.Rows.Add(CreateRow(recordGrid, data));
            }
        }

        private void recordGrid_SelectionChanged(object sender, EventArgs e)
        {
            floorGrid.Rows.Clear();
            // Nothing is loaded when no row, or a row of another type, is current.
            if (!(recordGrid.CurrentRow is RecordSummaryViewRow row)) return;
            var record = LoadRecord(row.filename);
            // Each row is given the preceding result, so the first floor gets null.
            ScanResult prev = null;
            foreach (var result in record?.ScanList ?? new List<ScanResult>())
            {
                var floorRow = new ScanResultRow(result, prev, floorGrid);
                // Column 3 is the フロア名 column set up in InitializeComponent.
                floorRow.Cells[3].Value = result.FloorName;
                floorGrid.Rows.Add(floorRow);
                prev = result;
            }
        }

        private void InitializeComponent()
        {
            this.recordGrid = new System.Windows.Forms.DataGridView();
            this.floorGrid = new System.Windows.Forms.DataGridView();
            this.bestGrid = new System.Windows.Forms.DataGridView();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.recordGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.floorGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bestGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // recordGrid
            // 
            SetupGrid(this.recordGrid, new Point(12, 12), new Size(420, 260), "日時", "ダンジョン", "記録", "結果");
            this.recordGrid.SelectionChanged += new System.EventHandler(this.recordGrid_SelectionChanged);
            // 
            // floorGrid
            // 
            SetupGrid(this.floorGrid, new Point(444, 12), new Size(300, 410), "階層", "区間", "総タイム", "フロア名");
            // 
            // bestGrid
            // 
            SetupGrid(this.bestGrid, new Point(12, 284), new Size(420, 112), "ダンジョン", "自己ベスト", "目標タイム");
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(332, 400);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 26);
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // RecordListForm
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(756, 434);
            this.Controls.Add(this.recordGrid);
            this.Controls.Add(this.floorGrid);
            this.Controls.Add(this.bestGrid);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RecordListForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "記録確認";
            this.VisibleChanged += new System.EventHandler(this.RecordListForm_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.recordGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.floorGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bestGrid)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// A read-only grid with text columns, one row selected at a time.
        /// </summary>
        public static void SetupGrid(DataGridView grid, Point location, Size size, params string[] headers)
        {
            // With add/delete off, read-only cells, single full-row selection and Fill-sized text
            // columns, the grid shows exactly the rows added by code.
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.ReadOnly = true;
            grid.RowHeadersVisible = false;
            grid.MultiSelect = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.Location = location;
            grid.Size = size;
            foreach (var header in headers)
            {
                grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = header, ReadOnly = true });
            }
        }

        private DataGridView recordGrid;
        private DataGridView floorGrid;
        private DataGridView bestGrid;
        private Button btnClose;
    }
}
