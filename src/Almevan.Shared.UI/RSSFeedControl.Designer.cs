using System.Windows.Forms;

using Almevan.Shared.UI.Util;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Summary description for RSSFeedControl.
    /// </summary>
    partial class RSSFeedControl
    {
        #region Fields (5)

        private System.ComponentModel.IContainer components = null;
        private TabControl tabRSSFeed;
        private TabPage tabRSSFeedPage;
        private Panel panItems;
        private PictureBox picWaitIcon;
        private PictureBox picRefresh;

        #endregion Fields

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RSSFeedControl));
            this.tabRSSFeed = new TabControl();
            this.tabRSSFeedPage = new TabPage();
            this.panItems = new System.Windows.Forms.Panel();
            this.picWaitIcon = new PictureBox();
            this.picRefresh = new PictureBox();
            this.tabRSSFeed.SuspendLayout();
            this.tabRSSFeedPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picWaitIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRefresh)).BeginInit();
            this.SuspendLayout();
            //
            // tabRSSFeed
            //
            this.tabRSSFeed.AccessibleName = "tabRSSFeed";
            this.tabRSSFeed.Controls.Add(this.tabRSSFeedPage);
            this.tabRSSFeed.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabRSSFeed.Location = new System.Drawing.Point(0, 0);
            this.tabRSSFeed.Margin = new System.Windows.Forms.Padding(0);
            this.tabRSSFeed.Name = "tabRSSFeed";
            this.tabRSSFeed.SelectedIndex = 0;
            this.tabRSSFeed.SelectedTab = this.tabRSSFeedPage;
            this.tabRSSFeed.Size = new System.Drawing.Size(331, 272);
            this.tabRSSFeed.TabIndex = 0;
            this.tabRSSFeed.Text = "tabControl1";
            //
            // tabRSSFeedPage
            //
            this.tabRSSFeedPage.AccessibleName = "tabRSSFeedPage";
            this.tabRSSFeedPage.BackColor = System.Drawing.Color.White;
            this.tabRSSFeedPage.Controls.Add(this.picWaitIcon);
            this.tabRSSFeedPage.Controls.Add(this.panItems);
            this.tabRSSFeedPage.Displayed = true;
            this.tabRSSFeedPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabRSSFeedPage.ImageIndex = -1;
            this.tabRSSFeedPage.IsHighlighted = false;
            this.tabRSSFeedPage.Location = new System.Drawing.Point(4, 30);
            this.tabRSSFeedPage.Name = "tabRSSFeedPage";
            this.tabRSSFeedPage.Size = new System.Drawing.Size(323, 238);
            this.tabRSSFeedPage.TabIndex = 0;
            this.tabRSSFeedPage.Text = "Title";
            //
            // panItems
            //
            this.panItems.AccessibleName = "panItems";
            this.panItems.AutoScroll = true;
            this.panItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panItems.Location = new System.Drawing.Point(0, 0);
            this.panItems.Margin = new System.Windows.Forms.Padding(0);
            this.panItems.Name = "panItems";
            this.panItems.Size = new System.Drawing.Size(323, 238);
            this.panItems.TabIndex = 0;
            //
            // picWaitIcon
            //
            this.picWaitIcon.AccessibleName = "picWaitIcon";
            this.picWaitIcon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picWaitIcon.Image = ((System.Drawing.Image)(resources.GetObject("picWaitIcon.Image")));
            this.picWaitIcon.Location = new System.Drawing.Point(0, 0);
            this.picWaitIcon.Margin = new System.Windows.Forms.Padding(0);
            this.picWaitIcon.Name = "picWaitIcon";
            this.picWaitIcon.Size = new System.Drawing.Size(323, 238);
            this.picWaitIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picWaitIcon.TabIndex = 0;
            this.picWaitIcon.TabStop = false;
            this.picWaitIcon.Visible = false;
            //
            // picRefresh
            //
            this.picRefresh.AccessibleName = "picRefresh";
            this.picRefresh.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.picRefresh.Image = ((System.Drawing.Image)(resources.GetObject("picRefresh.Image")));
            this.picRefresh.Location = new System.Drawing.Point(306, 3);
            this.picRefresh.Name = "picRefresh";
            this.picRefresh.Size = new System.Drawing.Size(20, 20);
            this.picRefresh.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picRefresh.TabIndex = 1;
            this.picRefresh.TabStop = false;
            this.picRefresh.Click += new System.EventHandler(this.picRefresh_Click);
            //
            // RSSFeedControl
            //
            this.AccessibleName = "RSSFeedControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.picRefresh);
            this.Controls.Add(this.tabRSSFeed);
            this.Name = "RSSFeedControl";
            this.Size = new System.Drawing.Size(331, 272);
            this.tabRSSFeed.ResumeLayout(false);
            this.tabRSSFeedPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picWaitIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRefresh)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        void IBaseView.Show()
        {
            this.Show();
        }

    }
}
