namespace Almevan.Pinpoint
{
    partial class Main
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.panHeader = new System.Windows.Forms.Panel();
            this.panAlmevanServerStatus = new System.Windows.Forms.Panel();
            this.pinpointLogo = new System.Windows.Forms.PictureBox();
            this.panMain = new System.Windows.Forms.Panel();
            this.panHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pinpointLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // panHeader
            // 
            resources.ApplyResources(this.panHeader, "panHeader");
            this.panHeader.BackColor = System.Drawing.Color.White;
            this.panHeader.Controls.Add(this.panAlmevanServerStatus);
            this.panHeader.Controls.Add(this.pinpointLogo);
            this.panHeader.ForeColor = System.Drawing.Color.Black;
            this.panHeader.Name = "panHeader";
            // 
            // panAlmevanServerStatus
            // 
            resources.ApplyResources(this.panAlmevanServerStatus, "panAlmevanServerStatus");
            this.panAlmevanServerStatus.Name = "panAlmevanServerStatus";
            // 
            // pinpointLogo
            // 
            resources.ApplyResources(this.pinpointLogo, "pinpointLogo");
            this.pinpointLogo.Image = global::Almevan.Pinpoint.Properties.Resources.MainLogo;
            this.pinpointLogo.Name = "pinpointLogo";
            this.pinpointLogo.TabStop = false;
            // 
            // panMain
            // 
            resources.ApplyResources(this.panMain, "panMain");
            this.panMain.BackColor = System.Drawing.Color.White;
            this.panMain.Name = "panMain";
            // 
            // Main
            // 
            resources.ApplyResources(this, "$this");
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panMain);
            this.Controls.Add(this.panHeader);
            this.Name = "Main";
            this.UseAutoSizeSetting = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Main_FormClosed);
            this.panHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pinpointLogo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panHeader;
        private System.Windows.Forms.PictureBox pinpointLogo;
        private System.Windows.Forms.Panel panMain;
        private System.Windows.Forms.Panel panAlmevanServerStatus;
    }
}
