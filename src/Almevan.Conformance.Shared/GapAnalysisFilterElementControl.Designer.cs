using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Conformance.Shared.Resources;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;

namespace Almevan.Conformance.Shared
{
	public class GapAnalysisFilterElementControl : BaseControl, IGapAnalysisFilterElementControlView
	{
		#region Properties

		public GapAnalysisFilterModel GapAnalysisFilter
		{
			get { return _gapAnalysisFilter; }
			set
			{
				_gapAnalysisFilter = value;
				
				// Must clear treeview nodes, manually, rather than using RootNodes=null.
				// Assigning Nodes=null does not sufficiently reset the Nodes Collection element.
				// This can lead to problems when going from "tree has nodes" to "tree is null".
				trvElements.Nodes.Clear();

				if (GapAnalysisFilter != null)
				{
					trvElements.RootNodes = GapAnalysisFilter.MsgTypeNodes;
				}

				ManageChkSelectAllElement();
			}
		}

		public BaseNode SelectedNode
		{
			get { return trvElements.SelectedNode is CxTreeNode ? ((CxTreeNode)trvElements.SelectedNode).BaseNode : null; }
		}

		#endregion
		#region Public Methods

		public void ManageChkSelectAllElement()
		{
			chkSelectAllElement.CheckedChanged -= chkSelectAllElement_CheckedChanged;
			chkSelectAllElement.Checked = trvElements.IsAllNodesChecked;
			chkSelectAllElement.CheckedChanged += chkSelectAllElement_CheckedChanged;
		}

		#endregion
		#region Events

		public event EventHandler<GapAnalysisElementsSelectionChangedEventArgs> Elements_SelectionChanged;
		public event EventHandler<EventArgs> Element_CheckedChanged;
		public event EventHandler<GapAnalysisElementsSelectionChangedEventArgs> Segment_SelectAllClicked;
		public event EventHandler<GapAnalysisElementsSelectionChangedEventArgs> Segment_UnselectAllClicked;
		public event EventHandler<GapAnalysisElementsSelectionChangedEventArgs> Field_SelectAllClicked;
		public event EventHandler<GapAnalysisElementsSelectionChangedEventArgs> Field_UnselectAllClicked;
		public event EventHandler<EventArgs> Elements_DataChanged;

		protected void OnElements_SelectionChanged(object sender, GapAnalysisElementsSelectionChangedEventArgs e)
		{
			if (Elements_SelectionChanged != null)
			{
				Elements_SelectionChanged(sender, e);
			}
		}
		protected void OnElement_CheckedChanged(object sender, EventArgs e)
		{
			if (Element_CheckedChanged != null)
			{
				Element_CheckedChanged(sender, e);
			}
		}
		protected void OnField_SelectAllClicked(object sender, GapAnalysisElementsSelectionChangedEventArgs e)
		{
			if (Field_SelectAllClicked != null)
			{
				Field_SelectAllClicked(sender, e);
			}
		}
		protected void OnField_UnselectAllClicked(object sender, GapAnalysisElementsSelectionChangedEventArgs e)
		{
			if (Field_UnselectAllClicked != null)
			{
				Field_UnselectAllClicked(sender, e);
			}
		}
		protected void OnSegment_SelectAllClicked(object sender, GapAnalysisElementsSelectionChangedEventArgs e)
		{
			if (Segment_SelectAllClicked != null)
			{
				Segment_SelectAllClicked(sender, e);
			}
		}
		protected void OnSegment_UnselectAllClicked(object sender, GapAnalysisElementsSelectionChangedEventArgs e)
		{
			if (Segment_UnselectAllClicked != null)
			{
				Segment_UnselectAllClicked(sender, e);
			}
		}
		protected void OnElement_DataChanged(object sender, EventArgs e)
		{
			if (Elements_DataChanged != null)
			{
				Elements_DataChanged(sender, e);
			}
		}
		#endregion
		#region Events handler
		private void chkSelectAllElement_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				trvElements.NodeCheckedChanged -= trvElements_NodeCheckedChanged;
				foreach (RadTreeNode node in trvElements.Nodes)
				{
					node.CheckState = chkSelectAllElement.Checked ? Telerik.WinControls.Enumerations.ToggleState.On : Telerik.WinControls.Enumerations.ToggleState.Off;
				}
				trvElements.NodeCheckedChanged += trvElements_NodeCheckedChanged;
				OnElement_DataChanged(sender, e);
				ManageChkSelectAllElement();
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void trvElements_NodeCheckedChanged(object sender, TreeNodeCheckedEventArgs e)
		{
			_specificationFilterDirty = true;
			ManageChkSelectAllElement();
			OnElement_CheckedChanged(this, EventArgs.Empty);
		}
		
