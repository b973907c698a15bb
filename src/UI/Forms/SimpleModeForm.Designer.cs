namespace MyTestOpenCV3.UI.Forms
{
    partial class SimpleModeForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimpleModeForm));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbInitialMatchRate = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxMatchRate = new System.Windows.Forms.ComboBox();
            this.checkBoxPreview = new System.Windows.Forms.CheckBox();
            this.btnFunction = new System.Windows.Forms.Button();
            this.previewBox = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsMenuItemLegacy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuItemDebugForm = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuItemVideo = new System.Windows.Forms.ToolStripMenuItem();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.contextMenuStripFonts = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanelMonitor = new System.Windows.Forms.TableLayoutPanel();
            this.labelSector = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.FloorRateLabel = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.scanStatusText = new System.Windows.Forms.Label();
            this.currentDungeonText = new System.Windows.Forms.Label();
            this.tableLayoutPanelSectors = new System.Windows.Forms.TableLayoutPanel();
            this.separatorLabel1 = new System.Windows.Forms.Label();
            this.separatorLabel2 = new System.Windows.Forms.Label();
            this.separatorLabel3 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.labelAlertWindowSize = new System.Windows.Forms.Label();
            this.labelSendServer = new System.Windows.Forms.Label();
            this.TimeLabel = new System.Windows.Forms.Label();
            this.floorDataGrid = new System.Windows.Forms.DataGridView();
            this.Floor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Time = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TotalTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutFooter = new System.Windows.Forms.TableLayoutPanel();
            this.btnForceStart = new System.Windows.Forms.Button();
            this.btnForceReset = new System.Windows.Forms.Button();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.btnSaveUserInfo = new System.Windows.Forms.Button();
            this.textBoxCombineKey = new System.Windows.Forms.TextBox();
            this.groupBoxServerProfile = new System.Windows.Forms.GroupBox();
            this.checkBoxSendServer = new System.Windows.Forms.CheckBox();
            this.textBoxChannnelUrl = new System.Windows.Forms.TextBox();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.errorLabel = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.linkLabelUpdateInfo = new System.Windows.Forms.LinkLabel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.btnShirenRankCombine = new System.Windows.Forms.Button();
            this.btnRecordsForm = new System.Windows.Forms.Button();
            this.btnBestEntry = new System.Windows.Forms.Button();
            this.scanTimer = new System.Windows.Forms.Timer(this.components);
            this.stopWatchTimer = new System.Windows.Forms.Timer(this.components);
            this.contextMenuDungeons = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsItemTM = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemSH = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemKK = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemFE = new System.Windows.Forms.ToolStripMenuItem();
            this.rateTimer = new System.Windows.Forms.Timer(this.components);
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.previewBox)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.contextMenuStripFonts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tableLayoutPanelMonitor.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tableLayoutPanelSectors.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.floorDataGrid)).BeginInit();
            this.tableLayoutFooter.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBoxServerProfile.SuspendLayout();
            this.contextMenuDungeons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(250, 356);
            this.tabControl1.TabIndex = 14;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.panel1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(242, 330);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "解析エリア設定";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.lbInitialMatchRate);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.comboBoxMatchRate);
            this.panel1.Controls.Add(this.checkBoxPreview);
            this.panel1.Controls.Add(this.btnFunction);
            this.panel1.Controls.Add(this.previewBox);
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(233, 327);
            this.panel1.TabIndex = 14;
            // 
            // lbInitialMatchRate
            // 
            this.lbInitialMatchRate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lbInitialMatchRate.AutoSize = true;
            this.lbInitialMatchRate.Location = new System.Drawing.Point(149, 264);
            this.lbInitialMatchRate.Name = "lbInitialMatchRate";
            this.lbInitialMatchRate.Size = new System.Drawing.Size(65, 12);
            this.lbInitialMatchRate.TabIndex = 16;
            this.lbInitialMatchRate.Text = "現在 00.00%";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(1, 243);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 16;
            this.label2.Text = "適合率";
            // 
            // comboBoxMatchRate
            // 
            this.comboBoxMatchRate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxMatchRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMatchRate.FormattingEnabled = true;
            this.comboBoxMatchRate.Location = new System.Drawing.Point(48, 240);
            this.comboBoxMatchRate.Name = "comboBoxMatchRate";
            this.comboBoxMatchRate.Size = new System.Drawing.Size(168, 20);
            this.comboBoxMatchRate.TabIndex = 15;
            // 
            // checkBoxPreview
            // 
            this.checkBoxPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxPreview.AutoSize = true;
            this.checkBoxPreview.Checked = true;
            this.checkBoxPreview.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxPreview.Enabled = false;
            this.checkBoxPreview.Location = new System.Drawing.Point(9, 281);
            this.checkBoxPreview.Name = "checkBoxPreview";
            this.checkBoxPreview.Size = new System.Drawing.Size(92, 16);
            this.checkBoxPreview.TabIndex = 14;
            this.checkBoxPreview.Text = "プレビュー表示";
            this.checkBoxPreview.UseVisualStyleBackColor = true;
            // 
            // btnFunction
            // 
            this.btnFunction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFunction.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnFunction.Location = new System.Drawing.Point(0, 0);
            this.btnFunction.Name = "btnFunction";
            this.btnFunction.Size = new System.Drawing.Size(230, 76);
            this.btnFunction.TabIndex = 13;
            this.btnFunction.Text = "このボタンを押し\r\n日記選択画面を\r\n選択して下さい";
            this.btnFunction.UseVisualStyleBackColor = true;
            this.btnFunction.Click += new System.EventHandler(this.btnFunction_Click);
            // 
            // previewBox
            // 
            this.previewBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.previewBox.BackColor = System.Drawing.Color.DimGray;
            this.previewBox.ContextMenuStrip = this.contextMenuStrip1;
            this.previewBox.Image = global::MyTestOpenCV3.Properties.Resources.日記選択;
            this.previewBox.Location = new System.Drawing.Point(8, 82);
            this.previewBox.Name = "previewBox";
            this.previewBox.Size = new System.Drawing.Size(219, 152);
            this.previewBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.previewBox.TabIndex = 12;
            this.previewBox.TabStop = false;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsMenuItemLegacy,
            this.tsMenuItemDebugForm,
            this.tsMenuItemVideo});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(183, 70);
            // 
            // tsMenuItemLegacy
            // 
            this.tsMenuItemLegacy.Name = "tsMenuItemLegacy";
            this.tsMenuItemLegacy.Size = new System.Drawing.Size(182, 22);
            this.tsMenuItemLegacy.Text = "旧キャプチャモードにする";
            this.tsMenuItemLegacy.Click += new System.EventHandler(this.tsMenuItemLegacy_Click);
            // 
            // tsMenuItemDebugForm
            // 
            this.tsMenuItemDebugForm.Name = "tsMenuItemDebugForm";
            this.tsMenuItemDebugForm.Size = new System.Drawing.Size(182, 22);
            this.tsMenuItemDebugForm.Text = "画像判定テスト";
            this.tsMenuItemDebugForm.Visible = false;
            this.tsMenuItemDebugForm.Click += new System.EventHandler(this.tsMenuItemDebugForm_Click);
            // 
            // tsMenuItemVideo
            // 
            this.tsMenuItemVideo.Name = "tsMenuItemVideo";
            this.tsMenuItemVideo.Size = new System.Drawing.Size(182, 22);
            this.tsMenuItemVideo.Text = "動画解析";
            this.tsMenuItemVideo.Click += new System.EventHandler(this.tsMenuItemVideo_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.ContextMenuStrip = this.contextMenuStripFonts;
            this.tabPage2.Controls.Add(this.splitContainer1);
            this.tabPage2.Controls.Add(this.tableLayoutFooter);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(242, 330);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "スキャン状況";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // contextMenuStripFonts
            // 
            this.contextMenuStripFonts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4,
            this.toolStripMenuItem5,
            this.toolStripMenuItem7});
            this.contextMenuStripFonts.Name = "contextMenuStripFonts";
            this.contextMenuStripFonts.Size = new System.Drawing.Size(99, 114);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(98, 22);
            this.toolStripMenuItem2.Text = "24";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(98, 22);
            this.toolStripMenuItem3.Text = "32";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(98, 22);
            this.toolStripMenuItem4.Text = "48";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(98, 22);
            this.toolStripMenuItem5.Text = "64";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.toolStripMenuItem5_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Checked = true;
            this.toolStripMenuItem7.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(98, 22);
            this.toolStripMenuItem7.Text = "自動";
            this.toolStripMenuItem7.Click += new System.EventHandler(this.toolStripMenuItem7_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(1, 1);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tableLayoutPanelMonitor);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.floorDataGrid);
            this.splitContainer1.Size = new System.Drawing.Size(241, 298);
            this.splitContainer1.SplitterDistance = 113;
            this.splitContainer1.TabIndex = 21;
            // 
            // tableLayoutPanelMonitor
            // 
            this.tableLayoutPanelMonitor.BackColor = System.Drawing.Color.Black;
            this.tableLayoutPanelMonitor.ColumnCount = 2;
            this.tableLayoutPanelMonitor.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 71.42857F));
            this.tableLayoutPanelMonitor.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 28.57143F));
            this.tableLayoutPanelMonitor.Controls.Add(this.labelSector, 0, 3);
            this.tableLayoutPanelMonitor.Controls.Add(this.panel2, 1, 1);
            this.tableLayoutPanelMonitor.Controls.Add(this.panel3, 0, 1);
            this.tableLayoutPanelMonitor.Controls.Add(this.tableLayoutPanelSectors, 0, 2);
            this.tableLayoutPanelMonitor.Controls.Add(this.panel4, 0, 0);
            this.tableLayoutPanelMonitor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelMonitor.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelMonitor.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelMonitor.MaximumSize = new System.Drawing.Size(1920, 500);
            this.tableLayoutPanelMonitor.Name = "tableLayoutPanelMonitor";
            this.tableLayoutPanelMonitor.RowCount = 4;
            this.tableLayoutPanelMonitor.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMonitor.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelMonitor.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanelMonitor.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanelMonitor.Size = new System.Drawing.Size(241, 113);
            this.tableLayoutPanelMonitor.TabIndex = 19;
            // 
            // labelSector
            // 
            this.labelSector.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSector.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanelMonitor.SetColumnSpan(this.labelSector, 2);
            this.labelSector.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelSector.ForeColor = System.Drawing.Color.FromArgb(128, 255, 128);
            this.labelSector.Location = new System.Drawing.Point(0, 91);
            this.labelSector.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.labelSector.Name = "labelSector";
            this.labelSector.Size = new System.Drawing.Size(238, 19);
            this.labelSector.TabIndex = 21;
            this.labelSector.Text = "--";
            this.labelSector.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.FloorRateLabel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(172, 40);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(69, 30);
            this.panel2.TabIndex = 18;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(128, 255, 128);
            this.label1.Location = new System.Drawing.Point(6, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 11);
            this.label1.TabIndex = 2;
            this.label1.Text = "直近5F 平均";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // FloorRateLabel
            // 
            this.FloorRateLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.FloorRateLabel.BackColor = System.Drawing.Color.Transparent;
            this.FloorRateLabel.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FloorRateLabel.ForeColor = System.Drawing.Color.FromArgb(128, 255, 128);
            this.FloorRateLabel.Location = new System.Drawing.Point(6, 4);
            this.FloorRateLabel.Name = "FloorRateLabel";
            this.FloorRateLabel.Size = new System.Drawing.Size(63, 26);
            this.FloorRateLabel.TabIndex = 1;
            this.FloorRateLabel.Text = "00.0";
            this.FloorRateLabel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.scanStatusText);
            this.panel3.Controls.Add(this.currentDungeonText);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 40);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(172, 30);
            this.panel3.TabIndex = 19;
            // 
            // scanStatusText
            // 
            this.scanStatusText.AutoSize = true;
            this.scanStatusText.BackColor = System.Drawing.Color.Transparent;
            this.scanStatusText.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.scanStatusText.ForeColor = System.Drawing.Color.FromArgb(128, 255, 128);
            this.scanStatusText.Location = new System.Drawing.Point(4, 0);
            this.scanStatusText.Name = "scanStatusText";
            this.scanStatusText.Size = new System.Drawing.Size(46, 11);
            this.scanStatusText.TabIndex = 4;
            this.scanStatusText.Text = "開始待ち";
            // 
            // currentDungeonText
            // 
            this.currentDungeonText.BackColor = System.Drawing.Color.Transparent;
            this.currentDungeonText.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.currentDungeonText.ForeColor = System.Drawing.Color.FromArgb(128, 255, 128);
            this.currentDungeonText.Location = new System.Drawing.Point(3, 0);
            this.currentDungeonText.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.currentDungeonText.Name = "currentDungeonText";
            this.currentDungeonText.Size = new System.Drawing.Size(159, 25);
            this.currentDungeonText.TabIndex = 3;
            this.currentDungeonText.Text = "不明 --F";
            this.currentDungeonText.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // tableLayoutPanelSectors
            // 
            this.tableLayoutPanelSectors.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.tableLayoutPanelSectors.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.tableLayoutPanelSectors.ColumnCount = 23;
            this.tableLayoutPanelMonitor.SetColumnSpan(this.tableLayoutPanelSectors, 2);
            this.tableLayoutPanelSectors.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 11F));
            this.tableLayoutPanelSectors.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 11F));
            this.tableLayoutPanelSectors.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 11F));
            this.tableLayoutPanelSectors.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 11F));
            this.tableLayoutPanelSectors.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 11F));
            this.tableLayoutPanelSectors.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tableLayoutPanelSectors.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 11F));
            this.tableLayoutPanelSectors.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 11F));
            this.tableLayoutPanelSectors.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 11F));
            this.tableLayoutPanelSectors.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 11F));
            this.tableLayoutPanelSectors.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 11F));
            this.tableLayoutPanelSectors.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tableLayoutPanelSectors.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 11F));
            this.tableLayoutPanelSectors.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 11F));
            this.tableLayoutPanelSectors.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 11F));
            this.tableLayoutPanelSectors.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 11F));
            this.tableLayoutPanelSectors.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 11F));
            this.tableLayoutPanelSectors.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tableLayoutPanelSectors.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 11F));
            this.tableLayoutPanelSectors.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 11F));
            this.tableLayoutPanelSectors.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 11F));
            this.tableLayoutPanelSectors.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 11F));
            this.tableLayoutPanelSectors.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.tableLayoutPanelSectors.Controls.Add(this.separatorLabel1, 5, 0);
            this.tableLayoutPanelSectors.Controls.Add(this.separatorLabel2, 11, 0);
            this.tableLayoutPanelSectors.Controls.Add(this.separatorLabel3, 17, 0);
            this.tableLayoutPanelSectors.Location = new System.Drawing.Point(5, 72);
            this.tableLayoutPanelSectors.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelSectors.Name = "tableLayoutPanelSectors";
            this.tableLayoutPanelSectors.RowCount = 2;
            this.tableLayoutPanelSectors.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tableLayoutPanelSectors.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanelSectors.Size = new System.Drawing.Size(230, 16);
            this.tableLayoutPanelSectors.TabIndex = 20;
            // 
            // separatorLabel1
            // 
            this.separatorLabel1.BackColor = System.Drawing.Color.Black;
            this.separatorLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.separatorLabel1.Location = new System.Drawing.Point(55, 0);
            this.separatorLabel1.Margin = new System.Windows.Forms.Padding(0);
            this.separatorLabel1.Name = "separatorLabel1";
            this.tableLayoutPanelSectors.SetRowSpan(this.separatorLabel1, 2);
            this.separatorLabel1.Size = new System.Drawing.Size(6, 16);
            this.separatorLabel1.TabIndex = 0;
            // 
            // separatorLabel2
            // 
            this.separatorLabel2.BackColor = System.Drawing.Color.Black;
            this.separatorLabel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.separatorLabel2.Location = new System.Drawing.Point(116, 0);
            this.separatorLabel2.Margin = new System.Windows.Forms.Padding(0);
            this.separatorLabel2.Name = "separatorLabel2";
            this.tableLayoutPanelSectors.SetRowSpan(this.separatorLabel2, 2);
            this.separatorLabel2.Size = new System.Drawing.Size(6, 16);
            this.separatorLabel2.TabIndex = 0;
            // 
            // separatorLabel3
            // 
            this.separatorLabel3.BackColor = System.Drawing.Color.Black;
            this.separatorLabel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.separatorLabel3.Location = new System.Drawing.Point(177, 0);
            this.separatorLabel3.Margin = new System.Windows.Forms.Padding(0);
            this.separatorLabel3.Name = "separatorLabel3";
            this.tableLayoutPanelSectors.SetRowSpan(this.separatorLabel3, 2);
            this.separatorLabel3.Size = new System.Drawing.Size(6, 16);
            this.separatorLabel3.TabIndex = 1;
            // 
            // panel4
            // 
            this.tableLayoutPanelMonitor.SetColumnSpan(this.panel4, 2);
            this.panel4.Controls.Add(this.labelAlertWindowSize);
            this.panel4.Controls.Add(this.labelSendServer);
            this.panel4.Controls.Add(this.TimeLabel);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(3, 3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(235, 34);
            this.panel4.TabIndex = 22;
            // 
            // labelAlertWindowSize
            // 
            this.labelAlertWindowSize.AutoSize = true;
            this.labelAlertWindowSize.BackColor = System.Drawing.Color.Transparent;
            this.labelAlertWindowSize.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelAlertWindowSize.ForeColor = System.Drawing.Color.Red;
            this.labelAlertWindowSize.Location = new System.Drawing.Point(-1, 0);
            this.labelAlertWindowSize.Name = "labelAlertWindowSize";
            this.labelAlertWindowSize.Size = new System.Drawing.Size(155, 11);
            this.labelAlertWindowSize.TabIndex = 18;
            this.labelAlertWindowSize.Text = "ウィンドウサイズが変更されています!";
            this.labelAlertWindowSize.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelAlertWindowSize.Visible = false;
            // 
            // labelSendServer
            // 
            this.labelSendServer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSendServer.AutoSize = true;
            this.labelSendServer.BackColor = System.Drawing.Color.Transparent;
            this.labelSendServer.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelSendServer.ForeColor = System.Drawing.Color.LightGreen;
            this.labelSendServer.Location = new System.Drawing.Point(188, 0);
            this.labelSendServer.Name = "labelSendServer";
            this.labelSendServer.Size = new System.Drawing.Size(44, 11);
            this.labelSendServer.TabIndex = 17;
            this.labelSendServer.Text = "送信:ON";
            this.labelSendServer.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // TimeLabel
            // 
            this.TimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TimeLabel.BackColor = System.Drawing.Color.Black;
            this.TimeLabel.ContextMenuStrip = this.contextMenuStripFonts;
            this.TimeLabel.Font = new System.Drawing.Font("MS UI Gothic", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TimeLabel.ForeColor = System.Drawing.Color.LightGreen;
            this.TimeLabel.Location = new System.Drawing.Point(-7, -3);
            this.TimeLabel.Name = "TimeLabel";
            this.TimeLabel.Size = new System.Drawing.Size(247, 33);
            this.TimeLabel.TabIndex = 16;
            this.TimeLabel.Text = "--:--:--.---";
            this.TimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // floorDataGrid
            // 
            this.floorDataGrid.AllowUserToAddRows = false;
            this.floorDataGrid.AllowUserToDeleteRows = false;
            this.floorDataGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.floorDataGrid.BackgroundColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.GrayText;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(192, 255, 192);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.floorDataGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.floorDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.floorDataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Floor,
            this.Time,
            this.TotalTime});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(128, 255, 128);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(128, 255, 128);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.floorDataGrid.DefaultCellStyle = dataGridViewCellStyle2;
            this.floorDataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.floorDataGrid.Location = new System.Drawing.Point(0, 0);
            this.floorDataGrid.Margin = new System.Windows.Forms.Padding(0);
            this.floorDataGrid.Name = "floorDataGrid";
            this.floorDataGrid.ReadOnly = true;
            this.floorDataGrid.RowHeadersVisible = false;
            this.floorDataGrid.RowTemplate.Height = 21;
            this.floorDataGrid.Size = new System.Drawing.Size(241, 181);
            this.floorDataGrid.TabIndex = 17;
            // 
            // Floor
            // 
            this.Floor.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Floor.DefaultCellStyle = dataGridViewCellStyle3;
            this.Floor.FillWeight = 62.94416F;
            this.Floor.HeaderText = "F";
            this.Floor.Name = "Floor";
            this.Floor.ReadOnly = true;
            // 
            // Time
            // 
            this.Time.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Time.DefaultCellStyle = dataGridViewCellStyle4;
            this.Time.FillWeight = 123.5279F;
            this.Time.HeaderText = "区間：秒";
            this.Time.Name = "Time";
            this.Time.ReadOnly = true;
            // 
            // TotalTime
            // 
            this.TotalTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.TotalTime.DefaultCellStyle = dataGridViewCellStyle5;
            this.TotalTime.FillWeight = 123.5279F;
            this.TotalTime.HeaderText = "総タイム";
            this.TotalTime.Name = "TotalTime";
            this.TotalTime.ReadOnly = true;
            // 
            // tableLayoutFooter
            // 
            this.tableLayoutFooter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutFooter.ColumnCount = 2;
            this.tableLayoutFooter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutFooter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutFooter.Controls.Add(this.btnForceStart, 0, 0);
            this.tableLayoutFooter.Controls.Add(this.btnForceReset, 1, 0);
            this.tableLayoutFooter.Location = new System.Drawing.Point(0, 302);
            this.tableLayoutFooter.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutFooter.Name = "tableLayoutFooter";
            this.tableLayoutFooter.RowCount = 1;
            this.tableLayoutFooter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutFooter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutFooter.Size = new System.Drawing.Size(242, 25);
            this.tableLayoutFooter.TabIndex = 20;
            // 
            // btnForceStart
            // 
            this.btnForceStart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnForceStart.Enabled = false;
            this.btnForceStart.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.btnForceStart.Location = new System.Drawing.Point(0, 0);
            this.btnForceStart.Margin = new System.Windows.Forms.Padding(0);
            this.btnForceStart.Name = "btnForceStart";
            this.btnForceStart.Size = new System.Drawing.Size(121, 25);
            this.btnForceStart.TabIndex = 18;
            this.btnForceStart.Text = "強制スタート";
            this.btnForceStart.UseVisualStyleBackColor = true;
            this.btnForceStart.Click += new System.EventHandler(this.btnForceStart_Click);
            // 
            // btnForceReset
            // 
            this.btnForceReset.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnForceReset.Enabled = false;
            this.btnForceReset.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.btnForceReset.Location = new System.Drawing.Point(121, 0);
            this.btnForceReset.Margin = new System.Windows.Forms.Padding(0);
            this.btnForceReset.Name = "btnForceReset";
            this.btnForceReset.Size = new System.Drawing.Size(121, 25);
            this.btnForceReset.TabIndex = 18;
            this.btnForceReset.Text = "強制リセット";
            this.btnForceReset.UseVisualStyleBackColor = true;
            this.btnForceReset.Click += new System.EventHandler(this.btnForceReset_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.btnSaveUserInfo);
            this.tabPage3.Controls.Add(this.textBoxCombineKey);
            this.tabPage3.Controls.Add(this.groupBoxServerProfile);
            this.tabPage3.Controls.Add(this.errorLabel);
            this.tabPage3.Controls.Add(this.label4);
            this.tabPage3.Controls.Add(this.linkLabelUpdateInfo);
            this.tabPage3.Controls.Add(this.linkLabel1);
            this.tabPage3.Controls.Add(this.btnShirenRankCombine);
            this.tabPage3.Controls.Add(this.btnRecordsForm);
            this.tabPage3.Controls.Add(this.btnBestEntry);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(242, 330);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "その他設定";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // btnSaveUserInfo
            // 
            this.btnSaveUserInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveUserInfo.Location = new System.Drawing.Point(147, 286);
            this.btnSaveUserInfo.Name = "btnSaveUserInfo";
            this.btnSaveUserInfo.Size = new System.Drawing.Size(87, 23);
            this.btnSaveUserInfo.TabIndex = 5;
            this.btnSaveUserInfo.Text = "設定保存";
            this.btnSaveUserInfo.UseVisualStyleBackColor = true;
            this.btnSaveUserInfo.Click += new System.EventHandler(this.btnSaveUserInfo_Click);
            // 
            // textBoxCombineKey
            // 
            this.textBoxCombineKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCombineKey.Location = new System.Drawing.Point(8, 207);
            this.textBoxCombineKey.Name = "textBoxCombineKey";
            this.textBoxCombineKey.Size = new System.Drawing.Size(226, 19);
            this.textBoxCombineKey.TabIndex = 2;
            this.textBoxCombineKey.TextChanged += new System.EventHandler(this.textBoxCombineKey_TextChanged);
            // 
            // groupBoxServerProfile
            // 
            this.groupBoxServerProfile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxServerProfile.Controls.Add(this.checkBoxSendServer);
            this.groupBoxServerProfile.Controls.Add(this.textBoxChannnelUrl);
            this.groupBoxServerProfile.Controls.Add(this.linkLabel2);
            this.groupBoxServerProfile.Controls.Add(this.textBoxName);
            this.groupBoxServerProfile.Controls.Add(this.label5);
            this.groupBoxServerProfile.Controls.Add(this.label3);
            this.groupBoxServerProfile.Location = new System.Drawing.Point(8, 47);
            this.groupBoxServerProfile.Name = "groupBoxServerProfile";
            this.groupBoxServerProfile.Size = new System.Drawing.Size(226, 142);
            this.groupBoxServerProfile.TabIndex = 4;
            this.groupBoxServerProfile.TabStop = false;
            this.groupBoxServerProfile.Text = "サーバー送信設定";
            // 
            // checkBoxSendServer
            // 
            this.checkBoxSendServer.AutoSize = true;
            this.checkBoxSendServer.Checked = true;
            this.checkBoxSendServer.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSendServer.Location = new System.Drawing.Point(8, 18);
            this.checkBoxSendServer.Name = "checkBoxSendServer";
            this.checkBoxSendServer.Size = new System.Drawing.Size(164, 16);
            this.checkBoxSendServer.TabIndex = 15;
            this.checkBoxSendServer.Text = "計測状況をサーバー送信する";
            this.checkBoxSendServer.UseVisualStyleBackColor = true;
            this.checkBoxSendServer.CheckedChanged += new System.EventHandler(this.checkBoxSendServer_CheckedChanged);
            // 
            // textBoxChannnelUrl
            // 
            this.textBoxChannnelUrl.Location = new System.Drawing.Point(6, 93);
            this.textBoxChannnelUrl.Name = "textBoxChannnelUrl";
            this.textBoxChannnelUrl.Size = new System.Drawing.Size(214, 19);
            this.textBoxChannnelUrl.TabIndex = 2;
            this.textBoxChannnelUrl.TextChanged += new System.EventHandler(this.textBoxChannnelUrl_TextChanged);
            this.textBoxChannnelUrl.LostFocus += new System.EventHandler(this.textBoxChannnelUrl_TextChanged);
            // 
            // linkLabel2
            // 
            this.linkLabel2.AutoSize = true;
            this.linkLabel2.Location = new System.Drawing.Point(137, 115);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new System.Drawing.Size(83, 12);
            this.linkLabel2.TabIndex = 1;
            this.linkLabel2.TabStop = true;
            this.linkLabel2.Text = "タイミングモニター";
            this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(6, 56);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(214, 19);
            this.textBoxName.TabIndex = 2;
            this.textBoxName.Text = "名無しの風来人";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 41);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 3;
            this.label5.Text = "名前";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 78);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 12);
            this.label3.TabIndex = 3;
            this.label3.Text = "チャンネルURL";
            // 
            // errorLabel
            // 
            this.errorLabel.AutoSize = true;
            this.errorLabel.ForeColor = System.Drawing.Color.Red;
            this.errorLabel.Location = new System.Drawing.Point(8, 258);
            this.errorLabel.Name = "errorLabel";
            this.errorLabel.Size = new System.Drawing.Size(53, 12);
            this.errorLabel.TabIndex = 3;
            this.errorLabel.Text = "通信失敗";
            this.errorLabel.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 192);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(202, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "シレンRTA番付で連携キーはこちらに入力";
            // 
            // linkLabelUpdateInfo
            // 
            this.linkLabelUpdateInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkLabelUpdateInfo.AutoSize = true;
            this.linkLabelUpdateInfo.Location = new System.Drawing.Point(8, 291);
            this.linkLabelUpdateInfo.Name = "linkLabelUpdateInfo";
            this.linkLabelUpdateInfo.Size = new System.Drawing.Size(53, 12);
            this.linkLabelUpdateInfo.TabIndex = 1;
            this.linkLabelUpdateInfo.TabStop = true;
            this.linkLabelUpdateInfo.Text = "更新情報";
            this.linkLabelUpdateInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelUpdateInfo_LinkClicked);
            // 
            // linkLabel1
            // 
            this.linkLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(154, 258);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(80, 12);
            this.linkLabel1.TabIndex = 1;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "シレンRTA番付";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // btnShirenRankCombine
            // 
            this.btnShirenRankCombine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShirenRankCombine.Enabled = false;
            this.btnShirenRankCombine.Location = new System.Drawing.Point(8, 232);
            this.btnShirenRankCombine.Name = "btnShirenRankCombine";
            this.btnShirenRankCombine.Size = new System.Drawing.Size(226, 23);
            this.btnShirenRankCombine.TabIndex = 0;
            this.btnShirenRankCombine.Text = "シレンRTA番付から情報取得";
            this.btnShirenRankCombine.UseVisualStyleBackColor = true;
            this.btnShirenRankCombine.Click += new System.EventHandler(this.btnShirenRankCombine_Click);
            // 
            // btnRecordsForm
            // 
            this.btnRecordsForm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRecordsForm.Location = new System.Drawing.Point(8, 6);
            this.btnRecordsForm.Name = "btnRecordsForm";
            this.btnRecordsForm.Size = new System.Drawing.Size(110, 35);
            this.btnRecordsForm.TabIndex = 0;
            this.btnRecordsForm.Text = "記録確認";
            this.btnRecordsForm.UseVisualStyleBackColor = true;
            this.btnRecordsForm.Click += new System.EventHandler(this.btnRecordsForm_Click);
            // 
            // btnBestEntry
            // 
            this.btnBestEntry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBestEntry.Location = new System.Drawing.Point(124, 6);
            this.btnBestEntry.Name = "btnBestEntry";
            this.btnBestEntry.Size = new System.Drawing.Size(110, 35);
            this.btnBestEntry.TabIndex = 0;
            this.btnBestEntry.Text = "目標タイム登録";
            this.btnBestEntry.UseVisualStyleBackColor = true;
            this.btnBestEntry.Click += new System.EventHandler(this.btnBestEntry_Click);
            // 
            // scanTimer
            // 
            this.scanTimer.Tick += new System.EventHandler(this.scanTimer_Tick);
            // 
            // stopWatchTimer
            // 
            this.stopWatchTimer.Interval = 50;
            this.stopWatchTimer.Tick += new System.EventHandler(this.stopWatchTimer_Tick);
            // 
            // contextMenuDungeons
            // 
            this.contextMenuDungeons.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsItemTM,
            this.tsItemSH,
            this.tsItemKK,
            this.tsItemFE});
            this.contextMenuDungeons.Name = "contextMenuDungeons";
            this.contextMenuDungeons.Size = new System.Drawing.Size(157, 92);
            // 
            // tsItemTM
            // 
            this.tsItemTM.Name = "tsItemTM";
            this.tsItemTM.Size = new System.Drawing.Size(156, 22);
            this.tsItemTM.Text = "テーブルマウンテン";
            this.tsItemTM.Click += new System.EventHandler(this.tsItemTM_Click);
            // 
            // tsItemSH
            // 
            this.tsItemSH.Name = "tsItemSH";
            this.tsItemSH.Size = new System.Drawing.Size(156, 22);
            this.tsItemSH.Text = "食神のほこら";
            this.tsItemSH.Click += new System.EventHandler(this.tsItemSH_Click);
            // 
            // tsItemKK
            // 
            this.tsItemKK.Name = "tsItemKK";
            this.tsItemKK.Size = new System.Drawing.Size(156, 22);
            this.tsItemKK.Text = "掛軸裏の洞窟";
            this.tsItemKK.Click += new System.EventHandler(this.tsItemKK_Click);
            // 
            // tsItemFE
            // 
            this.tsItemFE.Name = "tsItemFE";
            this.tsItemFE.Size = new System.Drawing.Size(156, 22);
            this.tsItemFE.Text = "フェイの最終問題";
            this.tsItemFE.Click += new System.EventHandler(this.tsItemFE_Click);
            // 
            // rateTimer
            // 
            this.rateTimer.Interval = 500;
            this.rateTimer.Tick += new System.EventHandler(this.rateTimer_Tick);
            // 
            // SimpleModeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(250, 356);
            this.Controls.Add(this.tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(266, 395);
            this.Name = "SimpleModeForm";
            this.Text = "SFCシレン自動計測ツール";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SimpleModeForm_FormClosing);
            this.Load += new System.EventHandler(this.SimpleModeForm_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.previewBox)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.contextMenuStripFonts.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tableLayoutPanelMonitor.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tableLayoutPanelSectors.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.floorDataGrid)).EndInit();
            this.tableLayoutFooter.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.groupBoxServerProfile.ResumeLayout(false);
            this.groupBoxServerProfile.PerformLayout();
            this.contextMenuDungeons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnFunction;
        private System.Windows.Forms.PictureBox previewBox;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Label TimeLabel;
        private System.Windows.Forms.Button btnForceReset;
        private System.Windows.Forms.DataGridView floorDataGrid;
        private System.Windows.Forms.Button btnForceStart;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMonitor;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label currentDungeonText;
        private System.Windows.Forms.Timer scanTimer;
        private System.Windows.Forms.Timer stopWatchTimer;
        private System.Windows.Forms.Label scanStatusText;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label FloorRateLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ContextMenuStrip contextMenuDungeons;
        private System.Windows.Forms.ToolStripMenuItem tsItemTM;
        private System.Windows.Forms.ToolStripMenuItem tsItemSH;
        private System.Windows.Forms.ToolStripMenuItem tsItemKK;
        private System.Windows.Forms.ToolStripMenuItem tsItemFE;
        private System.Windows.Forms.CheckBox checkBoxPreview;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxMatchRate;
        private System.Windows.Forms.Label lbInitialMatchRate;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Button btnRecordsForm;
        private System.Windows.Forms.Button btnBestEntry;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelSectors;
        private System.Windows.Forms.Label separatorLabel1;
        private System.Windows.Forms.Label separatorLabel2;
        private System.Windows.Forms.Label separatorLabel3;
        private System.Windows.Forms.Timer rateTimer;
        private System.Windows.Forms.Label labelSector;
        private System.Windows.Forms.DataGridViewTextBoxColumn Floor;
        private System.Windows.Forms.DataGridViewTextBoxColumn Time;
        private System.Windows.Forms.DataGridViewTextBoxColumn TotalTime;
        private System.Windows.Forms.Button btnShirenRankCombine;
        private System.Windows.Forms.TextBox textBoxChannnelUrl;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.GroupBox groupBoxServerProfile;
        private System.Windows.Forms.LinkLabel linkLabel2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxCombineKey;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label errorLabel;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label labelSendServer;
        private System.Windows.Forms.Button btnSaveUserInfo;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem tsMenuItemLegacy;
        private System.Windows.Forms.ToolStripMenuItem tsMenuItemDebugForm;
        private System.Windows.Forms.CheckBox checkBoxSendServer;
        private System.Windows.Forms.Label labelAlertWindowSize;
        private System.Windows.Forms.LinkLabel linkLabelUpdateInfo;
        private System.Windows.Forms.ToolStripMenuItem tsMenuItemVideo;
        private System.Windows.Forms.TableLayoutPanel tableLayoutFooter;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripFonts;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
    }
}
