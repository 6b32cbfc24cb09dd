namespace Almevan.Shared.UI
{
    partial class ServerCommit
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox chkDisableVersioning;
        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblVersionNumber;
        private Button btnApplyAll;
        private Button btnApply;
        private Button btnCancel;
        private CxRichTextBox txtAddComment;
        private System.Windows.Forms.RadioButton rdbMinorVersion;
        private System.Windows.Forms.RadioButton rdbWithoutVersionning;
        private System.Windows.Forms.RadioButton rdbMajorVersion;
        private System.Windows.Forms.Label lblMajorVersion;
        private System.Windows.Forms.Label lblMinorVersion;
        private Button btnNext;
        private System.Windows.Forms.Label lblAddComment;
        private System.Windows.Forms.ToolTip toolTipManager;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TableLayoutPanel tlpFileInfo;
        private System.Windows.Forms.Panel panMinorVersion;
        private System.Windows.Forms.Panel panMajorVersion;
        private System.Windows.Forms.Panel panWithoutVersionning;
        private System.Windows.Forms.TableLayoutPanel tlpActions;
        private System.Windows.Forms.FlowLayoutPanel flpActions;
        private System.Windows.Forms.Panel panComment;
        private PictureBox pbFileType;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerCommit));
            this.chkDisableVersioning = new System.Windows.Forms.CheckBox();
            this.lblFileName = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblVersionNumber = new System.Windows.Forms.Label();
            this.txtAddComment = new CxRichTextBox();
            this.btnApplyAll = new Button();
            this.btnApply = new Button();
            this.btnCancel = new Button();
            this.lblMajorVersion = new System.Windows.Forms.Label();
            this.lblMinorVersion = new System.Windows.Forms.Label();
            this.rdbWithoutVersionning = new System.Windows.Forms.RadioButton();
            this.rdbMajorVersion = new System.Windows.Forms.RadioButton();
            this.rdbMinorVersion = new System.Windows.Forms.RadioButton();
            this.btnNext = new Button();
            this.lblAddComment = new System.Windows.Forms.Label();
            this.toolTipManager = new System.Windows.Forms.ToolTip(this.components);
            this.lblDescription = new System.Windows.Forms.Label();
            this.tlpFileInfo = new System.Windows.Forms.TableLayoutPanel();
            this.pbFileType = new PictureBox(this.components);
            this.panMinorVersion = new System.Windows.Forms.Panel();
            this.panMajorVersion = new System.Windows.Forms.Panel();
            this.panWithoutVersionning = new System.Windows.Forms.Panel();
            this.tlpActions = new System.Windows.Forms.TableLayoutPanel();
            this.flpActions = new System.Windows.Forms.FlowLayoutPanel();
            this.panComment = new System.Windows.Forms.Panel();
            this.tlpFileInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbFileType)).BeginInit();
            this.panMinorVersion.SuspendLayout();
            this.panMajorVersion.SuspendLayout();
            this.panWithoutVersionning.SuspendLayout();
            this.tlpActions.SuspendLayout();
            this.flpActions.SuspendLayout();
            this.panComment.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkDisableVersioning
            // 
            this.chkDisableVersioning.AccessibleName = "chkDisableVersioning";
            this.chkDisableVersioning.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.chkDisableVersioning.AutoSize = true;
            this.chkDisableVersioning.Location = new System.Drawing.Point(3, 11);
            this.chkDisableVersioning.Margin = new System.Windows.Forms.Padding(3, 8, 0, 0);
            this.chkDisableVersioning.Name = "chkDisableVersioning";
            this.chkDisableVersioning.Size = new System.Drawing.Size(57, 17);
            this.chkDisableVersioning.TabIndex = 9;
            this.chkDisableVersioning.TabStop = false;
            this.chkDisableVersioning.Text = "Disable Versioning";
            this.chkDisableVersioning.UseVisualStyleBackColor = true;
            this.chkDisableVersioning.Visible = false;
            this.chkDisableVersioning.CheckedChanged += new System.EventHandler(this.chkDisableVersioning_CheckedChanged);
            // 
            // lblFileName
            // 
            this.lblFileName.AccessibleName = "lblFileName";
            this.lblFileName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblFileName.AutoSize = true;
            this.tlpFileInfo.SetColumnSpan(this.lblFileName, 2);
            this.lblFileName.Location = new System.Drawing.Point(25, 12);
            this.lblFileName.Margin = new System.Windows.Forms.Padding(3);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(0, 13);
            this.lblFileName.TabIndex = 2;
            // 
            // lblVersion
            // 
            this.lblVersion.AccessibleName = "lblCurrentVersion";
            this.lblVersion.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblVersion.AutoSize = true;
            this.tlpFileInfo.SetColumnSpan(this.lblVersion, 2);
            this.lblVersion.Location = new System.Drawing.Point(3, 33);
            this.lblVersion.Margin = new System.Windows.Forms.Padding(3);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(82, 13);
            this.lblVersion.TabIndex = 3;
            this.lblVersion.Text = "Current Version:";
            // 
            // lblVersionNumber
            // 
            this.lblVersionNumber.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblVersionNumber.AutoSize = true;
            this.lblVersionNumber.Location = new System.Drawing.Point(91, 33);
            this.lblVersionNumber.Margin = new System.Windows.Forms.Padding(3);
            this.lblVersionNumber.Name = "lblVersionNumber";
            this.lblVersionNumber.Size = new System.Drawing.Size(0, 13);
            this.lblVersionNumber.TabIndex = 4;
            // 
            // txtAddComment
            // 
            this.txtAddComment.AccessibleDescription = "";
            this.txtAddComment.AccessibleName = "txtAddComment";
            this.txtAddComment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtAddComment.Enabled = false;
            this.txtAddComment.ForeColor = System.Drawing.Color.Black;
            this.txtAddComment.Location = new System.Drawing.Point(0, 8);
            this.txtAddComment.Margin = new System.Windows.Forms.Padding(0);
            this.txtAddComment.Name = "txtAddComment";
            this.txtAddComment.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.txtAddComment.Size = new System.Drawing.Size(378, 109);
            this.txtAddComment.TabIndex = 8;
            this.txtAddComment.TabStop = false;
            this.txtAddComment.Tag = "";
            this.txtAddComment.Text = "";
            this.txtAddComment.EnabledChanged += new System.EventHandler(this.txtAddComment_EnabledChanged);
            this.txtAddComment.Enter += new System.EventHandler(this.txtAddComment_Enter);
            this.txtAddComment.Leave += new System.EventHandler(this.txtAddComment_Leave);
            // 
            // btnApplyAll
            // 
            this.btnApplyAll.AccessibleName = "btnApplyAll";
            this.btnApplyAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApplyAll.BackColor = System.Drawing.Color.White;
            this.btnApplyAll.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnApplyAll.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnApplyAll.FlatAppearance.BorderSize = 0;
            this.btnApplyAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnApplyAll.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnApplyAll.ForeColor = System.Drawing.Color.White;
            this.btnApplyAll.Location = new System.Drawing.Point(81, 8);
            this.btnApplyAll.Margin = new System.Windows.Forms.Padding(3, 8, 0, 0);
            this.btnApplyAll.Name = "btnApplyAll";
            this.btnApplyAll.Size = new System.Drawing.Size(81, 23);
            this.btnApplyAll.TabIndex = 10;
            this.btnApplyAll.TabStop = false;
            this.btnApplyAll.Text = "Apply to All";
            this.btnApplyAll.UseVisualStyleBackColor = false;
            this.btnApplyAll.Click += new System.EventHandler(this.btnApplyAll_Click);
            // 
            // btnApply
            // 
            this.btnApply.AccessibleName = "btnApply";
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.BackColor = System.Drawing.Color.White;
            this.btnApply.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnApply.ButtonStyle = ButtonStyle.Highlight;
            this.btnApply.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnApply.FlatAppearance.BorderSize = 0;
            this.btnApply.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnApply.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnApply.ForeColor = System.Drawing.Color.White;
            this.btnApply.Location = new System.Drawing.Point(165, 8);
            this.btnApply.Margin = new System.Windows.Forms.Padding(3, 8, 0, 0);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 11;
            this.btnApply.TabStop = false;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = false;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleName = "btnCancel";
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(3, 8);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 8, 0, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblMajorVersion
            // 
            this.lblMajorVersion.AutoSize = true;
            this.lblMajorVersion.Location = new System.Drawing.Point(126, 5);
            this.lblMajorVersion.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.lblMajorVersion.Name = "lblMajorVersion";
            this.lblMajorVersion.Size = new System.Drawing.Size(0, 13);
            this.lblMajorVersion.TabIndex = 21;
            // 
            // lblMinorVersion
            // 
            this.lblMinorVersion.AutoSize = true;
            this.lblMinorVersion.Location = new System.Drawing.Point(126, 13);
            this.lblMinorVersion.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.lblMinorVersion.Name = "lblMinorVersion";
            this.lblMinorVersion.Size = new System.Drawing.Size(0, 13);
            this.lblMinorVersion.TabIndex = 24;
            // 
            // rdbWithoutVersionning
            // 
            this.rdbWithoutVersionning.AccessibleName = "rdbWithoutVersionning";
            this.rdbWithoutVersionning.AutoSize = true;
            this.rdbWithoutVersionning.Checked = true;
            this.rdbWithoutVersionning.FlatAppearance.BorderSize = 0;
            this.rdbWithoutVersionning.Location = new System.Drawing.Point(3, 3);
            this.rdbWithoutVersionning.Margin = new System.Windows.Forms.Padding(28, 12, 0, 0);
            this.rdbWithoutVersionning.Name = "rdbWithoutVersionning";
            this.rdbWithoutVersionning.Size = new System.Drawing.Size(142, 17);
            this.rdbWithoutVersionning.TabIndex = 7;
            this.rdbWithoutVersionning.TabStop = true;
            this.rdbWithoutVersionning.Tag = "2";
            this.rdbWithoutVersionning.Text = "Save Without Versioning";
            this.rdbWithoutVersionning.UseVisualStyleBackColor = true;
            this.rdbWithoutVersionning.CheckedChanged += new System.EventHandler(this.rdbWithoutVersionning_CheckedChanged);
            // 
            // rdbMajorVersion
            // 
            this.rdbMajorVersion.AccessibleDescription = "";
            this.rdbMajorVersion.AccessibleName = "rdbMajorVersion";
            this.rdbMajorVersion.AutoSize = true;
            this.rdbMajorVersion.FlatAppearance.BorderSize = 0;
            this.rdbMajorVersion.Location = new System.Drawing.Point(3, 3);
            this.rdbMajorVersion.Margin = new System.Windows.Forms.Padding(28, 12, 0, 0);
            this.rdbMajorVersion.Name = "rdbMajorVersion";
            this.rdbMajorVersion.Size = new System.Drawing.Size(123, 17);
            this.rdbMajorVersion.TabIndex = 6;
            this.rdbMajorVersion.Tag = "1";
            this.rdbMajorVersion.Text = "Create Major Version";
            this.rdbMajorVersion.UseVisualStyleBackColor = true;
            // 
            // rdbMinorVersion
            // 
            this.rdbMinorVersion.AccessibleName = "rdbMinorVersion";
            this.rdbMinorVersion.AutoSize = true;
            this.rdbMinorVersion.FlatAppearance.BorderSize = 0;
            this.rdbMinorVersion.Location = new System.Drawing.Point(3, 11);
            this.rdbMinorVersion.Margin = new System.Windows.Forms.Padding(28, 12, 0, 0);
            this.rdbMinorVersion.Name = "rdbMinorVersion";
            this.rdbMinorVersion.Size = new System.Drawing.Size(123, 17);
            this.rdbMinorVersion.TabIndex = 5;
            this.rdbMinorVersion.Tag = "0";
            this.rdbMinorVersion.Text = "Create Minor Version";
            this.rdbMinorVersion.UseVisualStyleBackColor = true;
            // 
            // btnNext
            // 
            this.btnNext.AccessibleName = "btnNext";
            this.btnNext.BackColor = System.Drawing.Color.White;
            this.btnNext.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnNext.ButtonStyle = ButtonStyle.Highlight;
            this.btnNext.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnNext.FlatAppearance.BorderSize = 0;
            this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNext.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNext.ForeColor = System.Drawing.Color.White;
            this.btnNext.Location = new System.Drawing.Point(243, 8);
            this.btnNext.Margin = new System.Windows.Forms.Padding(3, 8, 0, 0);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 16;
            this.btnNext.TabStop = false;
            this.btnNext.Text = "Next";
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // lblAddComment
            // 
            this.lblAddComment.AccessibleName = "labelAddComment";
            this.lblAddComment.AutoSize = true;
            this.lblAddComment.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.lblAddComment.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAddComment.ForeColor = System.Drawing.Color.Gray;
            this.lblAddComment.Location = new System.Drawing.Point(5, 13);
            this.lblAddComment.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.lblAddComment.Name = "lblAddComment";
            this.lblAddComment.Size = new System.Drawing.Size(81, 13);
            this.lblAddComment.TabIndex = 19;
            this.lblAddComment.Text = "Add a comment";
            this.lblAddComment.Visible = false;
            this.lblAddComment.Click += new System.EventHandler(this.lblAddComment_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.AccessibleName = "lblDescription";
            this.lblDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblDescription.Location = new System.Drawing.Point(8, 20);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(378, 30);
            this.lblDescription.TabIndex = 25;
            this.lblDescription.Text = "This will create a new version for the document that include all changes since the last version or the document creation.";
            // 
            // tlpFileInfo
            // 
            this.tlpFileInfo.AutoSize = true;
            this.tlpFileInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpFileInfo.ColumnCount = 3;
            this.tlpFileInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpFileInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 66F));
            this.tlpFileInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpFileInfo.Controls.Add(this.pbFileType, 0, 0);
            this.tlpFileInfo.Controls.Add(this.lblFileName, 1, 0);
            this.tlpFileInfo.Controls.Add(this.lblVersion, 0, 1);
            this.tlpFileInfo.Controls.Add(this.lblVersionNumber, 2, 1);
            this.tlpFileInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpFileInfo.Location = new System.Drawing.Point(8, 50);
            this.tlpFileInfo.Name = "tlpFileInfo";
            this.tlpFileInfo.Padding = new System.Windows.Forms.Padding(0, 8, 0, 0);
            this.tlpFileInfo.RowCount = 2;
            this.tlpFileInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpFileInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpFileInfo.Size = new System.Drawing.Size(378, 49);
            this.tlpFileInfo.TabIndex = 26;
            // 
            // pbFileType
            // 
            this.pbFileType.AccessibleName = "pbFileType";
            this.pbFileType.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pbFileType.Location = new System.Drawing.Point(3, 11);
            this.pbFileType.Name = "pbFileType";
            this.pbFileType.Size = new System.Drawing.Size(16, 16);
            this.pbFileType.TabIndex = 5;
            this.pbFileType.TabStop = false;
            this.pbFileType.ToolTipDuration = 1500;
            this.pbFileType.ToolTipText = "";
            // 
            // panMinorVersion
            // 
            this.panMinorVersion.AccessibleName = "panMinorVersion";
            this.panMinorVersion.AutoSize = true;
            this.panMinorVersion.Controls.Add(this.rdbMinorVersion);
            this.panMinorVersion.Controls.Add(this.lblMinorVersion);
            this.panMinorVersion.Dock = System.Windows.Forms.DockStyle.Top;
            this.panMinorVersion.Location = new System.Drawing.Point(8, 99);
            this.panMinorVersion.Name = "panMinorVersion";
            this.panMinorVersion.Padding = new System.Windows.Forms.Padding(0, 8, 0, 0);
            this.panMinorVersion.Size = new System.Drawing.Size(378, 28);
            this.panMinorVersion.TabIndex = 27;
            // 
            // panMajorVersion
            // 
            this.panMajorVersion.AccessibleName = "panMajorVersion";
            this.panMajorVersion.AutoSize = true;
            this.panMajorVersion.Controls.Add(this.rdbMajorVersion);
            this.panMajorVersion.Controls.Add(this.lblMajorVersion);
            this.panMajorVersion.Dock = System.Windows.Forms.DockStyle.Top;
            this.panMajorVersion.Location = new System.Drawing.Point(8, 127);
            this.panMajorVersion.Name = "panMajorVersion";
            this.panMajorVersion.Size = new System.Drawing.Size(378, 20);
            this.panMajorVersion.TabIndex = 28;
            // 
            // panWithoutVersionning
            // 
            this.panWithoutVersionning.AccessibleName = "panWithoutVersionning";
            this.panWithoutVersionning.AutoSize = true;
            this.panWithoutVersionning.Controls.Add(this.rdbWithoutVersionning);
            this.panWithoutVersionning.Dock = System.Windows.Forms.DockStyle.Top;
            this.panWithoutVersionning.Location = new System.Drawing.Point(8, 147);
            this.panWithoutVersionning.Name = "panWithoutVersionning";
            this.panWithoutVersionning.Size = new System.Drawing.Size(378, 20);
            this.panWithoutVersionning.TabIndex = 29;
            // 
            // tlpActions
            // 
            this.tlpActions.AccessibleName = "tlpActions";
            this.tlpActions.AutoSize = true;
            this.tlpActions.ColumnCount = 2;
            this.tlpActions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpActions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpActions.Controls.Add(this.flpActions, 1, 0);
            this.tlpActions.Controls.Add(this.chkDisableVersioning, 0, 0);
            this.tlpActions.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tlpActions.Location = new System.Drawing.Point(8, 284);
            this.tlpActions.Name = "tlpActions";
            this.tlpActions.RowCount = 1;
            this.tlpActions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpActions.Size = new System.Drawing.Size(378, 31);
            this.tlpActions.TabIndex = 30;
            // 
            // flpActions
            // 
            this.flpActions.AccessibleName = "flpActions";
            this.flpActions.AutoSize = true;
            this.flpActions.Controls.Add(this.btnNext);
            this.flpActions.Controls.Add(this.btnApply);
            this.flpActions.Controls.Add(this.btnApplyAll);
            this.flpActions.Controls.Add(this.btnCancel);
            this.flpActions.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flpActions.Location = new System.Drawing.Point(60, 0);
            this.flpActions.Margin = new System.Windows.Forms.Padding(0);
            this.flpActions.Name = "flpActions";
            this.flpActions.Size = new System.Drawing.Size(318, 31);
            this.flpActions.TabIndex = 0;
            this.flpActions.WrapContents = false;
            // 
            // panComment
            // 
            this.panComment.AccessibleName = "panComment";
            this.panComment.Controls.Add(this.lblAddComment);
            this.panComment.Controls.Add(this.txtAddComment);
            this.panComment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panComment.Location = new System.Drawing.Point(8, 167);
            this.panComment.Name = "panComment";
            this.panComment.Padding = new System.Windows.Forms.Padding(0, 8, 0, 0);
            this.panComment.Size = new System.Drawing.Size(378, 117);
            this.panComment.TabIndex = 31;
            // 
            // ServerCommit
            // 
            this.AcceptButton = this.btnApply;
            this.AccessibleName = "ServerCommit";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(394, 323);
            this.Controls.Add(this.panComment);
            this.Controls.Add(this.tlpActions);
            this.Controls.Add(this.panWithoutVersionning);
            this.Controls.Add(this.panMajorVersion);
            this.Controls.Add(this.panMinorVersion);
            this.Controls.Add(this.tlpFileInfo);
            this.Controls.Add(this.lblDescription);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(410, 304);
            this.Name = "ServerCommit";
            this.Padding = new System.Windows.Forms.Padding(8, 20, 8, 8);
            this.tlpFileInfo.ResumeLayout(false);
            this.tlpFileInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbFileType)).EndInit();
            this.panMinorVersion.ResumeLayout(false);
            this.panMinorVersion.PerformLayout();
            this.panMajorVersion.ResumeLayout(false);
            this.panMajorVersion.PerformLayout();
            this.panWithoutVersionning.ResumeLayout(false);
            this.panWithoutVersionning.PerformLayout();
            this.tlpActions.ResumeLayout(false);
            this.tlpActions.PerformLayout();
            this.flpActions.ResumeLayout(false);
            this.panComment.ResumeLayout(false);
            this.panComment.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
