namespace Almevan.Shared.UI
{
    partial class PictureBox
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip tipToolTip;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tipToolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
