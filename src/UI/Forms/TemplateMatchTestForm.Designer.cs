namespace MyTestOpenCV3.UI.Forms
{
    partial class TemplateMatchTestForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox TemplatePictureBox;
        private System.Windows.Forms.Button SelectTempBtn;
        private System.Windows.Forms.PictureBox TargetPictureBox;
        private System.Windows.Forms.Button MatchTemplateBtn;
        private System.Windows.Forms.PictureBox ResultPictureBox;
        private System.Windows.Forms.ComboBox ComboMatchModes;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox ThresouldValue;
        private System.Windows.Forms.TextBox RateMin;
        private System.Windows.Forms.TextBox RateMax;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button MatchTemplateAKAZEBtn;
        private System.Windows.Forms.RadioButton RadioCapture;
        private System.Windows.Forms.RadioButton RadioScrn;
        private System.Windows.Forms.Panel panel1;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.TemplatePictureBox = new System.Windows.Forms.PictureBox();
            this.SelectTempBtn = new System.Windows.Forms.Button();
            this.TargetPictureBox = new System.Windows.Forms.PictureBox();
            this.MatchTemplateBtn = new System.Windows.Forms.Button();
            this.ResultPictureBox = new System.Windows.Forms.PictureBox();
            this.ComboMatchModes = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ThresouldValue = new System.Windows.Forms.TextBox();
            this.RateMin = new System.Windows.Forms.TextBox();
            this.RateMax = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.MatchTemplateAKAZEBtn = new System.Windows.Forms.Button();
            this.RadioCapture = new System.Windows.Forms.RadioButton();
            this.RadioScrn = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.TemplatePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TargetPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ResultPictureBox)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // TemplatePictureBox
            // 
            this.TemplatePictureBox.BackColor = System.Drawing.Color.Black;
            this.TemplatePictureBox.Location = new System.Drawing.Point(12, 58);
            this.TemplatePictureBox.Name = "TemplatePictureBox";
            this.TemplatePictureBox.Size = new System.Drawing.Size(192, 101);
            this.TemplatePictureBox.TabIndex = 0;
            this.TemplatePictureBox.TabStop = false;
            // 
            // SelectTempBtn
            // 
            this.SelectTempBtn.Location = new System.Drawing.Point(12, 12);
            this.SelectTempBtn.Name = "SelectTempBtn";
            this.SelectTempBtn.Size = new System.Drawing.Size(192, 40);
            this.SelectTempBtn.TabIndex = 1;
            this.SelectTempBtn.Text = "テンプレート";
            this.SelectTempBtn.UseVisualStyleBackColor = true;
            this.SelectTempBtn.Click += new System.EventHandler(this.SelectTemplateBtn_Click);
            // 
            // TargetPictureBox
            // 
            this.TargetPictureBox.BackColor = System.Drawing.Color.Black;
            this.TargetPictureBox.Location = new System.Drawing.Point(210, 58);
            this.TargetPictureBox.Name = "TargetPictureBox";
            this.TargetPictureBox.Size = new System.Drawing.Size(287, 248);
            this.TargetPictureBox.TabIndex = 0;
            this.TargetPictureBox.TabStop = false;
            // 
            // MatchTemplateBtn
            // 
            this.MatchTemplateBtn.Location = new System.Drawing.Point(852, 10);
            this.MatchTemplateBtn.Name = "MatchTemplateBtn";
            this.MatchTemplateBtn.Size = new System.Drawing.Size(113, 38);
            this.MatchTemplateBtn.TabIndex = 7;
            this.MatchTemplateBtn.Text = "領域\r\nテンプレートマッチ";
            this.MatchTemplateBtn.UseVisualStyleBackColor = true;
            this.MatchTemplateBtn.Click += new System.EventHandler(this.MatchTemplate_Click);
            // 
            // ResultPictureBox
            // 
            this.ResultPictureBox.BackColor = System.Drawing.Color.Black;
            this.ResultPictureBox.Location = new System.Drawing.Point(503, 58);
            this.ResultPictureBox.Name = "ResultPictureBox";
            this.ResultPictureBox.Size = new System.Drawing.Size(582, 248);
            this.ResultPictureBox.TabIndex = 0;
            this.ResultPictureBox.TabStop = false;
            // 
            // ComboMatchModes
            // 
            this.ComboMatchModes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboMatchModes.FormattingEnabled = true;
            this.ComboMatchModes.Location = new System.Drawing.Point(505, 29);
            this.ComboMatchModes.Name = "ComboMatchModes";
            this.ComboMatchModes.Size = new System.Drawing.Size(112, 20);
            this.ComboMatchModes.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(503, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(108, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "テンプレートマッチ設定";
            // 
            // ThresouldValue
            // 
            this.ThresouldValue.Location = new System.Drawing.Point(623, 29);
            this.ThresouldValue.Name = "ThresouldValue";
            this.ThresouldValue.Size = new System.Drawing.Size(50, 19);
            this.ThresouldValue.TabIndex = 4;
            this.ThresouldValue.Text = "0.8";
            // 
            // RateMin
            // 
            this.RateMin.Location = new System.Drawing.Point(678, 29);
            this.RateMin.Name = "RateMin";
            this.RateMin.Size = new System.Drawing.Size(71, 19);
            this.RateMin.TabIndex = 5;
            this.RateMin.Text = "1.0";
            // 
            // RateMax
            // 
            this.RateMax.Location = new System.Drawing.Point(775, 29);
            this.RateMax.Name = "RateMax";
            this.RateMax.Size = new System.Drawing.Size(71, 19);
            this.RateMax.TabIndex = 6;
            this.RateMax.Text = "1.2";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(755, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "～";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(676, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 3;
            this.label3.Text = "調整倍率";
            // 
            // MatchTemplateAKAZEBtn
            // 
            this.MatchTemplateAKAZEBtn.Location = new System.Drawing.Point(972, 10);
            this.MatchTemplateAKAZEBtn.Name = "MatchTemplateAKAZEBtn";
            this.MatchTemplateAKAZEBtn.Size = new System.Drawing.Size(113, 37);
            this.MatchTemplateAKAZEBtn.TabIndex = 7;
            this.MatchTemplateAKAZEBtn.Text = "特徴量\r\nテンプレートマッチ";
            this.MatchTemplateAKAZEBtn.UseVisualStyleBackColor = true;
            this.MatchTemplateAKAZEBtn.Click += new System.EventHandler(this.MatchTemplateAKAZE_Click);
            // 
            // RadioCapture
            // 
            this.RadioCapture.AutoSize = true;
            this.RadioCapture.Location = new System.Drawing.Point(74, 13);
            this.RadioCapture.Name = "RadioCapture";
            this.RadioCapture.Size = new System.Drawing.Size(67, 16);
            this.RadioCapture.TabIndex = 8;
            this.RadioCapture.TabStop = true;
            this.RadioCapture.Text = "キャプチャ";
            this.RadioCapture.UseVisualStyleBackColor = true;
            // 
            // RadioScrn
            // 
            this.RadioScrn.AutoSize = true;
            this.RadioScrn.Location = new System.Drawing.Point(12, 13);
            this.RadioScrn.Name = "RadioScrn";
            this.RadioScrn.Size = new System.Drawing.Size(56, 16);
            this.RadioScrn.TabIndex = 8;
            this.RadioScrn.TabStop = true;
            this.RadioScrn.Text = "スクショ";
            this.RadioScrn.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.RadioCapture);
            this.panel1.Controls.Add(this.RadioScrn);
            this.panel1.Location = new System.Drawing.Point(210, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(287, 40);
            this.panel1.TabIndex = 9;
            // 
            // TemplateMatchTestForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1092, 311);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.RateMax);
            this.Controls.Add(this.RateMin);
            this.Controls.Add(this.ThresouldValue);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ComboMatchModes);
            this.Controls.Add(this.MatchTemplateAKAZEBtn);
            this.Controls.Add(this.MatchTemplateBtn);
            this.Controls.Add(this.SelectTempBtn);
            this.Controls.Add(this.ResultPictureBox);
            this.Controls.Add(this.TargetPictureBox);
            this.Controls.Add(this.TemplatePictureBox);
            this.Name = "TemplateMatchTestForm";
            this.Text = "TemplateMatchTestForm";
            this.Load += new System.EventHandler(this.TemplateMatchTestForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.TemplatePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TargetPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ResultPictureBox)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
