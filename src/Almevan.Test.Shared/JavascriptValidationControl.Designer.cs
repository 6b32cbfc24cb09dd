namespace Almevan.Test.Shared
{
    partial class JavascriptValidationControl
    {
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.sptMain = new System.Windows.Forms.SplitContainer();
            this.tabControlValidationRules = new Almevan.Shared.UI.TabControl();
            this.tabPageValidationRules = new Almevan.Shared.UI.TabPage();
            this.panResult = new System.Windows.Forms.GroupBox();
            this.txtResult = new Almevan.Shared.UI.CxRichTextBox();
            this.sptMain.Panel1.SuspendLayout();
            this.sptMain.Panel2.SuspendLayout();
            this.sptMain.SuspendLayout();
            this.tabControlValidationRules.SuspendLayout();
            this.panResult.SuspendLayout();
            this.SuspendLayout();
            // 
            // sptMain
            // 
            this.sptMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sptMain.Location = new System.Drawing.Point(0, 0);
            this.sptMain.Name = "sptMain";
            this.sptMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // sptMain.Panel1
            // 
            this.sptMain.Panel1.Controls.Add(this.tabControlValidationRules);
            // 
            // sptMain.Panel2
            // 
            this.sptMain.Panel2.Controls.Add(this.panResult);
            this.sptMain.Size = new System.Drawing.Size(780, 430);
            this.sptMain.SplitterDistance = 213;
            this.sptMain.TabIndex = 0;
            // 
            // tabControlValidationRules
            // 
            this.tabControlValidationRules.BackColor = System.Drawing.SystemColors.Control;
            this.tabControlValidationRules.Controls.Add(this.tabPageValidationRules);
            this.tabControlValidationRules.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlValidationRules.Location = new System.Drawing.Point(0, 0);
            this.tabControlValidationRules.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlValidationRules.Name = "tabControlValidationRules";
            this.tabControlValidationRules.SelectedIndex = 0;
            this.tabControlValidationRules.SelectedTab = this.tabPageValidationRules;
            this.tabControlValidationRules.Size = new System.Drawing.Size(780, 213);
            this.tabControlValidationRules.TabIndex = 0;
            this.tabControlValidationRules.Text = "tabControl1";
            // 
            // tabPageValidationRules
            // 
            this.tabPageValidationRules.BackColor = System.Drawing.Color.White;
            this.tabPageValidationRules.Displayed = true;
            this.tabPageValidationRules.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageValidationRules.ImageIndex = -1;
            this.tabPageValidationRules.IsHighlighted = false;
            this.tabPageValidationRules.Location = new System.Drawing.Point(4, 30);
            this.tabPageValidationRules.Name = "tabPageValidationRules";
            this.tabPageValidationRules.Size = new System.Drawing.Size(772, 179);
            this.tabPageValidationRules.TabIndex = 0;
            this.tabPageValidationRules.Text = "Validation Rules";
            // 
            // panResult
            // 
            this.panResult.Controls.Add(this.txtResult);
            this.panResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panResult.Location = new System.Drawing.Point(0, 0);
            this.panResult.Name = "panResult";
            this.panResult.Size = new System.Drawing.Size(780, 213);
            this.panResult.TabIndex = 0;
            this.panResult.TabStop = false;
            this.panResult.Text = "Result";
            // 
            // txtResult
            // 
            this.txtResult.BackColor = System.Drawing.Color.White;
            this.txtResult.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtResult.Location = new System.Drawing.Point(3, 16);
            this.txtResult.Name = "txtResult";
            this.txtResult.ReadOnly = true;
            this.txtResult.Size = new System.Drawing.Size(774, 194);
            this.txtResult.TabIndex = 0;
            this.txtResult.Text = "";
            // 
            // JavascriptValidationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sptMain);
            this.Name = "JavascriptValidationControl";
            this.Size = new System.Drawing.Size(780, 430);
            this.sptMain.Panel1.ResumeLayout(false);
            this.sptMain.Panel2.ResumeLayout(false);
            this.sptMain.ResumeLayout(false);
            this.tabControlValidationRules.ResumeLayout(false);
            this.panResult.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer sptMain;
        private Almevan.Shared.UI.TabControl tabControlValidationRules;
        private Almevan.Shared.UI.TabPage tabPageValidationRules;
        private System.Windows.Forms.GroupBox panResult;
        private Almevan.Shared.UI.CxRichTextBox txtResult;
    }
}
