namespace Almevan.Shared.UI
{
    partial class BaseForm
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseForm));
            this.SuspendLayout();
            // 
            // BaseForm
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(284, 264);
            this.Icon = resources.GetObject("$this.Icon") as System.Drawing.Icon;
            this.MinimizeBox = false;
            this.Name = "BaseForm";
            this.ResumeLayout(false);
        }
    }
}
