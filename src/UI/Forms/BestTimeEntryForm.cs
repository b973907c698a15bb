/*
 * Lists the cleared runs from one record summary and lets the user make one of them the time to
 * race for its dungeon. Choosing a row loads that run's file and sets it as the dungeon's
 * SeasonBestRecord on the shared FloorInfoAnalyzer. RecordListForm supplies the cleared filter,
 * row building, grid setup and file loading, and afterwards is told to reload its best times.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MyTestOpenCV3.Analyzer;

namespace MyTestOpenCV3.UI.Forms
{
    /// <summary>
    /// 目標タイム登録: a cleared saved run becomes its dungeon's time to race (SeasonBestRecord).
    /// </summary>
    public class BestTimeEntryForm : Form
    {
        private readonly FloorInfoAnalyzer floorAnalyzer;
        private readonly RecordListForm recordListForm;

        public BestTimeEntryForm(FloorInfoAnalyzer floorAnalyzer, RecordListForm.RecordSummary recordSummary, RecordListForm recordListForm)
        {
            this.floorAnalyzer = floorAnalyzer;
            this.recordListForm = recordListForm;
            InitializeComponent();
            // Only cleared runs are offered, and the summary's list is walked from its end, so its
            // last entry becomes the top row.
            foreach (var data in Enumerable.Reverse(recordSummary.records).Where(RecordListForm.IsCleared))
            {
                recordGrid.Rows.Add(RecordListForm.CreateRow(recordGrid, data));
            }
        }

        private void btnEntry_Click(object sender, EventArgs e)
        {
            // With no current row, or a row that is not a RecordSummaryViewRow, the click does
            // nothing.
            if (!(recordGrid.CurrentRow is RecordSummaryViewRow row)) return;
            var record = RecordListForm.LoadRecord(row.filename);
            // A null load is reported as a missing file, and the dungeon's best time is left as it
            // was.
            if (record == null)
            {
                MessageBox.Show("記録ファイルが見つかりません。\n" + row.filename, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            floorAnalyzer.GetDungeonBase(record.Dungeon).SeasonBestRecord = record;
            // Runs after the assignment so that the list form shows the new target.
            recordListForm.LoadBestTime();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.recordGrid = new System.Windows.Forms.DataGridView();
            this.btnEntry = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.recordGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // recordGrid
            // 
            RecordListForm.SetupGrid(this.recordGrid, new Point(12, 12), new Size(420, 240), "日時", "ダンジョン", "記録", "結果");
            // 
            // btnEntry
            // 
            this.btnEntry.Location = new System.Drawing.Point(172, 260);
            this.btnEntry.Name = "btnEntry";
            this.btnEntry.Size = new System.Drawing.Size(150, 30);
            this.btnEntry.Text = "目標タイムに登録";
            this.btnEntry.UseVisualStyleBackColor = true;
            this.btnEntry.Click += new System.EventHandler(this.btnEntry_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(332, 260);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // BestTimeEntryForm
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(444, 302);
            this.Controls.Add(this.recordGrid);
            this.Controls.Add(this.btnEntry);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BestTimeEntryForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "目標タイム登録";
            ((System.ComponentModel.ISupportInitialize)(this.recordGrid)).EndInit();
            this.ResumeLayout(false);
        }

        private DataGridView recordGrid;
        private Button btnEntry;
        private Button btnClose;
    }
}
