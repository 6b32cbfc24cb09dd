namespace Almevan.Shared.UI
{
    partial class TableImportSQLControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panSQL;

        private void InitializeComponent()
        {
            this.panSQL = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panSQL
            // 
            this.panSQL.AccessibleName = "panSQL";
            this.panSQL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panSQL.Location = new System.Drawing.Point(0, 0);
            this.panSQL.Margin = new System.Windows.Forms.Padding(0);
            this.panSQL.Name = "panSQL";
            this.panSQL.Size = new System.Drawing.Size(380, 170);
            this.panSQL.TabIndex = 0;
            // 
            // TableImportSQLControl
            // 
            this.AccessibleName = "TableImportSQLControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panSQL);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "TableImportSQLControl";
            this.Size = new System.Drawing.Size(380, 170);
            this.ResumeLayout(false);
        }
    }
}
