/*
 * Lays out the channel tasks strip: a top-docked, auto-sizing, non-wrapping flow panel with a
 * caption label followed by the filter and transformer links. Each link is wired to its click
 * handler, and Dispose detaches those two handlers before it releases the component container.
 */
namespace Almevan.Connectors.Mirth.UI
{
    partial class ChannelTasks
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unhooks the handlers attached in InitializeComponent so the links stop calling
                // back into a disposed control.
                lnkFilter.LinkClicked -= lnkFilter_LinkClicked;
                lnkTransformer.LinkClicked -= lnkTransformer_LinkClicked;
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.flpChannelTasks = new System.Windows.Forms.FlowLayoutPanel();
            this.lblChannelTasks = new System.Windows.Forms.Label();
            this.lnkFilter = new System.Windows.Forms.LinkLabel();
            this.lnkTransformer = new System.Windows.Forms.LinkLabel();
            this.flpChannelTasks.SuspendLayout();
            this.SuspendLayout();
            // 
            // flpChannelTasks
            // 
            this.flpChannelTasks.AutoSize = true;
            this.flpChannelTasks.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpChannelTasks.Controls.Add(this.lblChannelTasks);
            this.flpChannelTasks.Controls.Add(this.lnkFilter);
            this.flpChannelTasks.Controls.Add(this.lnkTransformer);
            this.flpChannelTasks.Dock = System.Windows.Forms.DockStyle.Top;
            this.flpChannelTasks.Location = new System.Drawing.Point(0, 0);
            this.flpChannelTasks.Name = "flpChannelTasks";
            this.flpChannelTasks.Size = new System.Drawing.Size(288, 13);
            this.flpChannelTasks.TabIndex = 7;
            this.flpChannelTasks.WrapContents = false;
            // 
            // lblChannelTasks
            // 
            this.lblChannelTasks.AutoSize = true;
            this.lblChannelTasks.Location = new System.Drawing.Point(3, 0);
            this.lblChannelTasks.Name = "lblChannelTasks";
            this.lblChannelTasks.Size = new System.Drawing.Size(81, 13);
            this.lblChannelTasks.TabIndex = 0;
            this.lblChannelTasks.Text = "Channel Tasks:";
            // 
            // lnkFilter
            // 
            this.lnkFilter.AutoSize = true;
            this.lnkFilter.Location = new System.Drawing.Point(90, 0);
            this.lnkFilter.Name = "lnkFilter";
            this.lnkFilter.Size = new System.Drawing.Size(55, 13);
            this.lnkFilter.TabIndex = 1;
            this.lnkFilter.TabStop = true;
            this.lnkFilter.Text = "View Filter";
            this.lnkFilter.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkFilter_LinkClicked);
            // 
            // lnkTransformer
            // 
            this.lnkTransformer.AutoSize = true;
            this.lnkTransformer.Location = new System.Drawing.Point(151, 0);
            this.lnkTransformer.Name = "lnkTransformer";
            this.lnkTransformer.Size = new System.Drawing.Size(89, 13);
            this.lnkTransformer.TabIndex = 2;
            this.lnkTransformer.TabStop = true;
            this.lnkTransformer.Text = "View Transformer";
            this.lnkTransformer.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkTransformer_LinkClicked);
            // 
            // ChannelTasks
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.flpChannelTasks);
            this.Name = "ChannelTasks";
            this.Size = new System.Drawing.Size(288, 22);
            this.flpChannelTasks.ResumeLayout(false);
            this.flpChannelTasks.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flpChannelTasks;
        private System.Windows.Forms.Label lblChannelTasks;
        private System.Windows.Forms.LinkLabel lnkFilter;
        private System.Windows.Forms.LinkLabel lnkTransformer;
    }
}
