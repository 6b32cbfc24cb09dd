namespace Almevan.Shared.UI
{
    partial class HeaderPanel
    {
        private System.ComponentModel.IContainer components;
        private HeaderLabel headerLabel;

        private void InitializeComponent()
        {
            this.headerLabel = new HeaderLabel();
            this.SuspendLayout();
            // 
            // headerLabel
            // 
            this.headerLabel.BackColor = System.Drawing.Color.FromArgb(22, 116, 178);
            this.headerLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerLabel.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold);
            this.headerLabel.ForeColor = System.Drawing.Color.White;
            this.headerLabel.Location = new System.Drawing.Point(0, 0);
            this.headerLabel.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.headerLabel.Name = "headerLabel";
            this.headerLabel.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.headerLabel.Size = new System.Drawing.Size(144, 30);
            this.headerLabel.TabIndex = 2;
            this.headerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // HeaderPanel
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.headerLabel);
            this.Name = "HeaderPanel";
            this.Size = new System.Drawing.Size(144, 208);
            this.ResumeLayout(false);
        }
    }
}
