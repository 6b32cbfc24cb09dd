namespace Almevan.Cloak.Common
{
    partial class WebServiceStatistics
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebServiceStatistics));
            this.btnOk = new Almevan.Shared.UI.Button();
            this.lblNbCalls = new System.Windows.Forms.Label();
            this.lblNbMessageReceived = new System.Windows.Forms.Label();
            this.lblMessageError = new System.Windows.Forms.Label();
            this.lblNbDistinctIds = new System.Windows.Forms.Label();
            this.lblStartTime = new System.Windows.Forms.Label();
            this.txtNbMessageReceived = new System.Windows.Forms.TextBox();
            this.txtNbCalls = new System.Windows.Forms.TextBox();
            this.txtNbMessageError = new System.Windows.Forms.TextBox();
            this.txtNbDistinctIds = new System.Windows.Forms.TextBox();
            this.txtStartTime = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.AccessibleName = "btnOk";
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.BackColor = System.Drawing.Color.White;
            this.btnOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnOk.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOk.ForeColor = System.Drawing.Color.White;
            this.btnOk.Location = new System.Drawing.Point(246, 166);
            this.btnOk.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "Close";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lblNbCalls
            // 
            this.lblNbCalls.AccessibleName = "lblNbCalls";
            this.lblNbCalls.AutoSize = true;
            this.lblNbCalls.Location = new System.Drawing.Point(82, 30);
            this.lblNbCalls.Name = "lblNbCalls";
            this.lblNbCalls.Size = new System.Drawing.Size(49, 13);
            this.lblNbCalls.TabIndex = 1;
            this.lblNbCalls.Text = "Nb Calls:";
            // 
            // lblNbMessageReceived
            // 
            this.lblNbMessageReceived.AccessibleName = "lblNbMessageReceived";
            this.lblNbMessageReceived.AutoSize = true;
            this.lblNbMessageReceived.Location = new System.Drawing.Point(12, 55);
            this.lblNbMessageReceived.Name = "lblNbMessageReceived";
            this.lblNbMessageReceived.Size = new System.Drawing.Size(119, 13);
            this.lblNbMessageReceived.TabIndex = 2;
            this.lblNbMessageReceived.Text = "Nb Message Received:";
            // 
            // lblMessageError
            // 
            this.lblMessageError.AccessibleName = "lblMessageError";
            this.lblMessageError.AutoSize = true;
            this.lblMessageError.Location = new System.Drawing.Point(36, 80);
            this.lblMessageError.Name = "lblMessageError";
            this.lblMessageError.Size = new System.Drawing.Size(95, 13);
            this.lblMessageError.TabIndex = 3;
            this.lblMessageError.Text = "Nb Message Error:";
            // 
            // lblNbDistinctIds
            // 
            this.lblNbDistinctIds.AccessibleName = "lblNbDistinctIds";
            this.lblNbDistinctIds.AutoSize = true;
            this.lblNbDistinctIds.Location = new System.Drawing.Point(52, 105);
            this.lblNbDistinctIds.Name = "lblNbDistinctIds";
            this.lblNbDistinctIds.Size = new System.Drawing.Size(79, 13);
            this.lblNbDistinctIds.TabIndex = 4;
            this.lblNbDistinctIds.Text = "Nb Distinct Ids:";
            // 
            // lblStartTime
            // 
            this.lblStartTime.AccessibleName = "lblStartTime";
            this.lblStartTime.AutoSize = true;
            this.lblStartTime.Location = new System.Drawing.Point(73, 130);
            this.lblStartTime.Name = "lblStartTime";
            this.lblStartTime.Size = new System.Drawing.Size(58, 13);
            this.lblStartTime.TabIndex = 5;
            this.lblStartTime.Text = "Start Time:";
            // 
            // txtNbMessageReceived
            // 
            this.txtNbMessageReceived.AccessibleName = "txtNbMessageReceived";
            this.txtNbMessageReceived.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNbMessageReceived.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtNbMessageReceived.Enabled = false;
            this.txtNbMessageReceived.Location = new System.Drawing.Point(137, 53);
            this.txtNbMessageReceived.Name = "txtNbMessageReceived";
            this.txtNbMessageReceived.Size = new System.Drawing.Size(184, 20);
            this.txtNbMessageReceived.TabIndex = 6;
            // 
            // txtNbCalls
            // 
            this.txtNbCalls.AccessibleName = "txtNbCalls";
            this.txtNbCalls.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNbCalls.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtNbCalls.Enabled = false;
            this.txtNbCalls.Location = new System.Drawing.Point(137, 28);
            this.txtNbCalls.Name = "txtNbCalls";
            this.txtNbCalls.Size = new System.Drawing.Size(184, 20);
            this.txtNbCalls.TabIndex = 7;
            // 
            // txtNbMessageError
            // 
            this.txtNbMessageError.AccessibleName = "txtNbMessageError";
            this.txtNbMessageError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNbMessageError.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtNbMessageError.Enabled = false;
            this.txtNbMessageError.Location = new System.Drawing.Point(137, 78);
            this.txtNbMessageError.Name = "txtNbMessageError";
            this.txtNbMessageError.Size = new System.Drawing.Size(184, 20);
            this.txtNbMessageError.TabIndex = 8;
            // 
            // txtNbDistinctIds
            // 
            this.txtNbDistinctIds.AccessibleName = "txtNbDistinctIds";
            this.txtNbDistinctIds.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNbDistinctIds.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtNbDistinctIds.Enabled = false;
            this.txtNbDistinctIds.Location = new System.Drawing.Point(137, 103);
            this.txtNbDistinctIds.Name = "txtNbDistinctIds";
            this.txtNbDistinctIds.Size = new System.Drawing.Size(184, 20);
            this.txtNbDistinctIds.TabIndex = 9;
            // 
            // txtStartTime
            // 
            this.txtStartTime.AccessibleName = "txtStartTime";
            this.txtStartTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtStartTime.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtStartTime.Enabled = false;
            this.txtStartTime.Location = new System.Drawing.Point(137, 128);
            this.txtStartTime.Name = "txtStartTime";
            this.txtStartTime.Size = new System.Drawing.Size(184, 20);
            this.txtStartTime.TabIndex = 10;
            // 
            // WebServiceStatistics
            // 
            this.AcceptButton = this.btnOk;
            this.AccessibleName = "WebServiceStatistics";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(336, 201);
            this.Controls.Add(this.txtStartTime);
            this.Controls.Add(this.txtNbDistinctIds);
            this.Controls.Add(this.txtNbMessageError);
            this.Controls.Add(this.txtNbCalls);
            this.Controls.Add(this.txtNbMessageReceived);
            this.Controls.Add(this.lblStartTime);
            this.Controls.Add(this.lblNbDistinctIds);
            this.Controls.Add(this.lblMessageError);
            this.Controls.Add(this.lblNbMessageReceived);
            this.Controls.Add(this.lblNbCalls);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(295, 240);
            this.Name = "WebServiceStatistics";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Cloak WebService Statistics";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Almevan.Shared.UI.Button btnOk;
        private System.Windows.Forms.Label lblNbCalls;
        private System.Windows.Forms.Label lblNbMessageReceived;
        private System.Windows.Forms.Label lblMessageError;
        private System.Windows.Forms.Label lblNbDistinctIds;
        private System.Windows.Forms.Label lblStartTime;
        private System.Windows.Forms.TextBox txtNbMessageReceived;
        private System.Windows.Forms.TextBox txtNbCalls;
        private System.Windows.Forms.TextBox txtNbMessageError;
        private System.Windows.Forms.TextBox txtNbDistinctIds;
        private System.Windows.Forms.TextBox txtStartTime;
    }
}
