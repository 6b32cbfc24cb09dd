using System.Windows.Forms;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Summary description for ProgressTrackerStep.
    /// </summary>
    public partial class ProgressTrackerStep
    {
        #region Fields (3)

        private System.ComponentModel.IContainer components = null;
        private MultipartLabel lblDescription;
        private Label lblName;
        private PictureBox picStatus;

        #endregion Fields

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDescription = new Almevan.Shared.UI.MultipartLabel();
            this.lblName = new System.Windows.Forms.Label();
            this.picStatus = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.AccessibleName = "lblDescription";
            this.lblDescription.Location = new System.Drawing.Point(19, 14);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.lblDescription.NormalFont = new System.Drawing.Font("Arial", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Regular))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription.Size = new System.Drawing.Size(8, 12);
            this.lblDescription.Special1Color = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.lblDescription.Special1Font = new System.Drawing.Font("Arial", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription.Special2Color = System.Drawing.Color.Blue;
            this.lblDescription.Special2Font = new System.Drawing.Font("Arial", 8F);
            this.lblDescription.TabIndex = 3;
            this.lblDescription.Text = " ";
            // 
            // lblName
            // 
            this.lblName.AccessibleName = "lblName";
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblName.Location = new System.Drawing.Point(19, 0);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(59, 14);
            this.lblName.TabIndex = 1;
            this.lblName.Text = "Step Name";
            // 
            // picStatus
            // 
            this.picStatus.AccessibleName = "picStatus";
            this.picStatus.Location = new System.Drawing.Point(0, 0);
            this.picStatus.Margin = new System.Windows.Forms.Padding(0);
            this.picStatus.Name = "picStatus";
            this.picStatus.Size = new System.Drawing.Size(16, 16);
            this.picStatus.TabIndex = 0;
            this.picStatus.TabStop = false;
            // 
            // ProgressTrackerStep
            // 
            this.AccessibleName = "ProgressTrackerStep";
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.picStatus);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(0, 16);
            this.Name = "ProgressTrackerStep";
            this.Size = new System.Drawing.Size(244, 16);
            ((System.ComponentModel.ISupportInitialize)(this.picStatus)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
