using Almevan.Shared.UI;

namespace Almevan.Test.Shared
{
    partial class GeneratorsDetail
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneratorsDetail));
            this.flpActions = new System.Windows.Forms.FlowLayoutPanel();
            this.btnOK = new Almevan.Shared.UI.Button();
            this.btnCancel = new Almevan.Shared.UI.Button();
            this.panMain = new System.Windows.Forms.Panel();
            this.flpActions.SuspendLayout();
            this.SuspendLayout();
            // 
            // flpActions
            // 
            this.flpActions.AccessibleName = "flpActions";
            this.flpActions.AutoSize = true;
            this.flpActions.Controls.Add(this.btnOK);
            this.flpActions.Controls.Add(this.btnCancel);
            this.flpActions.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flpActions.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flpActions.Location = new System.Drawing.Point(8, 691);
            this.flpActions.Name = "flpActions";
            this.flpActions.Size = new System.Drawing.Size(992, 31);
            this.flpActions.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.AccessibleName = "btnOk";
            this.btnOK.ButtonStyle = Almevan.Shared.UI.ButtonStyle.Primary;
            this.btnOK.Location = new System.Drawing.Point(917, 8);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 8, 0, 0);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleName = "btnCancel";
            this.btnCancel.Location = new System.Drawing.Point(839, 8);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 8, 0, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panMain
            // 
            this.panMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panMain.Location = new System.Drawing.Point(8, 20);
            this.panMain.Name = "panMain";
            this.panMain.Size = new System.Drawing.Size(992, 671);
            this.panMain.TabIndex = 2;
            // 
            // GeneratorsDetail
            // 
            this.AccessibleName = "VariablesDetail";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1008, 730);
            this.Controls.Add(this.panMain);
            this.Controls.Add(this.flpActions);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "GeneratorsDetail";
            this.Padding = new System.Windows.Forms.Padding(8, 20, 8, 8);
            this.Text = "Edit Variables";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GeneratorsDetail_FormClosing);
            this.flpActions.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Button btnCancel;
        private Button btnOK;
        private System.Windows.Forms.Panel panMain;
        private System.Windows.Forms.FlowLayoutPanel flpActions;
    }
}
