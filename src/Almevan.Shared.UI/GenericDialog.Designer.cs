namespace Almevan.Shared.UI
{
    partial class GenericDialog
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelContent;
        private System.Windows.Forms.Panel panelTop;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenericDialog));
            this.panelContent = new System.Windows.Forms.Panel();
            this.panelTop = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.AccessibleName = "panelContent";
            this.panelContent.BackColor = System.Drawing.Color.White;
            this.panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContent.Location = new System.Drawing.Point(0, 20);
            this.panelContent.Margin = new System.Windows.Forms.Padding(0);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new System.Drawing.Size(387, 324);
            this.panelContent.TabIndex = 0;
            // 
            // panelTop
            // 
            this.panelTop.AccessibleName = "panelTop";
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Margin = new System.Windows.Forms.Padding(0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(387, 20);
            this.panelTop.TabIndex = 2;
            // 
            // GenericDialog
            // 
            this.AccessibleName = "GenericDialog";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(387, 344);
            this.Controls.Add(this.panelContent);
            this.Controls.Add(this.panelTop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GenericDialog";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GenericDialog_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.GenericDialog_FormClosed);
            this.ResumeLayout(false);
        }
    }
}
