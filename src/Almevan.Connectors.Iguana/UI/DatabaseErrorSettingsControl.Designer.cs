namespace Almevan.Connectors.Iguana.UI
{
    partial class DatabaseErrorSettingsControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ckRetry.CheckedChanged -= new System.EventHandler(ckRetry_CheckedChanged);
                ClearDataBindings();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.panOtherwise = new System.Windows.Forms.Panel();
            this.rbStop = new System.Windows.Forms.RadioButton();
            this.rbSkip = new System.Windows.Forms.RadioButton();
            this.lblOtherwise = new System.Windows.Forms.Label();
            this.panRetrySettings = new System.Windows.Forms.Panel();
            this.txtSeconds = new System.Windows.Forms.TextBox();
            this.txtTimes = new System.Windows.Forms.TextBox();
            this.txtMatching = new System.Windows.Forms.TextBox();
            this.lblTimes = new System.Windows.Forms.Label();
            this.lblSeconds = new System.Windows.Forms.Label();
            this.lblAtMost = new System.Windows.Forms.Label();
            this.lblMatching = new System.Windows.Forms.Label();
            this.ckRetry = new System.Windows.Forms.CheckBox();
            this.tlpMain.SuspendLayout();
            this.panOtherwise.SuspendLayout();
            this.panRetrySettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.AccessibleName = "tlpMain";
            this.tlpMain.AutoSize = true;
            this.tlpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.Controls.Add(this.panOtherwise, 0, 2);
            this.tlpMain.Controls.Add(this.panRetrySettings, 1, 1);
            this.tlpMain.Controls.Add(this.ckRetry, 0, 0);
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 3;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tlpMain.Size = new System.Drawing.Size(354, 106);
            this.tlpMain.TabIndex = 0;
            // 
            // panOtherwise
            // 
            this.panOtherwise.AccessibleName = "panOtherwise";
            this.panOtherwise.AutoSize = true;
            this.panOtherwise.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpMain.SetColumnSpan(this.panOtherwise, 2);
            this.panOtherwise.Controls.Add(this.rbStop);
            this.panOtherwise.Controls.Add(this.rbSkip);
            this.panOtherwise.Controls.Add(this.lblOtherwise);
            this.panOtherwise.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panOtherwise.Location = new System.Drawing.Point(0, 79);
            this.panOtherwise.Margin = new System.Windows.Forms.Padding(0);
            this.panOtherwise.Name = "panOtherwise";
            this.panOtherwise.Size = new System.Drawing.Size(354, 27);
            this.panOtherwise.TabIndex = 0;
            // 
            // rbStop
            // 
            this.rbStop.AccessibleName = "rbStop";
            this.rbStop.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rbStop.AutoSize = true;
            this.rbStop.Location = new System.Drawing.Point(159, 3);
            this.rbStop.Name = "rbStop";
            this.rbStop.Size = new System.Drawing.Size(86, 17);
            this.rbStop.TabIndex = 2;
            this.rbStop.TabStop = true;
            this.rbStop.Text = "stop channel";
            this.rbStop.UseVisualStyleBackColor = true;
            // 
            // rbSkip
            // 
            this.rbSkip.AccessibleName = "rbSkip";
            this.rbSkip.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rbSkip.AutoSize = true;
            this.rbSkip.Location = new System.Drawing.Point(60, 3);
            this.rbSkip.Name = "rbSkip";
            this.rbSkip.Size = new System.Drawing.Size(101, 17);
            this.rbSkip.TabIndex = 1;
            this.rbSkip.TabStop = true;
            this.rbSkip.Text = "skip message or";
            this.rbSkip.UseVisualStyleBackColor = true;
            // 
            // lblOtherwise
            // 
            this.lblOtherwise.AccessibleName = "lblOtherwise";
            this.lblOtherwise.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblOtherwise.AutoSize = true;
            this.lblOtherwise.Location = new System.Drawing.Point(0, 5);
            this.lblOtherwise.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblOtherwise.Name = "lblOtherwise";
            this.lblOtherwise.Size = new System.Drawing.Size(54, 13);
            this.lblOtherwise.TabIndex = 0;
            this.lblOtherwise.Text = "Otherwise";
            // 
            // panRetrySettings
            // 
            this.panRetrySettings.AccessibleName = "panRetrySettings";
            this.panRetrySettings.AutoSize = true;
            this.panRetrySettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panRetrySettings.Controls.Add(this.txtSeconds);
            this.panRetrySettings.Controls.Add(this.txtTimes);
            this.panRetrySettings.Controls.Add(this.txtMatching);
            this.panRetrySettings.Controls.Add(this.lblTimes);
            this.panRetrySettings.Controls.Add(this.lblSeconds);
            this.panRetrySettings.Controls.Add(this.lblAtMost);
            this.panRetrySettings.Controls.Add(this.lblMatching);
            this.panRetrySettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panRetrySettings.Location = new System.Drawing.Point(20, 27);
            this.panRetrySettings.Margin = new System.Windows.Forms.Padding(0);
            this.panRetrySettings.Name = "panRetrySettings";
            this.panRetrySettings.Size = new System.Drawing.Size(334, 52);
            this.panRetrySettings.TabIndex = 1;
            // 
            // txtSeconds
            // 
            this.txtSeconds.AccessibleName = "txtSeconds";
            this.txtSeconds.Location = new System.Drawing.Point(184, 29);
            this.txtSeconds.Name = "txtSeconds";
            this.txtSeconds.Size = new System.Drawing.Size(40, 20);
            this.txtSeconds.TabIndex = 6;
            // 
            // txtTimes
            // 
            this.txtTimes.AccessibleName = "txtTimes";
            this.txtTimes.Location = new System.Drawing.Point(50, 29);
            this.txtTimes.Name = "txtTimes";
            this.txtTimes.Size = new System.Drawing.Size(40, 20);
            this.txtTimes.TabIndex = 5;
            // 
            // txtMatching
            // 
            this.txtMatching.AccessibleName = "txtMatching";
            this.txtMatching.Location = new System.Drawing.Point(59, 3);
            this.txtMatching.Name = "txtMatching";
            this.txtMatching.Size = new System.Drawing.Size(201, 20);
            this.txtMatching.TabIndex = 4;
            // 
            // lblTimes
            // 
            this.lblTimes.AccessibleName = "lblTimes";
            this.lblTimes.AutoSize = true;
            this.lblTimes.Location = new System.Drawing.Point(96, 32);
            this.lblTimes.Name = "lblTimes";
            this.lblTimes.Size = new System.Drawing.Size(82, 13);
            this.lblTimes.TabIndex = 3;
            this.lblTimes.Text = "time(s), delaying";
            // 
            // lblSeconds
            // 
            this.lblSeconds.AccessibleName = "lblSeconds";
            this.lblSeconds.AutoSize = true;
            this.lblSeconds.Location = new System.Drawing.Point(229, 32);
            this.lblSeconds.Name = "lblSeconds";
            this.lblSeconds.Size = new System.Drawing.Size(102, 13);
            this.lblSeconds.TabIndex = 2;
            this.lblSeconds.Text = "second(s) each time";
            // 
            // lblAtMost
            // 
            this.lblAtMost.AccessibleName = "lblAtMost";
            this.lblAtMost.AutoSize = true;
            this.lblAtMost.Location = new System.Drawing.Point(3, 32);
            this.lblAtMost.Name = "lblAtMost";
            this.lblAtMost.Size = new System.Drawing.Size(41, 13);
            this.lblAtMost.TabIndex = 1;
            this.lblAtMost.Text = "at most";
            // 
            // lblMatching
            // 
            this.lblMatching.AccessibleName = "lblMatching";
            this.lblMatching.AutoSize = true;
            this.lblMatching.Location = new System.Drawing.Point(3, 6);
            this.lblMatching.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblMatching.Name = "lblMatching";
            this.lblMatching.Size = new System.Drawing.Size(50, 13);
            this.lblMatching.TabIndex = 0;
            this.lblMatching.Text = "matching";
            // 
            // ckRetry
            // 
            this.ckRetry.AccessibleName = "ckRetry";
            this.ckRetry.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ckRetry.AutoSize = true;
            this.tlpMain.SetColumnSpan(this.ckRetry, 2);
            this.ckRetry.Location = new System.Drawing.Point(3, 5);
            this.ckRetry.Name = "ckRetry";
            this.ckRetry.Size = new System.Drawing.Size(195, 17);
            this.ckRetry.TabIndex = 2;
            this.ckRetry.Text = "Retry after non-fatal database errors";
            this.ckRetry.UseVisualStyleBackColor = true;
            this.ckRetry.CheckedChanged += new System.EventHandler(this.ckRetry_CheckedChanged);
            // 
            // DatabaseErrorSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpMain);
            this.Name = "DatabaseErrorSettingsControl";
            this.Size = new System.Drawing.Size(357, 109);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.panOtherwise.ResumeLayout(false);
            this.panOtherwise.PerformLayout();
            this.panRetrySettings.ResumeLayout(false);
            this.panRetrySettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.Panel panOtherwise;
        private System.Windows.Forms.Panel panRetrySettings;
        private System.Windows.Forms.TextBox txtSeconds;
        private System.Windows.Forms.TextBox txtTimes;
        private System.Windows.Forms.TextBox txtMatching;
        private System.Windows.Forms.Label lblTimes;
        private System.Windows.Forms.Label lblSeconds;
        private System.Windows.Forms.Label lblAtMost;
        private System.Windows.Forms.Label lblMatching;
        private System.Windows.Forms.CheckBox ckRetry;
        private System.Windows.Forms.RadioButton rbStop;
        private System.Windows.Forms.RadioButton rbSkip;
        private System.Windows.Forms.Label lblOtherwise;
    }
}
