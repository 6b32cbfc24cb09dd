namespace Almevan.ApplicationUpdater
{
    partial class Main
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.btnCancel = new Almevan.Shared.UI.Button();
            this.prgProgress = new System.Windows.Forms.ProgressBar();
            this.btnDownload = new Almevan.Shared.UI.Button();
            this.btnInstall = new Almevan.Shared.UI.Button();
            this.flpEntries = new System.Windows.Forms.FlowLayoutPanel();
            this.lblCount = new System.Windows.Forms.Label();
            this.lblDescription1 = new System.Windows.Forms.Label();
            this.lblCurrentUpdateIndice = new System.Windows.Forms.Label();
            this.lblDescription2 = new System.Windows.Forms.Label();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.flpCount = new System.Windows.Forms.FlowLayoutPanel();
            this.flpBottomButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.tlpMain.SuspendLayout();
            this.flpCount.SuspendLayout();
            this.flpBottomButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleName = "btnCancel";
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(3, 8);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 8, 8, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(74, 24);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // prgProgress
            // 
            this.prgProgress.AccessibleName = "prgProgress";
            this.prgProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.prgProgress.Location = new System.Drawing.Point(3, 63);
            this.prgProgress.Margin = new System.Windows.Forms.Padding(0);
            this.prgProgress.Maximum = 1000;
            this.prgProgress.Name = "prgProgress";
            this.prgProgress.Size = new System.Drawing.Size(351, 14);
            this.prgProgress.TabIndex = 1;
            this.prgProgress.Visible = false;
            // 
            // btnDownload
            // 
            this.btnDownload.AccessibleName = "btnDownload";
            this.btnDownload.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnDownload.BackColor = System.Drawing.Color.White;
            this.btnDownload.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnDownload.ButtonStyle = Almevan.Shared.UI.ButtonStyle.Primary;
            this.btnDownload.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnDownload.Enabled = false;
            this.btnDownload.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnDownload.FlatAppearance.BorderSize = 0;
            this.btnDownload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDownload.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDownload.ForeColor = System.Drawing.Color.White;
            this.btnDownload.Location = new System.Drawing.Point(88, 8);
            this.btnDownload.Margin = new System.Windows.Forms.Padding(3, 8, 0, 8);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(74, 24);
            this.btnDownload.TabIndex = 3;
            this.btnDownload.Text = "Download";
            this.btnDownload.UseVisualStyleBackColor = true;
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // btnInstall
            // 
            this.btnInstall.AccessibleName = "btnInstall";
            this.btnInstall.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnInstall.BackColor = System.Drawing.Color.White;
            this.btnInstall.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnInstall.ButtonStyle = Almevan.Shared.UI.ButtonStyle.Primary;
            this.btnInstall.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnInstall.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnInstall.FlatAppearance.BorderSize = 0;
            this.btnInstall.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInstall.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnInstall.ForeColor = System.Drawing.Color.White;
            this.btnInstall.Location = new System.Drawing.Point(165, 8);
            this.btnInstall.Margin = new System.Windows.Forms.Padding(3, 8, 0, 8);
            this.btnInstall.Name = "btnInstall";
            this.btnInstall.Size = new System.Drawing.Size(74, 24);
            this.btnInstall.TabIndex = 3;
            this.btnInstall.Text = "Install";
            this.btnInstall.UseVisualStyleBackColor = true;
            this.btnInstall.Visible = false;
            this.btnInstall.Click += new System.EventHandler(this.btnInstall_Click);
            // 
            // flpEntries
            // 
            this.flpEntries.AccessibleName = "flpEntries";
            this.flpEntries.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.flpEntries.AutoScroll = true;
            this.flpEntries.AutoSize = true;
            this.flpEntries.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpEntries.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpEntries.Location = new System.Drawing.Point(3, 44);
            this.flpEntries.Margin = new System.Windows.Forms.Padding(0);
            this.flpEntries.MaximumSize = new System.Drawing.Size(700, 500);
            this.flpEntries.Name = "flpEntries";
            this.flpEntries.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
            this.flpEntries.Size = new System.Drawing.Size(30, 0);
            this.flpEntries.TabIndex = 5;
            this.flpEntries.WrapContents = false;
            // 
            // lblCount
            // 
            this.lblCount.AccessibleName = "lblCount";
            this.lblCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCount.AutoSize = true;
            this.lblCount.Location = new System.Drawing.Point(22, 0);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(25, 13);
            this.lblCount.TabIndex = 6;
            this.lblCount.Text = "of 2";
            this.lblCount.Visible = false;
            // 
            // lblDescription1
            // 
            this.lblDescription1.AccessibleName = "lblDescription1";
            this.lblDescription1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblDescription1.AutoSize = true;
            this.lblDescription1.Location = new System.Drawing.Point(6, 6);
            this.lblDescription1.Margin = new System.Windows.Forms.Padding(3);
            this.lblDescription1.Name = "lblDescription1";
            this.lblDescription1.Size = new System.Drawing.Size(0, 13);
            this.lblDescription1.TabIndex = 7;
            // 
            // lblCurrentUpdateIndice
            // 
            this.lblCurrentUpdateIndice.AccessibleName = "lblCurrentUpdateIndice";
            this.lblCurrentUpdateIndice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCurrentUpdateIndice.AutoSize = true;
            this.lblCurrentUpdateIndice.Location = new System.Drawing.Point(3, 0);
            this.lblCurrentUpdateIndice.Name = "lblCurrentUpdateIndice";
            this.lblCurrentUpdateIndice.Size = new System.Drawing.Size(13, 13);
            this.lblCurrentUpdateIndice.TabIndex = 8;
            this.lblCurrentUpdateIndice.Text = "1";
            this.lblCurrentUpdateIndice.Visible = false;
            // 
            // lblDescription2
            // 
            this.lblDescription2.AccessibleName = "lblDescription2";
            this.lblDescription2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblDescription2.AutoSize = true;
            this.lblDescription2.Location = new System.Drawing.Point(6, 28);
            this.lblDescription2.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.lblDescription2.Name = "lblDescription2";
            this.lblDescription2.Size = new System.Drawing.Size(0, 13);
            this.lblDescription2.TabIndex = 9;
            // 
            // tlpMain
            // 
            this.tlpMain.AutoSize = true;
            this.tlpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpMain.ColumnCount = 1;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.flpCount, 0, 3);
            this.tlpMain.Controls.Add(this.flpBottomButtons, 0, 5);
            this.tlpMain.Controls.Add(this.prgProgress, 0, 4);
            this.tlpMain.Controls.Add(this.flpEntries, 0, 2);
            this.tlpMain.Controls.Add(this.lblDescription1, 0, 0);
            this.tlpMain.Controls.Add(this.lblDescription2, 0, 1);
            this.tlpMain.Location = new System.Drawing.Point(12, 12);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.Padding = new System.Windows.Forms.Padding(3);
            this.tlpMain.RowCount = 6;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.Size = new System.Drawing.Size(357, 126);
            this.tlpMain.TabIndex = 11;
            // 
            // flpCount
            // 
            this.flpCount.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.flpCount.AutoSize = true;
            this.flpCount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpCount.Controls.Add(this.lblCurrentUpdateIndice);
            this.flpCount.Controls.Add(this.lblCount);
            this.flpCount.Location = new System.Drawing.Point(301, 47);
            this.flpCount.Name = "flpCount";
            this.flpCount.Size = new System.Drawing.Size(50, 13);
            this.flpCount.TabIndex = 0;
            this.flpCount.WrapContents = false;
            // 
            // flpBottomButtons
            // 
            this.flpBottomButtons.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.flpBottomButtons.AutoSize = true;
            this.flpBottomButtons.Controls.Add(this.btnCancel);
            this.flpBottomButtons.Controls.Add(this.btnDownload);
            this.flpBottomButtons.Controls.Add(this.btnInstall);
            this.flpBottomButtons.Location = new System.Drawing.Point(112, 80);
            this.flpBottomButtons.Name = "flpBottomButtons";
            this.flpBottomButtons.Size = new System.Drawing.Size(239, 40);
            this.flpBottomButtons.TabIndex = 12;
            this.flpBottomButtons.WrapContents = false;
            // 
            // Main
            // 
            this.AcceptButton = this.btnDownload;
            this.AccessibleName = "Main";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(401, 173);
            this.Controls.Add(this.tlpMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Main";
            this.Text = "Update";
            this.TopMost = true;
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.flpCount.ResumeLayout(false);
            this.flpCount.PerformLayout();
            this.flpBottomButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Almevan.Shared.UI.Button btnCancel;
        private System.Windows.Forms.ProgressBar prgProgress;
        private Almevan.Shared.UI.Button btnDownload;
        private Almevan.Shared.UI.Button btnInstall;
        private System.Windows.Forms.FlowLayoutPanel flpEntries;
        private System.Windows.Forms.Label lblCount;
        private System.Windows.Forms.Label lblDescription1;
        private System.Windows.Forms.Label lblCurrentUpdateIndice;
        private System.Windows.Forms.Label lblDescription2;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.FlowLayoutPanel flpCount;
        private System.Windows.Forms.FlowLayoutPanel flpBottomButtons;
    }
}
