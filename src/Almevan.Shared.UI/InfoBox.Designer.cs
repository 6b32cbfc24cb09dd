namespace Almevan.Shared.UI
{
    partial class InfoBox
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.rtbInfo = new CxRichTextBox();
            this.picClose = new System.Windows.Forms.PictureBox();
            this.picTipIcon = new System.Windows.Forms.PictureBox();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.panText = new System.Windows.Forms.Panel();
            this.tcPreventIBeam = new TransparentControl();
            ((System.ComponentModel.ISupportInitialize)(this.picClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTipIcon)).BeginInit();
            this.tlpMain.SuspendLayout();
            this.panText.SuspendLayout();
            this.SuspendLayout();
            // 
            // rtbInfo
            // 
            this.rtbInfo.BackColor = System.Drawing.Color.FromArgb(255, 236, 129);
            this.rtbInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbInfo.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.rtbInfo.Location = new System.Drawing.Point(3, 6);
            this.rtbInfo.Margin = new System.Windows.Forms.Padding(3, 8, 3, 6);
            this.rtbInfo.Name = "rtbInfo";
            this.rtbInfo.ReadOnly = true;
            this.rtbInfo.Size = new System.Drawing.Size(159, 32);
            this.rtbInfo.TabIndex = 1;
            this.rtbInfo.TabStop = false;
            this.rtbInfo.Text = "";
            // 
            // picClose
            // 
            this.picClose.AccessibleName = "pbClose";
            this.picClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.picClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picClose.ErrorImage = null;
            this.picClose.Image = Almevan.Shared.UI.Properties.Resources.InformationBox_Close;
            this.picClose.InitialImage = null;
            this.picClose.Location = new System.Drawing.Point(191, 3);
            this.picClose.Name = "picClose";
            this.picClose.Padding = new System.Windows.Forms.Padding(5, 5, 5, 8);
            this.picClose.Size = new System.Drawing.Size(18, 21);
            this.picClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picClose.TabIndex = 0;
            this.picClose.TabStop = false;
            this.picClose.Click += new System.EventHandler(this.picClose_Click);
            // 
            // picTipIcon
            // 
            this.picTipIcon.ErrorImage = null;
            this.picTipIcon.Image = Almevan.Shared.UI.Properties.Resources.InformationBox_Icon;
            this.picTipIcon.InitialImage = null;
            this.picTipIcon.Location = new System.Drawing.Point(0, 0);
            this.picTipIcon.Margin = new System.Windows.Forms.Padding(0);
            this.picTipIcon.Name = "picTipIcon";
            this.picTipIcon.Padding = new System.Windows.Forms.Padding(5, 5, 2, 5);
            this.picTipIcon.Size = new System.Drawing.Size(23, 26);
            this.picTipIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picTipIcon.TabIndex = 1;
            this.picTipIcon.TabStop = false;
            // 
            // tlpMain
            // 
            this.tlpMain.AutoSize = true;
            this.tlpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpMain.ColumnCount = 3;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.Controls.Add(this.picClose, 2, 0);
            this.tlpMain.Controls.Add(this.panText, 1, 0);
            this.tlpMain.Controls.Add(this.picTipIcon, 0, 0);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 1;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 132F));
            this.tlpMain.Size = new System.Drawing.Size(212, 44);
            this.tlpMain.TabIndex = 2;
            // 
            // panText
            // 
            this.panText.AutoSize = true;
            this.panText.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panText.Controls.Add(this.tcPreventIBeam);
            this.panText.Controls.Add(this.rtbInfo);
            this.panText.Dock = System.Windows.Forms.DockStyle.Top;
            this.panText.Location = new System.Drawing.Point(23, 0);
            this.panText.Margin = new System.Windows.Forms.Padding(0);
            this.panText.Name = "panText";
            this.panText.Size = new System.Drawing.Size(165, 44);
            this.panText.TabIndex = 3;
            // 
            // tcPreventIBeam
            // 
            this.tcPreventIBeam.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcPreventIBeam.Location = new System.Drawing.Point(0, 0);
            this.tcPreventIBeam.Name = "tcPreventIBeam";
            this.tcPreventIBeam.Size = new System.Drawing.Size(165, 44);
            this.tcPreventIBeam.TabIndex = 2;
            // 
            // InfoBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.FromArgb(255, 236, 129);
            this.Controls.Add(this.tlpMain);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "InfoBox";
            this.Size = new System.Drawing.Size(212, 44);
            ((System.ComponentModel.ISupportInitialize)(this.picClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTipIcon)).EndInit();
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.panText.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox picClose;
        private System.Windows.Forms.PictureBox picTipIcon;
        private CxRichTextBox rtbInfo;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.Panel panText;
        private TransparentControl tcPreventIBeam;
    }
}
