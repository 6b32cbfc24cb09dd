namespace Almevan.Shared.HL7.UI
{
   using System.Windows.Forms;
   using Almevan.Shared.UI;
   using Almevan.Shared.HL7.UI.Resources;
	using Telerik.WinControls.UI;

   partial class MessageFlowsControl
   {
      /// <summary> 
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      private CxTreeView trvMessageFlows;
      private TableLayoutPanel tlpMain;
      private SearchBox txtMessageType;
      private FlowLayoutPanel flpViewType;
      private Almevan.Shared.UI.LinkLabel btnGroupView;
      private Almevan.Shared.UI.LinkLabel btnListView;

      #region Component Designer generated code

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
			this.components = new System.ComponentModel.Container();
			this.trvMessageFlows = new Almevan.Shared.UI.CxTreeView();
			this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
			this.txtMessageType = new Almevan.Shared.UI.SearchBox();
			this.flpViewType = new System.Windows.Forms.FlowLayoutPanel();
			this.btnGroupView = new Almevan.Shared.UI.LinkLabel();
			this.btnListView = new Almevan.Shared.UI.LinkLabel();
			((System.ComponentModel.ISupportInitialize)(this.trvMessageFlows)).BeginInit();
			this.tlpMain.SuspendLayout();
			this.flpViewType.SuspendLayout();
			this.SuspendLayout();
			// 
			// trvMessageFlows
			// 
			this.trvMessageFlows.AccessibleName = "trvMessageFlows";
			this.tlpMain.SetColumnSpan(this.trvMessageFlows, 2);
			this.trvMessageFlows.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trvMessageFlows.Location = new System.Drawing.Point(0, 30);
			this.trvMessageFlows.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
			this.trvMessageFlows.Name = "trvMessageFlows";
			this.trvMessageFlows.Size = new System.Drawing.Size(446, 257);
			this.trvMessageFlows.SortOrder = System.Windows.Forms.SortOrder.Ascending;
			this.trvMessageFlows.SpacingBetweenNodes = -1;
			this.trvMessageFlows.TabIndex = 0;
			this.trvMessageFlows.Text = "cxTreeView1";
			this.trvMessageFlows.ToggleMode = Telerik.WinControls.UI.ToggleMode.None;
			this.trvMessageFlows.TreeIndent = 0;
			this.trvMessageFlows.NodeMouseDoubleClick += new Telerik.WinControls.UI.RadTreeView.TreeViewEventHandler(this.trvMessageFlows_NodeMouseDoubleClick);
			((Telerik.WinControls.UI.RadTreeViewElement)(this.trvMessageFlows.GetChildAt(0))).TreeIndent = 0;
			((Telerik.WinControls.UI.RadTreeViewElement)(this.trvMessageFlows.GetChildAt(0))).NodeSpacing = -1;
			((Telerik.WinControls.UI.RadTreeViewElement)(this.trvMessageFlows.GetChildAt(0))).DrawBorder = true;
			// 
			// tlpMain
			// 
			this.tlpMain.AccessibleName = "tlpMain";
			this.tlpMain.ColumnCount = 2;
			this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpMain.Controls.Add(this.trvMessageFlows, 0, 1);
			this.tlpMain.Controls.Add(this.txtMessageType, 0, 0);
			this.tlpMain.Controls.Add(this.flpViewType, 1, 0);
			this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpMain.Location = new System.Drawing.Point(0, 0);
			this.tlpMain.Margin = new System.Windows.Forms.Padding(0);
			this.tlpMain.Name = "tlpMain";
			this.tlpMain.RowCount = 2;
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpMain.Size = new System.Drawing.Size(446, 287);
			this.tlpMain.TabIndex = 0;
			// 
			// txtMessageType
			// 
			this.txtMessageType.AccessibleName = "txtMessageType";
			this.txtMessageType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.txtMessageType.AutoSearchOnClearButton = true;
			this.txtMessageType.BackColor = System.Drawing.Color.White;
			this.txtMessageType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtMessageType.ClearButtonEnabled = true;
			this.txtMessageType.Location = new System.Drawing.Point(3, 3);
			this.txtMessageType.Margin = new System.Windows.Forms.Padding(3, 3, 30, 3);
			this.txtMessageType.Name = "txtMessageType";
			this.txtMessageType.NullText = "Search message type";
			this.txtMessageType.Padding = new System.Windows.Forms.Padding(3);
			this.txtMessageType.SearchButtonEnabled = true;
			this.txtMessageType.Size = new System.Drawing.Size(284, 21);
			this.txtMessageType.TabIndex = 1;
			this.txtMessageType.Search_Clicked += new System.EventHandler<Almevan.Shared.UI.Presentation.SearchStringEventArgs>(this.txtMessageType_Search_Clicked);
			// 
			// flpViewType
			// 
			this.flpViewType.AccessibleName = "flpViewType";
			this.flpViewType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.flpViewType.AutoSize = true;
			this.flpViewType.Controls.Add(this.btnGroupView);
			this.flpViewType.Controls.Add(this.btnListView);
			this.flpViewType.Location = new System.Drawing.Point(320, 11);
			this.flpViewType.Name = "flpViewType";
			this.flpViewType.Size = new System.Drawing.Size(123, 13);
			this.flpViewType.TabIndex = 2;
			this.flpViewType.WrapContents = false;
			// 
			// btnGroupView
			// 
			this.btnGroupView.AccessibleName = "btnGroupView";
			this.btnGroupView.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
			this.btnGroupView.AutoSize = true;
			this.btnGroupView.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
			this.btnGroupView.LinkArea = new System.Windows.Forms.LinkArea(0, 10);
			this.btnGroupView.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.btnGroupView.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
			this.btnGroupView.Location = new System.Drawing.Point(3, 0);
			this.btnGroupView.Name = "btnGroupView";
			this.btnGroupView.Size = new System.Drawing.Size(62, 13);
			this.btnGroupView.TabIndex = 0;
			this.btnGroupView.TabStop = true;
			this.btnGroupView.Text = "Group View";
			this.btnGroupView.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
			this.btnGroupView.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnGroupView_LinkClicked);
			// 
			// btnListView
			// 
			this.btnListView.AccessibleName = "btnListView";
			this.btnListView.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
			this.btnListView.AutoSize = true;
			this.btnListView.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
			this.btnListView.LinkArea = new System.Windows.Forms.LinkArea(0, 9);
			this.btnListView.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.btnListView.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
			this.btnListView.Location = new System.Drawing.Point(71, 0);
			this.btnListView.Name = "btnListView";
			this.btnListView.Size = new System.Drawing.Size(49, 13);
			this.btnListView.TabIndex = 1;
			this.btnListView.TabStop = true;
			this.btnListView.Text = "List View";
			this.btnListView.Visible = false;
			this.btnListView.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
			this.btnListView.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnListView_LinkClicked);
			// 
			// MessageFlowsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.tlpMain);
			this.Name = "MessageFlowsControl";
			this.Size = new System.Drawing.Size(446, 287);
			((System.ComponentModel.ISupportInitialize)(this.trvMessageFlows)).EndInit();
			this.tlpMain.ResumeLayout(false);
			this.tlpMain.PerformLayout();
			this.flpViewType.ResumeLayout(false);
			this.flpViewType.PerformLayout();
			this.ResumeLayout(false);

      }

      #endregion
   }
}
