namespace Almevan.Test.Shared
{
    partial class HttpRequestResultValidationControl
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
            this.lblExpectedStatusCode = new System.Windows.Forms.Label();
            this.cboExpectedStatusCode = new Almevan.Shared.UI.CxComboBox();
            this.SuspendLayout();
            // 
            // lblExpectedStatusCode
            // 
            this.lblExpectedStatusCode.AutoSize = true;
            this.lblExpectedStatusCode.Location = new System.Drawing.Point(8, 16);
            this.lblExpectedStatusCode.Margin = new System.Windows.Forms.Padding(8, 8, 3, 0);
            this.lblExpectedStatusCode.Name = "lblExpectedStatusCode";
            this.lblExpectedStatusCode.Size = new System.Drawing.Size(164, 13);
            this.lblExpectedStatusCode.TabIndex = 0;
            this.lblExpectedStatusCode.Text = "Expected Response Status Code";
            // 
            // cboExpectedStatusCode
            // 
            this.cboExpectedStatusCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboExpectedStatusCode.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboExpectedStatusCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboExpectedStatusCode.FormattingEnabled = true;
            this.cboExpectedStatusCode.Location = new System.Drawing.Point(178, 13);
            this.cboExpectedStatusCode.MaximumSize = new System.Drawing.Size(290, 0);
            this.cboExpectedStatusCode.Name = "cboExpectedStatusCode";
            this.cboExpectedStatusCode.Size = new System.Drawing.Size(290, 21);
            this.cboExpectedStatusCode.TabIndex = 1;
            this.cboExpectedStatusCode.SelectedValueChanged += new System.EventHandler(this.cboExpectedStatusCode_SelectedValueChanged);
            // 
            // HttpRequestResultValidationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.cboExpectedStatusCode);
            this.Controls.Add(this.lblExpectedStatusCode);
            this.Name = "HttpRequestResultValidationControl";
            this.Size = new System.Drawing.Size(478, 56);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblExpectedStatusCode;
        private Almevan.Shared.UI.CxComboBox cboExpectedStatusCode;
    }
}
