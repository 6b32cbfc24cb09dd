namespace Almevan.Shared.Xml.UI
{
    partial class MessageListControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.trvMessages = new Almevan.Shared.UI.CxTreeView();
            this.ctxMenuActions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.flpPageNavigation = new System.Windows.Forms.FlowLayoutPanel();
            this.btnShowAll = new Almevan.Shared.UI.LinkLabel();
            this.btnLastPage = new Almevan.Shared.UI.LinkLabel();
            this.btnNextPage = new Almevan.Shared.UI.LinkLabel();
            this.lblPagePositionTotal = new System.Windows.Forms.Label();
            this.lblPagePositionPart2 = new System.Windows.Forms.Label();
            this.cbxPagePosition = new System.Windows.Forms.ComboBox();
            this.lblPagePositionPart1 = new System.Windows.Forms.Label();
            this.btnPreviousPage = new Almevan.Shared.UI.LinkLabel();
            this.btnFirstPage = new Almevan.Shared.UI.LinkLabel();
            this.lblDisplayedMessage = new System.Windows.Forms.Label();
            this.lnkNoMessageLoaded = new Almevan.Shared.UI.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.trvMessages)).BeginInit();
            this.flpPageNavigation.SuspendLayout();
            this.SuspendLayout();
            // 
            // trvMessages
            // 
            this.trvMessages.AccessibleName = "trvMessages";
            this.trvMessages.AllowArbitraryItemHeight = true;
            this.trvMessages.AllowDragDrop = true;
            this.trvMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvMessages.Location = new System.Drawing.Point(0, 23);
            this.trvMessages.MultiSelect = true;
            this.trvMessages.Name = "trvMessages";
            this.trvMessages.ShowNodeToolTips = true;
            this.trvMessages.Size = new System.Drawing.Size(590, 372);
            this.trvMessages.SpacingBetweenNodes = -1;
            this.trvMessages.TabIndex = 0;
            this.trvMessages.MouseClick += new System.Windows.Forms.MouseEventHandler(this.trvMessages_MouseClick);
            this.trvMessages.NodeExpandedChanged += new Telerik.WinControls.UI.RadTreeView.TreeViewEventHandler(this.trvMessages_NodeExpandedChanged);
            this.trvMessages.NodeExpandedChanging += new Telerik.WinControls.UI.RadTreeView.RadTreeViewCancelEventHandler(this.trvMessages_NodeExpandedChanging);
            this.trvMessages.KeyDown += new System.Windows.Forms.KeyEventHandler(this.trvMessages_KeyDown);
            this.trvMessages.DragOver += new System.Windows.Forms.DragEventHandler(this.trvMessages_DragOver);
            this.trvMessages.DragDrop += new System.Windows.Forms.DragEventHandler(this.trvMessages_DragDrop);
            this.trvMessages.ToolTipTextNeeded += new Telerik.WinControls.ToolTipTextNeededEventHandler(this.trvMessages_ToolTipTextNeeded);
            this.trvMessages.SelectedNodeChanged += new Telerik.WinControls.UI.RadTreeView.RadTreeViewEventHandler(this.trvMessages_SelectedNodeChanged);
            ((Telerik.WinControls.UI.RadTreeViewElement)(this.trvMessages.GetChildAt(0))).AllowArbitraryItemHeight = true;
            ((Telerik.WinControls.UI.RadTreeViewElement)(this.trvMessages.GetChildAt(0))).NodeSpacing = -1;
            ((Telerik.WinControls.UI.RadTreeViewElement)(this.trvMessages.GetChildAt(0))).DrawBorder = false;
            // 
            // ctxMenuActions
            // 
            this.ctxMenuActions.AccessibleName = "ctxMenuActions";
            this.ctxMenuActions.Name = "ctxMenuActions";
            this.ctxMenuActions.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.ctxMenuActions.Size = new System.Drawing.Size(61, 4);
            // 
            // flpPageNavigation
            // 
            this.flpPageNavigation.AutoSize = true;
            this.flpPageNavigation.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpPageNavigation.Controls.Add(this.btnShowAll);
            this.flpPageNavigation.Controls.Add(this.btnLastPage);
            this.flpPageNavigation.Controls.Add(this.btnNextPage);
            this.flpPageNavigation.Controls.Add(this.lblPagePositionTotal);
            this.flpPageNavigation.Controls.Add(this.lblPagePositionPart2);
            this.flpPageNavigation.Controls.Add(this.cbxPagePosition);
            this.flpPageNavigation.Controls.Add(this.lblPagePositionPart1);
            this.flpPageNavigation.Controls.Add(this.btnPreviousPage);
            this.flpPageNavigation.Controls.Add(this.btnFirstPage);
            this.flpPageNavigation.Controls.Add(this.lblDisplayedMessage);
            this.flpPageNavigation.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flpPageNavigation.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flpPageNavigation.Location = new System.Drawing.Point(0, 395);
            this.flpPageNavigation.Name = "flpPageNavigation";
            this.flpPageNavigation.Size = new System.Drawing.Size(590, 27);
            this.flpPageNavigation.TabIndex = 17;
            // 
            // btnShowAll
            // 
            this.btnShowAll.AccessibleName = "btnShowAll";
            this.btnShowAll.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnShowAll.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnShowAll.AutoSize = true;
            this.btnShowAll.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnShowAll.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnShowAll.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnShowAll.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnShowAll.Location = new System.Drawing.Point(539, 7);
            this.btnShowAll.Name = "btnShowAll";
            this.btnShowAll.Size = new System.Drawing.Size(48, 13);
            this.btnShowAll.TabIndex = 1;
            this.btnShowAll.TabStop = true;
            this.btnShowAll.Text = "Show All";
            this.btnShowAll.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnShowAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnShowAll_LinkClicked);
            // 
            // btnLastPage
            // 
            this.btnLastPage.AccessibleName = "btnLastPage";
            this.btnLastPage.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnLastPage.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnLastPage.AutoSize = true;
            this.btnLastPage.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnLastPage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnLastPage.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnLastPage.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnLastPage.Location = new System.Drawing.Point(514, 7);
            this.btnLastPage.Margin = new System.Windows.Forms.Padding(1, 0, 3, 0);
            this.btnLastPage.Name = "btnLastPage";
            this.btnLastPage.Size = new System.Drawing.Size(19, 13);
            this.btnLastPage.TabIndex = 5;
            this.btnLastPage.TabStop = true;
            this.btnLastPage.Text = ">>";
            this.btnLastPage.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnLastPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnLastPage_LinkClicked);
            // 
            // btnNextPage
            // 
            this.btnNextPage.AccessibleName = "btnNextPage";
            this.btnNextPage.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnNextPage.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnNextPage.AutoSize = true;
            this.btnNextPage.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnNextPage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnNextPage.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnNextPage.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnNextPage.Location = new System.Drawing.Point(499, 7);
            this.btnNextPage.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.btnNextPage.Name = "btnNextPage";
            this.btnNextPage.Size = new System.Drawing.Size(13, 13);
            this.btnNextPage.TabIndex = 6;
            this.btnNextPage.TabStop = true;
            this.btnNextPage.Text = ">";
            this.btnNextPage.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnNextPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnNextPage_LinkClicked);
            // 
            // lblPagePositionTotal
            // 
            this.lblPagePositionTotal.AccessibleName = "lblPagePositionTotal";
            this.lblPagePositionTotal.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblPagePositionTotal.AutoSize = true;
            this.lblPagePositionTotal.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPagePositionTotal.Location = new System.Drawing.Point(484, 7);
            this.lblPagePositionTotal.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.lblPagePositionTotal.Name = "lblPagePositionTotal";
            this.lblPagePositionTotal.Size = new System.Drawing.Size(13, 13);
            this.lblPagePositionTotal.TabIndex = 11;
            this.lblPagePositionTotal.Text = "1";
            this.lblPagePositionTotal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblPagePositionPart2
            // 
            this.lblPagePositionPart2.AccessibleName = "lblPagePositionPart2";
            this.lblPagePositionPart2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblPagePositionPart2.AutoSize = true;
            this.lblPagePositionPart2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPagePositionPart2.Location = new System.Drawing.Point(466, 7);
            this.lblPagePositionPart2.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.lblPagePositionPart2.Name = "lblPagePositionPart2";
            this.lblPagePositionPart2.Size = new System.Drawing.Size(16, 13);
            this.lblPagePositionPart2.TabIndex = 10;
            this.lblPagePositionPart2.Text = "of";
            this.lblPagePositionPart2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cbxPagePosition
            // 
            this.cbxPagePosition.AccessibleName = "cbxPagePosition";
            this.cbxPagePosition.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.cbxPagePosition.FormattingEnabled = true;
            this.cbxPagePosition.Items.AddRange(new object[] {
            "1234"});
            this.cbxPagePosition.Location = new System.Drawing.Point(413, 3);
            this.cbxPagePosition.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this.cbxPagePosition.Name = "cbxPagePosition";
            this.cbxPagePosition.Size = new System.Drawing.Size(51, 21);
            this.cbxPagePosition.TabIndex = 12;
            this.cbxPagePosition.Text = "1";
            this.cbxPagePosition.SelectedIndexChanged += new System.EventHandler(this.cbxPagePosition_SelectedIndexChanged);
            // 
            // lblPagePositionPart1
            // 
            this.lblPagePositionPart1.AccessibleName = "lblPagePositionPart1";
            this.lblPagePositionPart1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblPagePositionPart1.AutoSize = true;
            this.lblPagePositionPart1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPagePositionPart1.Location = new System.Drawing.Point(379, 7);
            this.lblPagePositionPart1.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.lblPagePositionPart1.Name = "lblPagePositionPart1";
            this.lblPagePositionPart1.Size = new System.Drawing.Size(32, 13);
            this.lblPagePositionPart1.TabIndex = 9;
            this.lblPagePositionPart1.Text = "Page";
            this.lblPagePositionPart1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnPreviousPage
            // 
            this.btnPreviousPage.AccessibleName = "btnPreviousPage";
            this.btnPreviousPage.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnPreviousPage.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnPreviousPage.AutoSize = true;
            this.btnPreviousPage.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnPreviousPage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnPreviousPage.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnPreviousPage.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnPreviousPage.Location = new System.Drawing.Point(364, 7);
            this.btnPreviousPage.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.btnPreviousPage.Name = "btnPreviousPage";
            this.btnPreviousPage.Size = new System.Drawing.Size(13, 13);
            this.btnPreviousPage.TabIndex = 7;
            this.btnPreviousPage.TabStop = true;
            this.btnPreviousPage.Text = "<";
            this.btnPreviousPage.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnPreviousPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnPreviousPage_LinkClicked);
            // 
            // btnFirstPage
            // 
            this.btnFirstPage.AccessibleName = "btnFirstPage";
            this.btnFirstPage.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnFirstPage.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnFirstPage.AutoSize = true;
            this.btnFirstPage.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnFirstPage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnFirstPage.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnFirstPage.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnFirstPage.Location = new System.Drawing.Point(343, 7);
            this.btnFirstPage.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.btnFirstPage.Name = "btnFirstPage";
            this.btnFirstPage.Size = new System.Drawing.Size(19, 13);
            this.btnFirstPage.TabIndex = 8;
            this.btnFirstPage.TabStop = true;
            this.btnFirstPage.Text = "<<";
            this.btnFirstPage.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnFirstPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnFirstPage_LinkClicked);
            // 
            // lblDisplayedMessage
            // 
            this.lblDisplayedMessage.AccessibleName = "lblDisplayedMessage";
            this.lblDisplayedMessage.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblDisplayedMessage.AutoSize = true;
            this.lblDisplayedMessage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDisplayedMessage.Location = new System.Drawing.Point(279, 7);
            this.lblDisplayedMessage.Name = "lblDisplayedMessage";
            this.lblDisplayedMessage.Size = new System.Drawing.Size(60, 13);
            this.lblDisplayedMessage.TabIndex = 2;
            this.lblDisplayedMessage.Text = "( displayed)";
            this.lblDisplayedMessage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lnkNoMessageLoaded
            // 
            this.lnkNoMessageLoaded.AccessibleName = "lnkNoMessageLoaded";
            this.lnkNoMessageLoaded.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.lnkNoMessageLoaded.AutoSize = true;
            this.lnkNoMessageLoaded.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.lnkNoMessageLoaded.Dock = System.Windows.Forms.DockStyle.Top;
            this.lnkNoMessageLoaded.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.lnkNoMessageLoaded.LinkArea = new System.Windows.Forms.LinkArea(16, 4);
            this.lnkNoMessageLoaded.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkNoMessageLoaded.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.lnkNoMessageLoaded.Location = new System.Drawing.Point(0, 0);
            this.lnkNoMessageLoaded.Name = "lnkNoMessageLoaded";
            this.lnkNoMessageLoaded.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.lnkNoMessageLoaded.Size = new System.Drawing.Size(163, 23);
            this.lnkNoMessageLoaded.TabIndex = 0;
            this.lnkNoMessageLoaded.TabStop = true;
            this.lnkNoMessageLoaded.Text = "To get started, open messages.";
            this.lnkNoMessageLoaded.UseCompatibleTextRendering = true;
            this.lnkNoMessageLoaded.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.lnkNoMessageLoaded.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkNoMessageLoaded_LinkClicked);
            // 
            // MessageListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.trvMessages);
            this.Controls.Add(this.lnkNoMessageLoaded);
            this.Controls.Add(this.flpPageNavigation);
            this.Name = "MessageListControl";
            this.Size = new System.Drawing.Size(590, 422);
            ((System.ComponentModel.ISupportInitialize)(this.trvMessages)).EndInit();
            this.flpPageNavigation.ResumeLayout(false);
            this.flpPageNavigation.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Almevan.Shared.UI.CxTreeView trvMessages;
        private System.Windows.Forms.ContextMenuStrip ctxMenuActions;
        private System.Windows.Forms.FlowLayoutPanel flpPageNavigation;
        private Almevan.Shared.UI.LinkLabel btnShowAll;
        private Almevan.Shared.UI.LinkLabel btnLastPage;
        private Almevan.Shared.UI.LinkLabel btnNextPage;
        private System.Windows.Forms.Label lblPagePositionTotal;
        private System.Windows.Forms.Label lblPagePositionPart2;
        private System.Windows.Forms.ComboBox cbxPagePosition;
        private System.Windows.Forms.Label lblPagePositionPart1;
        private Almevan.Shared.UI.LinkLabel btnPreviousPage;
        private Almevan.Shared.UI.LinkLabel btnFirstPage;
        private System.Windows.Forms.Label lblDisplayedMessage;
        private Almevan.Shared.UI.LinkLabel lnkNoMessageLoaded;
    }
}
