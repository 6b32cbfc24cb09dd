/*
 * A dialog for opening or saving library items that acts as a passive view for
 * OpenSaveLibraryItemPresenter. The constructor builds the controls and then registers the form
 * with the presenter. The presenter listens to the public events and pushes state back through the
 * properties. Tree, drag-and-drop, context-menu, filter and button actions are turned into those
 * events, and handlers can veto several of them through cancel flags. Assigning
 * OpenSaveLibraryItemModel rebuilds every binding, visibility flag and the filter list. Dispose
 * undoes the handler wiring, clears the bindings and unregisters the view before the controls are
 * released.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI
{
    #region OpenSaveLibraryItem class
    /// <summary>
    /// The form holds no business logic: each user action is turned into an event for the
    /// presenter, and the presenter drives the form only through the view properties and methods.
    /// </summary>
    public class OpenSaveLibraryItem : BaseForm, IOpenSaveLibraryItemView
    {
        #region Fields
        private OpenSaveLibraryItemPresenter _presenter;
        /// <summary>
        /// Created on first access by DocumentSelectionTree, wrapping trvLibrary.Nodes.
        /// </summary>
        private DocumentSelectionTreeModel _documentSelectionTree;
        /// <summary>
        /// Source of all data bindings; replacing it through the property rebinds the form.
        /// </summary>
        private OpenSaveLibraryItemModel _openSaveLibraryItem;
        private System.ComponentModel.IContainer components;
        #endregion

        #region Events
        // Others
        public event EventHandler<DataObjectEventArgs> Item_Drag;
        public event EventHandler<DataObjectEventArgs> Drag_Over;
        public event EventHandler<DragEventArgs> Drag_Drop;
        public event EventHandler<NodeLabelEditEventArgs> Node_AfterLabelEdit;
        public event EventHandler<TreeViewEventArgs> Library_SelectedNodeChanged;
        public event EventHandler<DrawTreeNodeEventArgs> Library_DrawNode;
        public event EventHandler<EventArgs> BrowseLocal_Clicked;
        public event EventHandler<ActionsNeededEventArgs> ContextMenu_Needed;
        public event EventHandler<MenuEntryEventArgs> ContextMenu_ItemClicked;
        public event EventHandler<CancelEventArgs> Ok_Clicked;
        public event EventHandler<ObjectEventArgs> Folder_Browse;
        public event EventHandler<ObjectEventArgs> SelectedFilter_Changed;
        public event EventHandler<KeyEventArgs> Library_KeyDown;
        #endregion

        private CtxTreeView trvLibrary;
        private Button btnCancel;
        private Button btnOk;
        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.ContextMenuStrip ctxMenu;
        private Breadcrumb breadcrumb;
        private System.Windows.Forms.Panel panTreeView;
        private LinkLabel btnBrowseLocal;
        private System.Windows.Forms.PictureBox pbActions;
        private Almevan.Shared.UI.CxComboBox cboFilters;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panTop;
        private System.Windows.Forms.CheckBox ckCustomProperty1;
        private Almevan.Shared.UI.CxValidationTextBox txtFilename;
        private System.Windows.Forms.ToolTip toolTip;


        #region Constructor/destructor
        /// <summary>
        /// InitializeComponent runs before RegisterView, so anything the presenter does with the
        /// view during registration finds the controls already created.
        /// </summary>
        public OpenSaveLibraryItem(OpenSaveLibraryItemPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();

            // Set here rather than in the designer code, because ctxMenu exists only once
            // InitializeComponent has run.
            this.ctxMenu.Renderer = MenuRenderer.Instance;


            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }
        #endregion

        #region Events handling
        private void trvLibrary_AfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
        {
            this.OnNode_AfterLabelEdit(sender, e);
        }

        private void trvLibrary_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            this.OnLibrary_SelectedNodeChanged(sender, e);
        }

        private void trvLibrary_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // DragOver moves the selection onto the node under the cursor, so at drop time
            // SelectedNode is the target. A source equal to it means a drop onto itself, and that
            // is not forwarded.
            if (e == null || e.Data == null) return;

            TreeNode sourceNode = (e.Data.GetData(typeof(TreeNode)) as TreeNode);
            if (sourceNode != null && sourceNode != this.SelectedNode)
                this.OnDrag_Drop(sender, e);
        }

        private void trvLibrary_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                CtxTreeView tree = sender as CtxTreeView;
                // The drop is refused by default, so every early return below leaves the cursor at
                // "no drop".
                e.Effect = DragDropEffects.None;

                TreeNode node = (e.Data.GetData(typeof(TreeNode)) as TreeNode);
                // Only nodes dragged from this same tree are accepted; data from other sources or
                // other trees is ignored.
                if (node == null || node.TreeView != tree) return;

                Point point = new Point(e.X, e.Y);
                // DragEventArgs carries screen coordinates, so they must be converted before
                // hit-testing against the tree.
                point = tree.PointToClient(point);
                TreeNode node2 = tree.GetNodeAt(point);
                if (node2 == null || node2 == node)
                    return;

                // The target node is wrapped in the args and the dragged node is passed as sender.
                // A handler sets Cancelled to reject this target.
                DataObjectEventArgs args = new DataObjectEventArgs(new DataObject(node2));
                OnDrag_Over(node, args);
                if (args.Cancelled) return;

                e.Effect = DragDropEffects.Move;

                // Selecting the target gives visible feedback and is what trvLibrary_DragDrop
                // later compares the source against.
                this.SelectedNode = node2;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void trvLibrary_DrawNode_Needed(object sender, DrawTreeNodeEventArgs e)
        {
            this.OnLibrary_DrawNode(sender, e);
        }


        /// <summary>
        /// Only a left-button drag of a real node starts a move. Item_Drag handlers may cancel it
        /// first, and DoDragDrop then runs until the drop ends.
        /// </summary>
        private void trvLibrary_ItemDrag(object sender, ItemDragEventArgs e)
        {
            try
            {
                TreeNode node = (e.Item as TreeNode);
                if (e.Button == MouseButtons.Left && node != null)
                {
                    DataObjectEventArgs args = new DataObjectEventArgs(new DataObject(node));
                    this.OnItem_Drag(this, args);
                    if (args.Cancelled) return;

                    this.trvLibrary.DoDragDrop(node, DragDropEffects.Move);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void trvLibrary_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // Lets the tree recompute its layout for the new size.
                TreeViewUtil.UpdateTreeView(trvLibrary);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void trvLibrary_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                TreeNode mousePreSelectedNode = trvLibrary.GetNodeAt(e.Location);
                // Don't allow use to select a node haven't you click on the text area of the node
                if (mousePreSelectedNode != null)
                {
                    // The hit area is widened 20 pixels to the left of the label. For example,
                    // with Bounds X=40 and Width=60, clicks from x=20 up to x=100 count; a click
                    // further right on the row counts as empty space.
                    Rectangle nodeRect = new Rectangle(mousePreSelectedNode.Bounds.X - 20, mousePreSelectedNode.Bounds.Y, mousePreSelectedNode.Bounds.Width + 20, mousePreSelectedNode.Bounds.Height);
                    if (!nodeRect.Contains(e.Location))
                    {
                        mousePreSelectedNode = null;
                    }
                }

                // A click on empty space clears the selection. A right-click on another node
                // selects it first, so the context menu that follows applies to that node.
                // Left-click selection of a node is left to the tree itself.
                if (mousePreSelectedNode == null || (mousePreSelectedNode != SelectedNode && e.Button == MouseButtons.Right))
                    this.SelectedNode = mousePreSelectedNode;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void trvLibrary_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    // Old items are removed, and their click handler detached, before each
                    // rebuild, so entries and handlers do not pile up across openings.
                    MenuUtil.ClearToolStripItemCollection(this.ctxMenu.Items, this.ToolStripItem_Click);

                    ActionsNeededEventArgs actionsArgs = new ActionsNeededEventArgs();
                    this.OnContextMenu_Needed(this, actionsArgs);
                    // When a handler cancels, no menu is shown; the items were already cleared
                    // above.
                    if (actionsArgs.Cancel) return;

                    MenuUtil.AddToolStripItemsToCollection(this.ctxMenu.Items, actionsArgs.Actions, true, this.ToolStripItem_Click);
                    this.ctxMenu.Show(Control.MousePosition);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void trvLibrary_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {

                // Keys are not forwarded while a label is being edited, so presenter shortcuts do
                // not fire on keystrokes meant for the edit box.
                if (this.SelectedNode == null || !this.SelectedNode.IsEditing)
                    this.OnLibrary_KeyDown(this, e);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void trvLibrary_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // In the workgroup edition, double-clicking a folder navigates into it. Every other
            // double-click acts like pressing OK: the button's DialogResult closes the dialog, and
            // FormClosing raises Ok_Clicked.
            if (ApplicationContext.Instance.IsWorkgroupEdition && DocumentSelectionTreeModel.IsFolderNode(this.SelectedNode))
            {
                LibraryFolder folder = (SelectedNode.Tag as FolderTreeTag).LibraryFolder;

                OnFolder_Browse(this, new ObjectEventArgs(folder));
            }
            else
            {
                btnOk.PerformClick();
            }
        }

        private void trvLibrary_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // Updates the tool tip according to the node under the mouse.
                DocumentSelectionTreeModel.ManageToolTipText(trvLibrary, toolTip, e);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void btnBrowseLocal_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.OnBrowseLocal_Clicked(sender, e);
        }

        private void ToolStripItem_Click(object sender, EventArgs e)
        {
            // Only items tagged with a MenuEntry are forwarded; other senders are ignored.
            ToolStripItem item = sender as ToolStripItem;
            if (item == null) return;
            MenuEntry entry = item.Tag as MenuEntry;
            if (entry == null) return;
            this.OnContextMenu_ItemClicked(this, new MenuEntryEventArgs(entry));
        }

        private void breadcrumb_Breadcrumb_Clicked(object sender, ObjectEventArgs e)
        {
            OnFolder_Browse(this, e);
        }

        /// <summary>
        /// Ok_Clicked is raised only when the form closes with OK. FormClosingEventArgs is a
        /// CancelEventArgs, so a handler can set Cancel to keep the dialog open, for example after
        /// a validation failure.
        /// </summary>
        private void OpenSaveLibraryItem_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                OnOk_Clicked(this, e);
            }
        }

        /// <summary>
        /// Builds the same presenter-supplied menu as a right-click on the tree, but the selection
        /// is left unchanged.
        /// </summary>
        private void pbActions_Click(object sender, EventArgs e)
        {
            try
            {
                MenuUtil.ClearToolStripItemCollection(this.ctxMenu.Items, this.ToolStripItem_Click);

                ActionsNeededEventArgs actionsArgs = new ActionsNeededEventArgs();
                this.OnContextMenu_Needed(this, actionsArgs);
                if (actionsArgs.Cancel) return;

                MenuUtil.AddToolStripItemsToCollection(this.ctxMenu.Items, actionsArgs.Actions, true, this.ToolStripItem_Click);
                this.ctxMenu.Show(Control.MousePosition);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void pbActions_MouseMove(object sender, MouseEventArgs e)
        {
            pbActions.Image = Properties.Resources.DataGridCell_Actions_Hovered;
        }

        private void pbActions_MouseLeave(object sender, EventArgs e)
        {
            // The hovered image stays while the menu is open; ctxMenu_Closed restores the normal
            // image when the menu closes.
            if (!this.ctxMenu.Visible)
            {
                pbActions.Image = Properties.Resources.DataGridCell_Actions;
            }
        }
        
        private void ctxMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            this.pbActions.Image = Properties.Resources.DataGridCell_Actions;
        }

        private void cboFilters_SelectedValueChanged(object sender, EventArgs e)
        {
            // Passes the selected DocumentPackageType, taken from the "Value" member of the bound
            // pair. Focus then returns to the tree so keyboard navigation continues there.
            OnSelectedFilter_Changed(this, new ObjectEventArgs(cboFilters.SelectedValue));
            trvLibrary.Focus();
        }

        #endregion

        #region Properties
        /// <summary>
        /// The setter always rebuilds the bindings. Assigning null clears them and leaves the
        /// title, visibility flags and filter list as they were.
        /// </summary>
        public OpenSaveLibraryItemModel OpenSaveLibraryItemModel
        {
            get { return _openSaveLibraryItem; }
            set
            {
                _openSaveLibraryItem = value;
                ResetAllBindings(); 
            }
        }

        /// <summary>
        /// Created once and reused afterwards, so every caller works against the same wrapper over
        /// the tree's nodes.
        /// </summary>
        public DocumentSelectionTreeModel DocumentSelectionTree
        {
            get
            {
                if (_documentSelectionTree == null)
                {
                    _documentSelectionTree = new DocumentSelectionTreeModel(this.trvLibrary.Nodes);
                }
                return _documentSelectionTree;
            }
        }

        /// <summary>
        /// The setter clears any previous selection first. In multi-selection mode it also adds the
        /// node to SelectedNodes so both selections agree. Setting null leaves nothing selected.
        /// </summary>
        public TreeNode SelectedNode
        {
            get { return this.trvLibrary.SelectedNode; }
            set
            {
                this.trvLibrary.ClearSelection();
                if (this.trvLibrary.EnabledMultiSelection && value != null)
                    this.trvLibrary.SelectedNodes.Add(value);
                this.trvLibrary.SelectedNode = value;
            }
        }

        /// <summary>
        /// Callers get a list in both modes. In single-selection mode it holds zero or one node, so
        /// they need not check EnabledMultiSelection themselves.
        /// </summary>
        public List<TreeNode> SelectedNodes
        {
            get
            {
                List<TreeNode> result = null;
                if (this.trvLibrary.EnabledMultiSelection)
                    result = this.trvLibrary.SelectedNodes;
                else
                    result = this.trvLibrary.SelectedNode == null ? new List<TreeNode>() : new List<TreeNode>() { this.trvLibrary.SelectedNode };

                return result;
            }
        }

        public string FileName
        {
            set { this.txtFilename.Text = value; }
        }

        public bool OkEnabled
        {
            set { this.btnOk.Enabled = value; }
        }

        public List<KeyValuePair<string, object>> BreadcrumbPath
        {
            set { this.breadcrumb.BreadcrumbPath = value; }
        }
        #endregion

        #region Methods
        public void InitializeLibraryResources()
        {
            trvLibrary.ImageList = DocumentPackageTypeUtil.CreateDocumentPackageTypeImageList();
        }

        /// <summary>
        /// With an Abort result, FormClosing does not raise Ok_Clicked.
        /// </summary>
        public void AbortOpenSaveLibraryItem()
        {
            this.DialogResult = DialogResult.Abort;
            this.Close();
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Each protected On... method raises its event only when there are subscribers; with none,
        /// the action is simply dropped.
        /// </summary>
        protected void OnNode_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (this.Node_AfterLabelEdit != null)
                this.Node_AfterLabelEdit(sender, e);
        }

        protected void OnLibrary_SelectedNodeChanged(object sender, TreeViewEventArgs e)
        {
            if (this.Library_SelectedNodeChanged != null)
                this.Library_SelectedNodeChanged(sender, e);
        }

        protected void OnLibrary_DrawNode(object sender, System.Windows.Forms.DrawTreeNodeEventArgs e)
        {
            if (this.Library_DrawNode != null)
                this.Library_DrawNode(sender, e);
        }

        protected void OnItem_Drag(object sender, DataObjectEventArgs e)
        {
            if (this.Item_Drag != null)
                this.Item_Drag(sender, e);
        }

        protected void OnDrag_Over(object sender, DataObjectEventArgs e)
        {
            if (this.Drag_Over != null)
                this.Drag_Over(sender, e);
        }

        protected void OnDrag_Drop(object sender, DragEventArgs e)
        {
            if (this.Drag_Drop != null)
                this.Drag_Drop(sender, e);
        }

        protected void OnBrowseLocal_Clicked(object sender, EventArgs e)
        {
            if (this.BrowseLocal_Clicked != null)
                this.BrowseLocal_Clicked(sender, e);
        }

        protected void OnContextMenu_Needed(object sender, ActionsNeededEventArgs e)
        {
            if (this.ContextMenu_Needed != null)
                this.ContextMenu_Needed(sender, e);
        }

        protected void OnContextMenu_ItemClicked(object sender, MenuEntryEventArgs e)
        {
            if (this.ContextMenu_ItemClicked != null)
                this.ContextMenu_ItemClicked(this, e);
        }

        protected void OnOk_Clicked(object sender, CancelEventArgs e)
        {
            if (this.Ok_Clicked != null)
                this.Ok_Clicked(sender, e);
        }

        protected void OnFolder_Browse(object sender, ObjectEventArgs e)
        {
            if (this.Folder_Browse != null)
                this.Folder_Browse(sender, e);
        }

        protected void OnSelectedFilter_Changed(object sender, ObjectEventArgs e)
        {
            if (this.SelectedFilter_Changed != null)
                this.SelectedFilter_Changed(sender, e);
        }

        protected void OnLibrary_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.Library_KeyDown != null)
                this.Library_KeyDown(sender, e);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Removes everything ResetAllBindings creates, so rebinding starts from a blank state;
        /// Dispose calls it too.
        /// </summary>
        private void ClearAllBindings()
        {
            this.txtFilename.DataBindings.Clear();
            this.ckCustomProperty1.DataBindings.Clear();
            this.cboFilters.DataSource = null;
            this.txtFilename.ValidationConstraint = null;
        }

        private void ResetAllBindings()
        {
            ClearAllBindings();

            if (OpenSaveLibraryItemModel != null)
            {
                this.Text = OpenSaveLibraryItemModel.Title;

                // OnPropertyChanged writes each keystroke back to the model's FileName instead of
                // waiting for validation.
                this.txtFilename.DataBindings.Add(CxValidationTextBox.PROPERTY_VALUE, OpenSaveLibraryItemModel, "FileName", false, DataSourceUpdateMode.OnPropertyChanged);
                // Multiple selection is enabled only when the model opens items; in every other
                // mode one node at a time can be chosen.
                this.trvLibrary.EnabledMultiSelection = OpenSaveLibraryItemModel.OpenType == OpenDialogType.Open;
                this.txtFilename.Visible = OpenSaveLibraryItemModel.Type == OpenSaveLibraryItemType.Save;
                this.lblFileName.Visible = OpenSaveLibraryItemModel.Type == OpenSaveLibraryItemType.Save;

                this.breadcrumb.Visible = ApplicationContext.Instance.IsWorkgroupEdition;

                this.btnBrowseLocal.Visible = OpenSaveLibraryItemModel.BrowseLocalVisible;

                if(OpenSaveLibraryItemModel.CustomProperty1 != null)
                {
                    this.ckCustomProperty1.Visible = true;
                    ckCustomProperty1.DataBindings.Add("Text", OpenSaveLibraryItemModel.CustomProperty1, "DisplayName", false, DataSourceUpdateMode.OnPropertyChanged);
                    ckCustomProperty1.DataBindings.Add("Checked", OpenSaveLibraryItemModel.CustomProperty1, "Value", false, DataSourceUpdateMode.OnPropertyChanged);
                }
                else
                {
                    this.ckCustomProperty1.Visible = false;
                }

                // The handler is detached while the data source is replaced and the default
                // chosen, so these programmatic changes do not raise SelectedFilter_Changed. It is
                // reattached below.
                this.cboFilters.SelectedValueChanged -= new EventHandler(cboFilters_SelectedValueChanged);
                // The list always starts with an All entry. When the model supplies filters, they
                // are appended and the whole list is sorted by display text, so All's position
                // depends on its text.
                List<KeyValuePair<string, DocumentPackageType>> fakeList = new List<KeyValuePair<string, DocumentPackageType>>();
                fakeList.Add(new KeyValuePair<string, DocumentPackageType>(DocumentPackageTypeUtil.GetFilterDisplayValue(DocumentPackageType.All), DocumentPackageType.All));
                if (OpenSaveLibraryItemModel.Filters != null)
                {
                    foreach (DocumentPackageType type in OpenSaveLibraryItemModel.Filters)
                    {
                        fakeList.Add(new KeyValuePair<string, DocumentPackageType>(DocumentPackageTypeUtil.GetFilterDisplayValue(type), type));
                    }
                    fakeList = fakeList.OrderBy((entry) => { return entry.Key; }).ToList();
                }

                this.cboFilters.DataSource = fakeList;

                if (OpenSaveLibraryItemModel.Filters != null && OpenSaveLibraryItemModel.Filters.Count > 0)
                {
                    // Preselects the model's first filter. When there are no filters, the combo
                    // keeps whatever the new data source selected.
                    this.cboFilters.SelectedValue = OpenSaveLibraryItemModel.Filters.ElementAt(0);
                }

                this.cboFilters.SelectedValueChanged += new EventHandler(cboFilters_SelectedValueChanged);

                // The filename rule is applied after the binding is in place; ClearAllBindings
                // removes it again.
                this.txtFilename.ValidationConstraint = OpenSaveEntry.FilenameValidation;
            }
        }

        #region I disposable implementation
        /// <summary>
        /// Every handler wired in InitializeComponent is detached, the bindings and tool tips are
        /// cleared, and the presenter is released. Any exception in that block is swallowed so that
        /// components and the base class are still disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    MenuUtil.ClearToolStripItemCollection(this.ctxMenu.Items, ToolStripItem_Click);
                    trvLibrary.DragDrop -= new System.Windows.Forms.DragEventHandler(this.trvLibrary_DragDrop);
                    trvLibrary.ItemDrag -= new System.Windows.Forms.ItemDragEventHandler(this.trvLibrary_ItemDrag);
                    trvLibrary.DragOver -= new System.Windows.Forms.DragEventHandler(this.trvLibrary_DragOver);
                    trvLibrary.SizeChanged -= new System.EventHandler(this.trvLibrary_SizeChanged);
                    trvLibrary.AfterLabelEdit -= new System.Windows.Forms.NodeLabelEditEventHandler(this.trvLibrary_AfterLabelEdit);
                    trvLibrary.AfterSelect -= new System.Windows.Forms.TreeViewEventHandler(this.trvLibrary_AfterSelect);
                    trvLibrary.DrawNode_Needed -= new EventHandler<DrawTreeNodeEventArgs>(trvLibrary_DrawNode_Needed);
                    trvLibrary.MouseDown -= trvLibrary_MouseDown;
                    trvLibrary.MouseUp -= trvLibrary_MouseUp;
                    trvLibrary.KeyDown -= trvLibrary_KeyDown;
                    trvLibrary.NodeMouseDoubleClick -= trvLibrary_NodeMouseDoubleClick;
                    trvLibrary.MouseMove -= new MouseEventHandler(trvLibrary_MouseMove);
                    btnBrowseLocal.LinkClicked -= new System.Windows.Forms.LinkLabelLinkClickedEventHandler(btnBrowseLocal_LinkClicked);
                    breadcrumb.Breadcrumb_Clicked -= new EventHandler<ObjectEventArgs>(breadcrumb_Breadcrumb_Clicked);
                    pbActions.Click -= new EventHandler(pbActions_Click);
                    pbActions.MouseMove -= new MouseEventHandler(pbActions_MouseMove);
                    pbActions.MouseLeave -= new EventHandler(pbActions_MouseLeave);
                    ctxMenu.Closed -= new ToolStripDropDownClosedEventHandler(ctxMenu_Closed);
                    this.FormClosing -= new FormClosingEventHandler(OpenSaveLibraryItem_FormClosing);
                    cboFilters.SelectedValueChanged -= new EventHandler(cboFilters_SelectedValueChanged);

                    ClearAllBindings();

                    if (toolTip != null)
                    {
                        toolTip.RemoveAll();
                    }

                    if(_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch
                {
                    // Ignored
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Builds and wires the controls. The top panel docks at the top and the button table at
        /// the bottom, and the tree panel fills the rest. The panel's dark background shows through
        /// its 1-pixel padding as a border around the borderless tree. btnOk and btnCancel are the
        /// accept and cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(OpenSaveLibraryItem));
            this.trvLibrary = new Almevan.Shared.UI.CtxTreeView();
            this.ctxMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.lblFileName = new System.Windows.Forms.Label();
            this.breadcrumb = new Almevan.Shared.UI.Breadcrumb();
            this.panTreeView = new System.Windows.Forms.Panel();
            this.btnBrowseLocal = new LinkLabel();
            this.pbActions = new System.Windows.Forms.PictureBox();
            this.cboFilters = new Almevan.Shared.UI.CxComboBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.ckCustomProperty1 = new System.Windows.Forms.CheckBox();
            this.txtFilename = new Almevan.Shared.UI.CxValidationTextBox();
            this.panTop = new System.Windows.Forms.Panel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panTreeView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbActions)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilename)).BeginInit();
            this.panTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // trvLibrary
            // 
            this.trvLibrary.AccessibleName = "trvLibrary";
            this.trvLibrary.AllowDrop = true;
            this.trvLibrary.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.trvLibrary.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.trvLibrary.DrawDefault = true;
            this.trvLibrary.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.trvLibrary.EnabledMultiSelection = false;
            this.trvLibrary.LabelEdit = true;
            this.trvLibrary.Location = new System.Drawing.Point(1, 1);
            this.trvLibrary.Margin = new System.Windows.Forms.Padding(1, 3, 1, 1);
            this.trvLibrary.Name = "trvLibrary";
            this.trvLibrary.Size = new System.Drawing.Size(566, 320);
            this.trvLibrary.TabIndex = 0;
            this.trvLibrary.DrawNode_Needed += new System.EventHandler<System.Windows.Forms.DrawTreeNodeEventArgs>(this.trvLibrary_DrawNode_Needed);
            this.trvLibrary.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.trvLibrary_AfterLabelEdit);
            this.trvLibrary.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.trvLibrary_ItemDrag);
            this.trvLibrary.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvLibrary_AfterSelect);
            this.trvLibrary.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.trvLibrary_NodeMouseDoubleClick);
            this.trvLibrary.SizeChanged += new System.EventHandler(this.trvLibrary_SizeChanged);
            this.trvLibrary.DragDrop += new System.Windows.Forms.DragEventHandler(this.trvLibrary_DragDrop);
            this.trvLibrary.DragOver += new System.Windows.Forms.DragEventHandler(this.trvLibrary_DragOver);
            this.trvLibrary.KeyDown += new System.Windows.Forms.KeyEventHandler(this.trvLibrary_KeyDown);
            this.trvLibrary.MouseDown += new System.Windows.Forms.MouseEventHandler(this.trvLibrary_MouseDown);
            this.trvLibrary.MouseMove += new System.Windows.Forms.MouseEventHandler(this.trvLibrary_MouseMove);
            this.trvLibrary.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trvLibrary_MouseUp);
            // 
            // ctxMenu
            // 
            this.ctxMenu.AccessibleName = "ctxMenu";
            this.ctxMenu.Name = "ctxMenu";
            this.ctxMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.ctxMenu.Size = new System.Drawing.Size(61, 4);
            this.ctxMenu.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.ctxMenu_Closed);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleName = "btnCancel";
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(414, 31);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(74, 24);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.AccessibleName = "btnOk";
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnOk.BackColor = System.Drawing.Color.White;
            this.btnOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnOk.ButtonStyle = Almevan.Shared.UI.ButtonStyle.Highlight;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOk.ForeColor = System.Drawing.Color.White;
            this.btnOk.Location = new System.Drawing.Point(491, 31);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(74, 24);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // lblFileName
            // 
            this.lblFileName.AccessibleName = "lblFileName";
            this.lblFileName.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblFileName.AutoSize = true;
            this.lblFileName.Location = new System.Drawing.Point(0, 36);
            this.lblFileName.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(55, 13);
            this.lblFileName.TabIndex = 3;
            this.lblFileName.Text = "File name:";
            // 
            // breadcrumb
            // 
            this.breadcrumb.AccessibleName = "breadcrumb";
            this.breadcrumb.AfterSizeChangedEnabled = true;
            this.breadcrumb.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.breadcrumb.BackColor = System.Drawing.Color.White;
            this.breadcrumb.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.breadcrumb.Location = new System.Drawing.Point(3, 3);
            this.breadcrumb.Name = "breadcrumb";
            this.breadcrumb.Padding = new System.Windows.Forms.Padding(1);
            this.breadcrumb.Size = new System.Drawing.Size(387, 21);
            this.breadcrumb.TabIndex = 1;
            this.breadcrumb.Breadcrumb_Clicked += new System.EventHandler<Almevan.Shared.ObjectEventArgs>(this.breadcrumb_Breadcrumb_Clicked);
            // 
            // panTreeView
            // 
            this.panTreeView.AccessibleName = "panTreeView";
            this.panTreeView.BackColor = System.Drawing.Color.DarkGray;
            this.panTreeView.Controls.Add(this.trvLibrary);
            this.panTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panTreeView.Location = new System.Drawing.Point(8, 44);
            this.panTreeView.Name = "panTreeView";
            this.panTreeView.Padding = new System.Windows.Forms.Padding(1);
            this.panTreeView.Size = new System.Drawing.Size(568, 322);
            this.panTreeView.TabIndex = 7;
            // 
            // btnBrowseLocal
            // 
            this.btnBrowseLocal.AccessibleName = "btnBrowseLocal";
            this.btnBrowseLocal.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(146)))), ((int)(((byte)(236)))));
            this.btnBrowseLocal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseLocal.AutoSize = true;
            this.btnBrowseLocal.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnBrowseLocal.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnBrowseLocal.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.btnBrowseLocal.Location = new System.Drawing.Point(441, 5);
            this.btnBrowseLocal.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.btnBrowseLocal.Name = "btnBrowseLocal";
            this.btnBrowseLocal.Size = new System.Drawing.Size(107, 13);
            this.btnBrowseLocal.TabIndex = 8;
            this.btnBrowseLocal.TabStop = true;
            this.btnBrowseLocal.Text = "Browse My Computer";
            this.btnBrowseLocal.Visible = false;
            this.btnBrowseLocal.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnBrowseLocal.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnBrowseLocal_LinkClicked);
            // 
            // pbActions
            // 
            this.pbActions.AccessibleName = "pbActions";
            this.pbActions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbActions.Image = global::Almevan.Shared.UI.Properties.Resources.DataGridCell_Actions;
            this.pbActions.Location = new System.Drawing.Point(551, 5);
            this.pbActions.Name = "pbActions";
            this.pbActions.Size = new System.Drawing.Size(14, 14);
            this.pbActions.TabIndex = 9;
            this.pbActions.TabStop = false;
            this.pbActions.Click += new System.EventHandler(this.pbActions_Click);
            this.pbActions.MouseLeave += new System.EventHandler(this.pbActions_MouseLeave);
            this.pbActions.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbActions_MouseMove);
            // 
            // cboFilters
            // 
            this.cboFilters.AccessibleName = "cboFilters";
            this.cboFilters.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.cboFilters.DisplayMember = "Key";
            this.cboFilters.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboFilters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFilters.FormattingEnabled = true;
            this.cboFilters.Location = new System.Drawing.Point(208, 32);
            this.cboFilters.MaxDropDownItems = 13;
            this.cboFilters.Name = "cboFilters";
            this.cboFilters.Size = new System.Drawing.Size(200, 21);
            this.cboFilters.TabIndex = 10;
            this.cboFilters.ValueMember = "Value";
            this.cboFilters.SelectedValueChanged += new System.EventHandler(this.cboFilters_SelectedValueChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.lblFileName, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.cboFilters, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.ckCustomProperty1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtFilename, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnOk, 4, 1);
            this.tableLayoutPanel1.SetColumnSpan(this.ckCustomProperty1, 5);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(8, 366);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 8, 0, 0);
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(568, 58);
            this.tableLayoutPanel1.TabIndex = 11;
            // 
            // ckCustomProperty1
            // 
            this.ckCustomProperty1.AccessibleName = "ckCustomProperty1";
            this.ckCustomProperty1.AutoSize = true;
            this.ckCustomProperty1.Location = new System.Drawing.Point(3, 11);
            this.ckCustomProperty1.Name = "ckCustomProperty1";
            this.ckCustomProperty1.Size = new System.Drawing.Size(15, 14);
            this.ckCustomProperty1.TabIndex = 11;
            this.ckCustomProperty1.UseVisualStyleBackColor = true;
            this.ckCustomProperty1.Visible = false;
            // 
            // txtFilename
            // 
            this.txtFilename.AccessibleName = "txtFilename";
            this.txtFilename.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFilename.AutoSize = false;
            this.txtFilename.Location = new System.Drawing.Point(61, 33);
            this.txtFilename.Name = "txtFilename";
            this.txtFilename.Size = new System.Drawing.Size(141, 20);
            this.txtFilename.TabIndex = 12;
            this.txtFilename.ThemeName = "AlmevanTheme";
            this.txtFilename.Value = "";
            // 
            // panTop
            // 
            this.panTop.Controls.Add(this.pbActions);
            this.panTop.Controls.Add(this.btnBrowseLocal);
            this.panTop.Controls.Add(this.breadcrumb);
            this.panTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panTop.Location = new System.Drawing.Point(8, 17);
            this.panTop.Name = "panTop";
            this.panTop.Size = new System.Drawing.Size(568, 27);
            this.panTop.TabIndex = 12;
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 5000;
            this.toolTip.InitialDelay = 0;
            this.toolTip.ReshowDelay = 0;
            // 
            // OpenSaveLibraryItem
            // 
            this.AcceptButton = this.btnOk;
            this.AccessibleName = "OpenSaveLibraryItem";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(584, 432);
            this.Controls.Add(this.panTreeView);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.panTop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "OpenSaveLibraryItem";
            this.Padding = new System.Windows.Forms.Padding(8, 17, 8, 8);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OpenSaveLibraryItem_FormClosing);
            this.panTreeView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbActions)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilename)).EndInit();
            this.panTop.ResumeLayout(false);
            this.panTop.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region IBaseView Interface Implementation

        /// <summary>
        /// Implements the presenter-facing Show by forwarding to the base form's Show, which opens
        /// the form modelessly.
        /// </summary>
        void Presentation.IBaseView.Show()
        {
            base.Show();
        }

        #endregion

        #endregion
    }
    #endregion
}
