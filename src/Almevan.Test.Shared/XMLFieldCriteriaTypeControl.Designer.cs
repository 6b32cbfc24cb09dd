namespace Almevan.Test.Shared {
    partial class XMLFieldCriteriaTypeControl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                try {
                    ClearXMLFieldCriteriaTypeBindings();
                    btnBrowse.Click -= btnBrowse_Click;
                    txtXPath.TextChanged -= this.txtXPath_TextChanged;

                    if (_xmlFieldCriteriaType != null) {
                        _xmlFieldCriteriaType.PropertyChanged -= xmlFieldCriteriaType_PropertyChanged;
                    }
                    if (_presenter != null) {
                        _presenter.UnregisterView();

                    }
                }
                catch {

                                    }

                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.btnBrowse = new Almevan.Shared.UI.CommonActionButton();
            this.lblTaskPath = new System.Windows.Forms.Label();
            this.txtTaskPath = new System.Windows.Forms.TextBox();
            this.lblXPath = new System.Windows.Forms.Label();
            this.txtXPath = new Telerik.WinControls.UI.RadTextBoxControl();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtXPath)).BeginInit();
            this.SuspendLayout();
            // 
            // btnBrowse
            // 
            this.btnBrowse.AccessibleName = "btnBrowse";
            this.btnBrowse.ActionType = Almevan.Shared.UI.Presentation.CommonActionType.BrowseMin;
            this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowse.Location = new System.Drawing.Point(638, 5);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Padding = new System.Windows.Forms.Padding(3);
            this.btnBrowse.Size = new System.Drawing.Size(22, 20);
            this.btnBrowse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnBrowse.TabIndex = 15;
            this.btnBrowse.TabStop = false;
            this.btnBrowse.ToolTipDuration = 1500;
            this.btnBrowse.Click += btnBrowse_Click;
            // 
            // lblTaskPath
            // 
            this.lblTaskPath.AccessibleName = "lblTaskPath";
            this.lblTaskPath.AutoSize = true;
            this.lblTaskPath.Location = new System.Drawing.Point(6, 9);
            this.lblTaskPath.Name = "lblTaskPath";
            this.lblTaskPath.Size = new System.Drawing.Size(58, 13);
            this.lblTaskPath.TabIndex = 14;
            this.lblTaskPath.Text = "Task path:";
            // 
            // txtTaskPath
            // 
            this.txtTaskPath.AccessibleName = "txtTaskPath";
            this.txtTaskPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTaskPath.Location = new System.Drawing.Point(68, 5);
            this.txtTaskPath.Name = "txtTaskPath";
            this.txtTaskPath.Size = new System.Drawing.Size(561, 20);
            this.txtTaskPath.TabIndex = 13;
            // 
            // lblXPath
            // 
            this.lblXPath.AccessibleName = "lblXPath";
            this.lblXPath.AutoSize = true;
            this.lblXPath.Location = new System.Drawing.Point(22, 35);
            this.lblXPath.Name = "lblXPath";
            this.lblXPath.Size = new System.Drawing.Size(42, 13);
            this.lblXPath.TabIndex = 16;
            this.lblXPath.Text = "X-Path:";
            // 
            // txtXPath
            // 
            this.txtXPath.AccessibleName = "txtXPath";
            this.txtXPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtXPath.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.txtXPath.Location = new System.Drawing.Point(68, 31);
            this.txtXPath.Name = "txtXPath";
            this.txtXPath.Size = new System.Drawing.Size(561, 20);
            this.txtXPath.TabIndex = 17;
            this.txtXPath.ThemeName = "AlmevanTheme";
            this.txtXPath.TextChanged += txtXPath_TextChanged;
            // 
            // XMLFieldCriteriaTypeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.txtXPath);
            this.Controls.Add(this.lblXPath);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.lblTaskPath);
            this.Controls.Add(this.txtTaskPath);
            this.Name = "XMLFieldCriteriaTypeControl";
            this.Size = new System.Drawing.Size(667, 154);
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtXPath)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Almevan.Shared.UI.CommonActionButton btnBrowse;
        private System.Windows.Forms.Label lblTaskPath;
        private System.Windows.Forms.TextBox txtTaskPath;
        private System.Windows.Forms.Label lblXPath;
        private Telerik.WinControls.UI.RadTextBoxControl txtXPath;
    }
}
