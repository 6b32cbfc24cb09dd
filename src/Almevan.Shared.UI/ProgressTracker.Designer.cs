using System.Windows.Forms;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Summary description for ProgressTracker.
    /// </summary>
    public partial class ProgressTracker
    {

        #region Fields (1)

        private System.ComponentModel.IContainer components = null;

        #endregion Fields

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panStep = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panStep
            // 
            this.panStep.AccessibleName = "panStep";
            this.panStep.AutoScroll = true;
            this.panStep.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panStep.Location = new System.Drawing.Point(0, 0);
            this.panStep.Name = "panStep";
            this.panStep.Size = new System.Drawing.Size(249, 264);
            this.panStep.TabIndex = 0;
            this.panStep.Paint += new System.Windows.Forms.PaintEventHandler(this.panStep_Paint);
            // 
            // ProgressTracker
            // 
            this.AccessibleName = "ProgressTracker";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panStep);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Name = "ProgressTracker";
            this.Size = new System.Drawing.Size(249, 264);
            this.ResumeLayout(false);
        }
        #endregion

        #region Controls

        private Panel panStep;

        #endregion Controls
    }
}
