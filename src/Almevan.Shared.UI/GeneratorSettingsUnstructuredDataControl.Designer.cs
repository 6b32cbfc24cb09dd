namespace Almevan.Shared.UI
{
    partial class GeneratorSettingsUnstructuredDataControl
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneratorSettingsUnstructuredDataControl));
            this.lblInfo = new System.Windows.Forms.Label();
            this.picInfo = new System.Windows.Forms.PictureBox();
            this.tipInfo = new System.Windows.Forms.ToolTip(this.components);
            this.btnVariableFilterPatternEditor = new LinkLabel();
            this.btnDateTimeFormatEditor = new LinkLabel();
            this.chkDecodeFromBase64Format = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.picInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblInfo.ForeColor = System.Drawing.Color.FromArgb(109, 104, 98);
            this.lblInfo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblInfo.Location = new System.Drawing.Point(9, 5);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(328, 30);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "This generator will replace any piece of information found in another message field that is set for de-identification.";
            // 
            // picInfo
            // 
            this.picInfo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.picInfo.Image = Almevan.Shared.UI.Properties.Resources.Info_ToolTip;
            this.picInfo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.picInfo.Location = new System.Drawing.Point(343, 6);
            this.picInfo.Name = "picInfo";
            this.picInfo.Size = new System.Drawing.Size(12, 12);
            this.picInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picInfo.TabIndex = 1;
            this.picInfo.TabStop = false;
            this.tipInfo.SetToolTip(this.picInfo, resources.GetString("picInfo.ToolTip"));
            // 
            // tipInfo
            // 
            this.tipInfo.AutoPopDelay = 32766;
            this.tipInfo.InitialDelay = 500;
            this.tipInfo.ReshowDelay = 100;
            // 
            // btnVariableFilterPatternEditor
            // 
            this.btnVariableFilterPatternEditor.AccessibleName = "btnVariableFilterPatternEditor";
            this.btnVariableFilterPatternEditor.ActiveLinkColor = System.Drawing.Color.FromArgb(144, 180, 62);
            this.btnVariableFilterPatternEditor.AutoSize = true;
            this.btnVariableFilterPatternEditor.DisabledLinkColor = System.Drawing.Color.FromArgb(208, 202, 194);
            this.btnVariableFilterPatternEditor.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnVariableFilterPatternEditor.LinkColor = System.Drawing.Color.FromArgb(22, 116, 178);
            this.btnVariableFilterPatternEditor.Location = new System.Drawing.Point(9, 46);
            this.btnVariableFilterPatternEditor.Name = "btnVariableFilterPatternEditor";
            this.btnVariableFilterPatternEditor.Size = new System.Drawing.Size(107, 13);
            this.btnVariableFilterPatternEditor.TabIndex = 2;
            this.btnVariableFilterPatternEditor.TabStop = true;
            this.btnVariableFilterPatternEditor.Text = "Variable Filter Pattern";
            this.btnVariableFilterPatternEditor.VisitedLinkColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.btnVariableFilterPatternEditor.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnVariableFilterPatternEditor_LinkClicked);
            // 
            // btnDateTimeFormatEditor
            // 
            this.btnDateTimeFormatEditor.AccessibleName = "btnDateTimeFormatEditor";
            this.btnDateTimeFormatEditor.ActiveLinkColor = System.Drawing.Color.FromArgb(144, 180, 62);
            this.btnDateTimeFormatEditor.AutoSize = true;
            this.btnDateTimeFormatEditor.DisabledLinkColor = System.Drawing.Color.FromArgb(208, 202, 194);
            this.btnDateTimeFormatEditor.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnDateTimeFormatEditor.LinkColor = System.Drawing.Color.FromArgb(22, 116, 178);
            this.btnDateTimeFormatEditor.Location = new System.Drawing.Point(9, 68);
            this.btnDateTimeFormatEditor.Name = "btnDateTimeFormatEditor";
            this.btnDateTimeFormatEditor.Size = new System.Drawing.Size(96, 13);
            this.btnDateTimeFormatEditor.TabIndex = 3;
            this.btnDateTimeFormatEditor.TabStop = true;
            this.btnDateTimeFormatEditor.Text = "Date-Time Formats";
            this.btnDateTimeFormatEditor.VisitedLinkColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.btnDateTimeFormatEditor.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnDateTimeFormatEditor_LinkClicked);
            // 
            // chkDecodeFromBase64Format
            // 
            this.chkDecodeFromBase64Format.AutoSize = true;
            this.chkDecodeFromBase64Format.Location = new System.Drawing.Point(12, 96);
            this.chkDecodeFromBase64Format.Name = "chkDecodeFromBase64Format";
            this.chkDecodeFromBase64Format.Size = new System.Drawing.Size(328, 17);
            this.chkDecodeFromBase64Format.TabIndex = 4;
            this.chkDecodeFromBase64Format.Text = "Decode message field from base 64 format before De-Identifying\r\n";
            this.chkDecodeFromBase64Format.UseVisualStyleBackColor = true;
            // 
            // GeneratorSettingsUnstructuredDataControl
            // 
            this.AccessibleName = "GeneratorSettingsUnstructuredDataControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.chkDecodeFromBase64Format);
            this.Controls.Add(this.btnDateTimeFormatEditor);
            this.Controls.Add(this.btnVariableFilterPatternEditor);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.picInfo);
            this.MinimumSize = new System.Drawing.Size(355, 40);
            this.Name = "GeneratorSettingsUnstructuredDataControl";
            this.Padding = new System.Windows.Forms.Padding(6, 5, 5, 5);
            this.Size = new System.Drawing.Size(393, 133);
            ((System.ComponentModel.ISupportInitialize)(this.picInfo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.PictureBox picInfo;
        private System.Windows.Forms.ToolTip tipInfo;
        private LinkLabel btnVariableFilterPatternEditor;
        private LinkLabel btnDateTimeFormatEditor;
        private System.Windows.Forms.CheckBox chkDecodeFromBase64Format;
    }
}