		private void trvElements_SelectedNodeChanged(object sender, RadTreeViewEventArgs e)
		{
			try
			{
				OnElements_SelectionChanged(sender, new GapAnalysisElementsSelectionChangedEventArgs(SelectedNode));
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void trvElements_MouseLeave(object sender, EventArgs e)
		{
			try
			{
				if (_specificationFilterDirty)
				{
					_specificationFilterDirty = false;
					OnElement_DataChanged(sender, e);
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void ctxElements_Opening(object sender, CancelEventArgs e)
		{
			try
			{
				// unbind events because they may be already bound
				foreach (ToolStripItem menuItem in ctxElements.Items)
				{
					menuItem.Click -= ctxElementsSelectSingleNode_Click;
					menuItem.Click -= ctxSegmentSelectAll_Click;
					menuItem.Click -= ctxSegmentUnselectAll_Click;
					menuItem.Click -= ctxFieldSelectAll_Click;
					menuItem.Click -= ctxFieldUnselectAll_Click;
				}

				if (SelectedNode is MessageFilterNode)
				{
					ctxElements.Items.Clear();
					
					string nodeName = ((MessageFilterNode)SelectedNode).Name;
					string menuItemName = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblGapAnalysisFilterElementControlSelectSingleNode"), nodeName);
					
					ctxElements.Items.Add(new ToolStripMenuItem(menuItemName, null, ctxElementsSelectSingleNode_Click));
				}
				else if (SelectedNode is SegmentLinkFilterNode)
				{
					ctxElements.Items.Clear();
					
					string nodeName = ((SegmentLinkFilterNode)SelectedNode).Name;

					if (SelectedNode.ContainsNode)
					{
						string menuItemName = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblGapAnalysisFilterElementControlSelectSingleNode"), nodeName);
						ctxElements.Items.Add(new ToolStripMenuItem(menuItemName, null, ctxElementsSelectSingleNode_Click));
						ctxElements.Items.Add(new ToolStripSeparator());
					}

					string selectAllMenuItemName = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "msgGapAnalysisFilterElementControlCtxSegmentSelectAll"), nodeName);
					string unselectAllMenuItemName = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "msgGapAnalysisFilterElementControlCtxSegmentUnselectAll"), nodeName);

					ctxElements.Items.Add(new ToolStripMenuItem(selectAllMenuItemName, null, ctxSegmentSelectAll_Click));
					ctxElements.Items.Add(new ToolStripMenuItem(unselectAllMenuItemName, null, ctxSegmentUnselectAll_Click));
				}
				else if (SelectedNode is FieldLinkFilterNode)
				{
					ctxElements.Items.Clear();
					
					string nodeName = ((FieldLinkFilterNode)SelectedNode).Description;

					if (SelectedNode.ContainsNode)
					{
						string menuItemName = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblGapAnalysisFilterElementControlSelectSingleNode"), nodeName);
						ctxElements.Items.Add(new ToolStripMenuItem(menuItemName, null, ctxElementsSelectSingleNode_Click));
						ctxElements.Items.Add(new ToolStripSeparator());
					}

					string selectAllMenuItemName = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "msgGapAnalysisFilterElementControlCtxFieldSelectAll"), nodeName);
					string unselectAllMenuItemName = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "msgGapAnalysisFilterElementControlCtxFieldUnselectAll"), nodeName);

