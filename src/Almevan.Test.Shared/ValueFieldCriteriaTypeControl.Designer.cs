namespace Almevan.Test.Shared
{
    partial class ValueFieldCriteriaTypeControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnBrowse = new Almevan.Shared.UI.CommonActionButton();
            this.lblTaskPath = new System.Windows.Forms.Label();
            this.txtTaskPath = new System.Windows.Forms.TextBox();
            this.ckUseAck = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowse)).BeginInit();
            this.SuspendLayout();
            // 
            // btnBrowse
            // 
            this.btnBrowse.AccessibleName = "btnBrowse";
            this.btnBrowse.ActionType = Almevan.Shared.UI.Presentation.CommonActionType.MoreNavigation;
            this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowse.Location = new System.Drawing.Point(405, 3);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Padding = new System.Windows.Forms.Padding(3);
            this.btnBrowse.Size = new System.Drawing.Size(22, 20);
            this.btnBrowse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnBrowse.TabIndex = 18;
            this.btnBrowse.TabStop = false;
            this.btnBrowse.ToolTipDuration = 1500;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblTaskPath
            // 
            this.lblTaskPath.AccessibleName = "lblTaskPath";
            this.lblTaskPath.AutoSize = true;
            this.lblTaskPath.Location = new System.Drawing.Point(3, 7);
            this.lblTaskPath.Name = "lblTaskPath";
            this.lblTaskPath.Size = new System.Drawing.Size(58, 13);
            this.lblTaskPath.TabIndex = 17;
            this.lblTaskPath.Text = "Task path:";
            // 
            // txtTaskPath
            // 
            this.txtTaskPath.AccessibleName = "txtTaskPath";
            this.txtTaskPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTaskPath.Location = new System.Drawing.Point(63, 3);
            this.txtTaskPath.Name = "txtTaskPath";
            this.txtTaskPath.Size = new System.Drawing.Size(336, 20);
            this.txtTaskPath.TabIndex = 16;
            // 
            // ckUseAck
            // 
            this.ckUseAck.AutoSize = true;
            this.ckUseAck.Location = new System.Drawing.Point(63, 29);
            this.ckUseAck.Name = "ckUseAck";
            this.ckUseAck.Size = new System.Drawing.Size(69, 17);
            this.ckUseAck.TabIndex = 19;
            this.ckUseAck.Text = "Use ACK";
            this.ckUseAck.UseVisualStyleBackColor = true;
            // 
            // ValueFieldCriteriaTypeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.ckUseAck);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.lblTaskPath);
            this.Controls.Add(this.txtTaskPath);
            this.Name = "ValueFieldCriteriaTypeControl";
            this.Size = new System.Drawing.Size(430, 50);
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowse)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Almevan.Shared.UI.CommonActionButton btnBrowse;
        private System.Windows.Forms.Label lblTaskPath;
        private System.Windows.Forms.TextBox txtTaskPath;
        private System.Windows.Forms.CheckBox ckUseAck;
    }
}
