/*
 * Shows this version's notes with a skip checkbox, and on closing writes the box's state to
 * ConfigModel.SkipVersion and saves the config.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using MyTestOpenCV3.Models;

namespace MyTestOpenCV3.UI.Forms
{
    /// <summary>
    /// 更新情報: what this version brings. Ticking the box keeps the notice from showing at start
    /// until the version changes (ConfigModel.SkipVersion).
    /// </summary>
    public class UpdateInformationForm : Form
    {
        private const string NOTES =
            "・日記選択画面を選択すると解析エリアを自動で設定します。\r\n" +
            "・階層ごとの区間タイム、ミニセクター／セクターのタイムと色分けを表示します。\r\n" +
            "・記録確認で過去の記録と自己ベストを確認、目標タイムを登録できます。\r\n" +
            "・計測状況をサーバーへ送信し、タイミングモニターで公開できます。\r\n" +
            "・動画解析で録画した動画から階層タイムを読み取れます。";

        public UpdateInformationForm(bool skipThisVersion)
        {
            InitializeComponent();
            // The caller passes whether this version is already skipped, so the box opens in that
            // state.
            checkBoxSkip.Checked = skipThisVersion;
            labelVersion.Text = "バージョン " + CurrentVersion;
        }

        /// <summary>
        /// Read from the executing assembly's version, e.g. 1.2.0.0.
        /// </summary>
        private static string CurrentVersion => Assembly.GetExecutingAssembly().GetName().Version.ToString();

        private void UpdateInformationForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            var config = ConfigModel.Get();
            config.SkipVersion = checkBoxSkip.Checked ? CurrentVersion : (config.SkipVersion == CurrentVersion ? "" : config.SkipVersion);
            ConfigModel.SaveInstance();
        }

        private void InitializeComponent()
        {
            this.labelVersion = new System.Windows.Forms.Label();
            this.textNotes = new System.Windows.Forms.TextBox();
            this.checkBoxSkip = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelVersion
            // 
            this.labelVersion.Location = new System.Drawing.Point(12, 9);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(400, 18);
            // 
            // textNotes
            // 
            this.textNotes.Location = new System.Drawing.Point(12, 30);
            this.textNotes.Multiline = true;
            this.textNotes.Name = "textNotes";
            this.textNotes.ReadOnly = true;
            this.textNotes.TabStop = false;
            this.textNotes.Size = new System.Drawing.Size(400, 150);
            this.textNotes.Text = NOTES;
            // 
            // checkBoxSkip
            // 
            this.checkBoxSkip.Location = new System.Drawing.Point(12, 188);
            this.checkBoxSkip.Name = "checkBoxSkip";
            this.checkBoxSkip.Size = new System.Drawing.Size(300, 20);
            this.checkBoxSkip.Text = "このバージョンでは次回から表示しない";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(332, 186);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 26);
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // UpdateInformationForm
            // 
            this.AcceptButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(424, 222);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.textNotes);
            this.Controls.Add(this.checkBoxSkip);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateInformationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "更新情報";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.UpdateInformationForm_FormClosed);
            this.ResumeLayout(false);
        }

        private Label labelVersion;
        private TextBox textNotes;
        private CheckBox checkBoxSkip;
        private Button btnOk;
    }
}