					ctxElements.Items.Add(new ToolStripMenuItem(selectAllMenuItemName, null, ctxFieldSelectAll_Click));
					ctxElements.Items.Add(new ToolStripMenuItem(unselectAllMenuItemName, null, ctxFieldUnselectAll_Click));
				}
				else
				{
					e.Cancel = true;
				}								
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void ctxElementsSelectSingleNode_Click(object sender, EventArgs e)
		{
			try
			{
				if (SelectedNode != null)
				{
					SelectedNode.SelectionType = Almevan.Shared.SelectionType.Single;
					_specificationFilterDirty = true;
					OnElement_CheckedChanged(this, EventArgs.Empty);
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void ctxSegmentSelectAll_Click(object sender, EventArgs e)
		{
			try
			{
				if (SelectedNode is SegmentLinkFilterNode)
				{
					OnSegment_SelectAllClicked(sender, new GapAnalysisElementsSelectionChangedEventArgs(SelectedNode));
					_specificationFilterDirty = true;
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void ctxSegmentUnselectAll_Click(object sender, EventArgs e)
		{
			try
			{
				if (SelectedNode is SegmentLinkFilterNode)
				{
					OnSegment_UnselectAllClicked(sender, new GapAnalysisElementsSelectionChangedEventArgs(SelectedNode));
					_specificationFilterDirty = true;
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void ctxFieldSelectAll_Click(object sender, EventArgs e)
		{
			try
			{
				if (SelectedNode is FieldLinkFilterNode)
				{
					OnField_SelectAllClicked(sender, new GapAnalysisElementsSelectionChangedEventArgs(SelectedNode));
					_specificationFilterDirty = true;
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void ctxFieldUnselectAll_Click(object sender, EventArgs e)
		{
			try
			{
				if (SelectedNode is FieldLinkFilterNode)
				{
					OnField_UnselectAllClicked(sender, new GapAnalysisElementsSelectionChangedEventArgs(SelectedNode));
					_specificationFilterDirty = true;
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}
		#endregion
		#region Members

		private GapAnalysisFilterElementControlPresenter _presenter;
		private GapAnalysisFilterModel _gapAnalysisFilter;
		private bool _specificationFilterDirty;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox chkSelectAllElement;
		private CxTreeView trvElements;
		private ContextMenuStrip ctxElements;

		#endregion
		#region Constructor

		public GapAnalysisFilterElementControl(GapAnalysisFilterElementControlPresenter presenter)
		{
			_presenter = presenter;
			this.InitializeComponent();

			trvElements.LazyMode = true;
			trvElements.ContextMenuStrip = ctxElements;
			ctxElements.Renderer = MenuRenderer.Instance;
			_presenter.RegisterView(this, Resource.ResourceManager);
		}

		#endregion
		#region Component Designer generated code
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					// unbind RadTreeView events
					trvElements.NodeCheckedChanged -= trvElements_NodeCheckedChanged;
					trvElements.SelectedNodeChanged -= trvElements_SelectedNodeChanged;
					trvElements.MouseLeave -= trvElements_MouseLeave;

					// Unbind context menu events
					chkSelectAllElement.CheckedChanged -= chkSelectAllElement_CheckedChanged;
					ctxElements.Opening -= ctxElements_Opening;

					foreach (ToolStripItem menuItem in ctxElements.Items)
					{
						menuItem.Click -= ctxElementsSelectSingleNode_Click;
						menuItem.Click -= ctxSegmentSelectAll_Click;
						menuItem.Click -= ctxSegmentUnselectAll_Click;
						menuItem.Click -= ctxFieldSelectAll_Click;
						menuItem.Click -= ctxFieldUnselectAll_Click;
					}

					if (_presenter != null)
					{
						_presenter.UnregisterView();
					}
				}
				catch
				{
				}

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.chkSelectAllElement = new System.Windows.Forms.CheckBox();
			this.trvElements = new Almevan.Shared.UI.CxTreeView();
			this.ctxElements = new System.Windows.Forms.ContextMenuStrip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.trvElements)).BeginInit();
			this.SuspendLayout();
			// 
			// chkSelectAllElement
			// 
			this.chkSelectAllElement.AccessibleName = "chkSelectAllElement";
			this.chkSelectAllElement.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.chkSelectAllElement.ForeColor = System.Drawing.Color.Black;
			this.chkSelectAllElement.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.chkSelectAllElement.Location = new System.Drawing.Point(0, 228);
			this.chkSelectAllElement.Margin = new System.Windows.Forms.Padding(0);
			this.chkSelectAllElement.Name = "chkSelectAllElement";
			this.chkSelectAllElement.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
			this.chkSelectAllElement.Size = new System.Drawing.Size(247, 23);
			this.chkSelectAllElement.TabIndex = 9;
			this.chkSelectAllElement.Text = "Select All / None";
			this.chkSelectAllElement.UseVisualStyleBackColor = true;
			this.chkSelectAllElement.CheckedChanged += new System.EventHandler(this.chkSelectAllElement_CheckedChanged);
			// 
			// trvElements
			// 
			this.trvElements.AccessibleName = "trvElements";
			this.trvElements.AllowSelectSingleNode = true;
			this.trvElements.CheckBoxes = true;
			this.trvElements.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trvElements.Location = new System.Drawing.Point(0, 0);
			this.trvElements.Name = "trvElements";
			this.trvElements.Size = new System.Drawing.Size(247, 228);
			this.trvElements.TabIndex = 0;
			this.trvElements.ThemeName = "AlmevanTheme";
			this.trvElements.MouseLeave += new System.EventHandler(this.trvElements_MouseLeave);
			this.trvElements.TriStateMode = true;
			this.trvElements.NodeCheckedChanged += new System.EventHandler<Telerik.WinControls.UI.TreeNodeCheckedEventArgs>(this.trvElements_NodeCheckedChanged);
			this.trvElements.SelectedNodeChanged += new Telerik.WinControls.UI.RadTreeView.RadTreeViewEventHandler(this.trvElements_SelectedNodeChanged);
			((Telerik.WinControls.UI.RadTreeViewElement)(this.trvElements.GetChildAt(0))).NodeSpacing = 0;
			((Telerik.WinControls.UI.UIItemBase)(Telerik.WinControls.UI.RadTreeViewElement)(this.trvElements.GetChildAt(0))).DrawBorder = false;
			// 
			// ctxElements
			// 
			this.ctxElements.AccessibleName = "ctxElements";
			this.ctxElements.Name = "contextMenuStrip1";
			this.ctxElements.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.ctxElements.Size = new System.Drawing.Size(61, 4);
			this.ctxElements.Opening += new System.ComponentModel.CancelEventHandler(this.ctxElements_Opening);
			// 
			// GapAnalysisFilterElementControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.trvElements);
			this.Controls.Add(this.chkSelectAllElement);
			this.Name = "GapAnalysisFilterElementControl";
			this.Size = new System.Drawing.Size(247, 251);
			((System.ComponentModel.ISupportInitialize)(this.trvElements)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

	}
}
