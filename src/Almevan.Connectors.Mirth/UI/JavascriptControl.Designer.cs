namespace Almevan.Connectors.Mirth.UI
{
    partial class JavascriptControl
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.txtCode = new Almevan.Shared.UI.NumberedTextBoxControl();
            this.SuspendLayout();
            // 
            // txtCode
            // 
            this.txtCode.AccessibleName = "txtCode";
            this.txtCode.AllowDrop = true;
            this.txtCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtCode.Location = new System.Drawing.Point(0, 0);
            this.txtCode.Margin = new System.Windows.Forms.Padding(0);
            this.txtCode.Name = "txtCode";
            this.txtCode.ScrollPosition = new System.Drawing.Point(0, 0);
            this.txtCode.SelectionLength = 0;
            this.txtCode.SelectionStart = 0;
            this.txtCode.Size = new System.Drawing.Size(400, 275);
            this.txtCode.TabIndex = 0;
            // 
            // JavascriptControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtCode);
            this.Name = "RuleJavascriptControl";
            this.Size = new System.Drawing.Size(400, 275);
            this.ResumeLayout(false);
        }
        #endregion

        private Almevan.Shared.UI.NumberedTextBoxControl txtCode;
    }
}
