namespace Almevan.Shared.HL7.UI
{
    partial class MessageGeneratorOptionsControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl = new Almevan.Shared.UI.TabControl();
            this.tabPageReferenceSpecification = new Almevan.Shared.UI.TabPage();
            this.tabPageSettings = new Almevan.Shared.UI.TabPage();
            this.cboEncoding = new Almevan.Shared.UI.CxComboBox();
            this.lblEncoding = new System.Windows.Forms.Label();
            this.ckGenerateValueOnEmptyField = new System.Windows.Forms.CheckBox();
            this.btnCancel = new Almevan.Shared.UI.Button();
            this.btnOK = new Almevan.Shared.UI.Button();
            this.tipToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl.SuspendLayout();
            this.tabPageSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.AccessibleName = "tabControl";
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tabPageReferenceSpecification);
            this.tabControl.Controls.Add(this.tabPageSettings);
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.SelectedTab = this.tabPageReferenceSpecification;
            this.tabControl.Size = new System.Drawing.Size(584, 302);
            this.tabControl.TabIndex = 0;
            this.tabControl.Text = "tabControl1";
            // 
            // tabPageReferenceSpecification
            // 
            this.tabPageReferenceSpecification.AccessibleName = "tabPageReferenceSpecification";
            this.tabPageReferenceSpecification.BackColor = System.Drawing.Color.White;
            this.tabPageReferenceSpecification.Displayed = true;
            this.tabPageReferenceSpecification.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageReferenceSpecification.ImageIndex = -1;
            this.tabPageReferenceSpecification.IsHighlighted = false;
            this.tabPageReferenceSpecification.Location = new System.Drawing.Point(4, 30);
            this.tabPageReferenceSpecification.Name = "tabPageReferenceSpecification";
            this.tabPageReferenceSpecification.Size = new System.Drawing.Size(576, 268);
            this.tabPageReferenceSpecification.TabIndex = 0;
            this.tabPageReferenceSpecification.Text = "Reference Profile";
            // 
            // tabPageSettings
            // 
            this.tabPageSettings.AccessibleName = "tabPageSettings";
            this.tabPageSettings.BackColor = System.Drawing.Color.White;
            this.tabPageSettings.Controls.Add(this.cboEncoding);
            this.tabPageSettings.Controls.Add(this.lblEncoding);
            this.tabPageSettings.Controls.Add(this.ckGenerateValueOnEmptyField);
            this.tabPageSettings.Displayed = true;
            this.tabPageSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageSettings.ImageIndex = -1;
            this.tabPageSettings.IsHighlighted = false;
            this.tabPageSettings.Location = new System.Drawing.Point(4, 30);
            this.tabPageSettings.Name = "tabPageSettings";
            this.tabPageSettings.Size = new System.Drawing.Size(576, 268);
            this.tabPageSettings.TabIndex = 1;
            this.tabPageSettings.Text = "Settings";
            // 
            // cboEncoding
            // 
            this.cboEncoding.AccessibleName = "cboEncoding";
            this.cboEncoding.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboEncoding.FormattingEnabled = true;
            this.cboEncoding.Location = new System.Drawing.Point(91, 13);
            this.cboEncoding.Name = "cboEncoding";
            this.cboEncoding.Size = new System.Drawing.Size(121, 21);
            this.cboEncoding.TabIndex = 2;
            this.tipToolTip.SetToolTip(this.cboEncoding, "Select the required file encoding. Or type any encoding name/codepage and press [" +
        "Enter]");
            this.cboEncoding.SelectedValueChanged += new System.EventHandler(this.cboEncoding_SelectedValueChanged);
            this.cboEncoding.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cboEncoding_KeyUp);
            // 
            // lblEncoding
            // 
            this.lblEncoding.AccessibleName = "lblEncoding";
            this.lblEncoding.AutoSize = true;
            this.lblEncoding.Location = new System.Drawing.Point(15, 16);
            this.lblEncoding.Name = "lblEncoding";
            this.lblEncoding.Size = new System.Drawing.Size(70, 13);
            this.lblEncoding.TabIndex = 1;
            this.lblEncoding.Text = "File encoding";
            // 
            // ckGenerateValueOnEmptyField
            // 
            this.ckGenerateValueOnEmptyField.AccessibleName = "ckGenerateValueIfEmpty";
            this.ckGenerateValueOnEmptyField.AutoSize = true;
            this.ckGenerateValueOnEmptyField.Location = new System.Drawing.Point(18, 50);
            this.ckGenerateValueOnEmptyField.Name = "ckGenerateValueOnEmptyField";
            this.ckGenerateValueOnEmptyField.Size = new System.Drawing.Size(177, 17);
            this.ckGenerateValueOnEmptyField.TabIndex = 0;
            this.ckGenerateValueOnEmptyField.Text = "Generate values for empty fields";
            this.tipToolTip.SetToolTip(this.ckGenerateValueOnEmptyField, "If checked, the Field/Data-Type generators will add new values for empty fields, " +
        "components or sub-components. If unchecked, empty fields won\'t be replaced with " +
        "new values.");
            this.ckGenerateValueOnEmptyField.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleName = "btnCancel";
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(420, 310);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.AccessibleName = "btnOK";
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.ButtonStyle = Almevan.Shared.UI.ButtonStyle.Default;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(501, 310);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 3, 8, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // tipToolTip
            // 
            this.tipToolTip.AutoPopDelay = 10000;
            this.tipToolTip.InitialDelay = 500;
            this.tipToolTip.ReshowDelay = 100;
            // 
            // MessageGeneratorOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tabControl);
            this.Name = "MessageGeneratorOptionsControl";
            this.Size = new System.Drawing.Size(584, 341);
            this.tabControl.ResumeLayout(false);
            this.tabPageSettings.ResumeLayout(false);
            this.tabPageSettings.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        
        private Almevan.Shared.UI.TabControl tabControl;
        private Almevan.Shared.UI.Button btnCancel;
        private Almevan.Shared.UI.Button btnOK;
        private Almevan.Shared.UI.TabPage tabPageReferenceSpecification;
        private Almevan.Shared.UI.TabPage tabPageSettings;
        private System.Windows.Forms.CheckBox ckGenerateValueOnEmptyField;
        private System.Windows.Forms.ToolTip tipToolTip;
        private System.Windows.Forms.Label lblEncoding;
        private Almevan.Shared.UI.CxComboBox cboEncoding;
    }
}
