/*
 * A user control that serves as the view of ProfileEditorControlPresenter. It shows a
 * specification definition as a tree, hosts a detail control and a search-results panel, and
 * offers File and Actions menus. Most user input becomes events that the presenter handles: file
 * commands, search, selection changes, renames and requests for action lists. The presenter
 * answers by setting SpecificationDefinitionModel, by filling ActionsNeededEventArgs, or by
 * setting Cancel on the args. Tree children are built only one level ahead of what is expanded.
 * The control registers with the presenter once its controls exist, and in Dispose it unregisters
 * and detaches every wired handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.UI.Presentation;
using Telerik.WinControls.UI;

namespace Almevan.Shared.Xml.UI
{
    public class ProfileEditorControl : GenericDialogControl, IProfileEditorControlView
    {
        #region Fields
        /// <summary>
        /// Set once in the constructor; used for registration, for the read-only check before a
        /// label edit, and for unregistering in Dispose.
        /// </summary>
        private ProfileEditorControlPresenter _presenter;

        /// <summary>
        /// Backing field of SpecificationDefinitionModel; null means the tree is empty and lazy
        /// loading and edit checks are skipped or unavailable.
        /// </summary>
        private SpecificationDefinitionModel _specificationDefinitionModel;
        #endregion

        #region Ctors
        public ProfileEditorControl(ProfileEditorControlPresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();
            InitializeDisplay();

            // Runs last so that the menus, the tree and its image list already exist for anything
            // the presenter does while registering the view.
            _presenter.RegisterView(this, Resources.Resource.ResourceManager); 
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// Rebuilds the recent-file items on every opening of the File menu from whatever the
        /// RecentFiles_Needed handler put into the args. Each rebuilt item gets the recent-file
        /// click handler, and mnuMenuFileSaveAs and the separator are passed along as anchors.
        /// Errors are logged so the menu still opens.
        /// </summary>
        private void mnuMenuFile_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                var recentFiles = new RecentFilesNeededEventArgs();
                OnRecentFiles_Needed(this, recentFiles);
                MenuUtil.UpdateRecentFiles(mnuMenuFile, recentFiles.RecentFiles, mnuMenuFile_RecentFile_Clicked, mnuMenuFileSaveAs, mnuMenuFileSeparator1);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void mnuMenuFile_RecentFile_Clicked(object sender, EventArgs e)
        {
            // Forwards the Tag of the clicked item unchanged, so the presenter receives the same
            // value it handed out through RecentFiles_Needed.
            OnRecentFile_Clicked(this, new ObjectEventArgs((sender as ToolStripMenuItem).Tag));
        }

        private void mnuMenuFileNewBlank_Click(object sender, EventArgs e)
        {
            OnCreateNew_Clicked(sender, e);
        }

        private void mnuMenuFileNewFromXsd_Click(object sender, EventArgs e)
        {
            OnCreateFromXsd_Clicked(sender, e);
        }

        private void mnuMenuFileOpen_Click(object sender, EventArgs e)
        {
            OnOpen_Clicked(sender, e);
        }

        private void mnuMenuFileSave_Click(object sender, EventArgs e)
        {
            OnSave_Clicked(sender, e);
        }

        private void mnuMenuFileSaveAs_Click(object sender, EventArgs e)
        {
            OnSaveAs_Clicked(sender, e);
        }

        private void mnuMenuFileClose_Click(object sender, EventArgs e)
        {
            try
            {
                CloseForm();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// The Actions menu is rebuilt from scratch on each opening: old items are cleared with
        /// their click handler detached, then new ones are added only if no subscriber cancelled. A
        /// cancelled request leaves the menu empty.
        /// </summary>
        private void mnuMenuActions_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                MenuUtil.ClearToolStripItemCollection(mnuMenuActions.DropDownItems, mnuMenuActions_ItemClicked);
                var args = new ActionsNeededEventArgs();
                if (OnActions_Needed(this, args))
                {
                    MenuUtil.AddToolStripItemsToCollection(mnuMenuActions.DropDownItems, args.Actions, false, mnuMenuActions_ItemClicked);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Shared by the Actions menu and the context menu. Each item carries its MenuEntry in Tag,
        /// and items with any other sender or tag are ignored.
        /// </summary>
        private void mnuMenuActions_ItemClicked(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem mnu = sender as ToolStripMenuItem;
                if (mnu != null)
                {
                    MenuEntry action = mnu.Tag as MenuEntry;
                    if (action != null)
                    {
                        action.PerformAction();
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void txtSearch_Search_Clicked(object sender, SearchStringEventArgs e)
        {
            OnSearch_Clicked(sender, e);
        }

        private void txtSearch_Clear_Clicked(object sender, EventArgs e)
        {
            OnClear_Clicked(sender, e);
        }

        /// <summary>
        /// Loads data lazily. Before a node expands, each of its children has its own sub-nodes
        /// filled in by the model. For example, expanding a node with children A and B builds the
        /// children of A and B, so the tree is always one level ahead of what is visible.
        /// </summary>
        private void trvSpecificationDefinition_NodeExpandedChanging(object sender, RadTreeViewCancelEventArgs e)
        {
            try
            {
                if (SpecificationDefinitionModel != null && e.Node != null)
                {
                    foreach (CxTreeNode subNode in e.Node.Nodes)
                    {
                        SpecificationDefinitionModel.ProcessSubNodes(subNode.BaseNode);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// When the expanded node has exactly one child and that child's entity is a Sequence or a
        /// Choice, the child is expanded too. For instance, an element whose only content is a
        /// sequence opens straight to the sequence's members.
        /// </summary>
        private void trvSpecificationDefinition_NodeExpandedChanged(object sender, RadTreeViewEventArgs e)
        {
            try
            {
                if (e.Node is CxTreeNode && e.Node.Nodes.Count == 1)
                {
                    RadTreeNode node = e.Node.Nodes[0];
                    object entity = ((CxTreeNode)node).BaseNode.Tag;
                    if (entity is Sequence || entity is Choice)
                    {
                        node.Expand();
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void trvSpecificationDefinition_SelectedNodeChanged(object sender, RadTreeViewEventArgs e)
        {
            try
            {
                // Selection changes that leave nothing selected are not reported here. The
                // right-click handler raises Element_SelectionChanged itself after clearing the
                // selection.
                if (trvSpecificationDefinition.SelectedNodes.Count > 0)
                {
                    OnElementSelectionChanged(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void trvSpecificationDefinition_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Keys are ignored while a label is being edited, so typing a name cannot trigger
                // shortcuts or expansion.
                if (!trvSpecificationDefinition.IsEditing)
                {
                    if (e.KeyCode == Keys.Multiply)
                    {
                        // Shift with numpad * and no selection expands every top-level node.
                        // Otherwise, numpad * expands only the selected node.
                        if (e.Shift && trvSpecificationDefinition.SelectedNode == null)
                        {
                            foreach (RadTreeNode node in trvSpecificationDefinition.Nodes)
                            {
                                node.Expand();
                            }
                        }
                        else
                        {
                            trvSpecificationDefinition.SelectedNode.Expand();
                        }
                        e.Handled = true;
                    }
                    else if (e.KeyCode != Keys.ControlKey &&
                        e.KeyCode != Keys.ShiftKey &&
                        e.KeyCode != Keys.Left &&
                        e.KeyCode != Keys.Up &&
                        e.KeyCode != Keys.Right &&
                        e.KeyCode != Keys.Down &&
                        e.KeyCode != Keys.Add &&
                        e.KeyCode != Keys.Subtract)
                    {
                        var args = new ActionsNeededEventArgs();
                        if (OnActions_Needed(this, args))
                        {
                            // Matching uses e.KeyData, which holds the key together with its
                            // modifiers. Ctrl+D, for example, matches only an entry whose
                            // ShortcutKeys is Keys.Control | Keys.D. If two entries share a
                            // shortcut, the first one listed wins.
                            var action = args.Actions.FirstOrDefault(entry => entry.ShortcutKeys == e.KeyData);
                            if (action != null)
                            {
                                action.PerformAction();
                                e.Handled = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// A right-click on empty space clears the selection and reports it. A right-click on an
        /// unselected node selects that node. A right-click inside an existing multi-selection
        /// keeps it, so the actions apply to every selected node. The context menu is then rebuilt
        /// the same way as the Actions menu and shown at the cursor.
        /// </summary>
        private void trvSpecificationDefinition_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    var node = trvSpecificationDefinition.GetNodeAt(e.Location);
                    if (node == null)
                    {
                        trvSpecificationDefinition.ClearSelection();
                        OnElementSelectionChanged(this, EventArgs.Empty);
                    }
                    else if (!trvSpecificationDefinition.SelectedNodes.Contains(node))
                    {
                        trvSpecificationDefinition.SelectedNode = node;
                    }
                    MenuUtil.ClearToolStripItemCollection(ctxMenuActions.Items, mnuMenuActions_ItemClicked);
                    var args = new ActionsNeededEventArgs();
                    if (OnActions_Needed(this, args))
                    {
                        MenuUtil.AddToolStripItemsToCollection(ctxMenuActions.Items, args.Actions, false, mnuMenuActions_ItemClicked);
                        ctxMenuActions.Show(MousePosition);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Cancels a label edit when the presenter reports read-only or when the detail model says
        /// the entity's name cannot be edited. The entity is judged against its root entity and the
        /// schema of its referenced specification, which is null when there is no reference.
        /// </summary>
        private void trvSpecificationDefinition_Editing(object sender, TreeNodeEditingEventArgs e)
        {
            try
            {
                if (e.Node is CxTreeNode)
                {
                    var baseNode = ((CxTreeNode)e.Node).BaseNode;
                    object rootEntity = BaseEditorControlPresenter.GetRootEntity(baseNode);
                    var refSchema = SpecificationDefinitionModel.GetSpecificationSchemaReference(baseNode);
                    var specSchema = refSchema != null ? refSchema.SpecificationSchema : null;
                    e.Cancel = _presenter.IsReadOnly() || !SpecificationDefinitionDetailModel.EditNameEnabled(baseNode.Tag, rootEntity, specSchema);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void trvSpecificationDefinition_EditorInitialized(object sender, TreeNodeEditorInitializedEventArgs e)
        {
            try
            {
                // Seeds the editor with the node's current text, so editing starts from the
                // displayed name.
                e.Editor.Value = e.Node.Text;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void trvSpecificationDefinition_Edited(object sender, TreeNodeEditedEventArgs e)
        {
            try
            {
                if (e.NodeElement != null && e.NodeElement.Data is CxTreeNode)
                {
                    var node = e.NodeElement.Data as CxTreeNode;
                    // The node text already holds the typed name here. If a subscriber cancels the
                    // rename, the text reverts to the BaseNode's text, so the tree goes back to
                    // the name the model still holds.
                    if (!OnNode_Renamed(this, new NodeRenamedEventArgs(node.BaseNode, node.Text)))
                    {
                        node.Text = node.BaseNode.Text;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        #endregion

        #region Properties
        public SpecificationDefinitionModel SpecificationDefinitionModel
        {
            get
            {
                return _specificationDefinitionModel;
            }

            // Assigning a model clears the tree and then fills it from the model's representation,
            // while null leaves it empty. When the model yields nodes, the first one is selected
            // and expanded, which also runs the lazy loading for its children.
            set
            {
                this._specificationDefinitionModel = value;
                this.trvSpecificationDefinition.Nodes.Clear();
                if (_specificationDefinitionModel != null)
                {
                    this.trvSpecificationDefinition.RootNodes = SpecificationDefinitionModel.GetSpecificationDefinitionRepresentation();
                    if (trvSpecificationDefinition.Nodes.Count > 0)
                    {
                        trvSpecificationDefinition.SelectedNode = trvSpecificationDefinition.Nodes[0];
                        trvSpecificationDefinition.Nodes[0].Expand();
                    }
                }
            }
        }

        #region IProfileEditorControlView Members
        /// <summary>
        /// Returns the children of the single top-level node, but only when there is exactly one
        /// top-level node and its BaseNode contains nodes; otherwise null. The as-cast also yields
        /// null if that node collection is not a List&lt;BaseNode&gt;.
        /// </summary>
        public List<BaseNode> RootNodes
        {
            get
            {
                if (this.trvSpecificationDefinition.Nodes.Count == 1)
                {
                    var rootNode = this.trvSpecificationDefinition.Nodes[0] as CxTreeNode;
                    if (rootNode.BaseNode.ContainsNode)
                    {
                        return rootNode.BaseNode.Nodes as List<BaseNode>;
                    }
                }
                return null;
            }
        }

        public List<BaseNode> SelectedNodes
        {
            get
            {
                return trvSpecificationDefinition.SelectedBaseNodes;
            }
        }

        public SpecificationDefinitionDetailControlPresenter ShowSpecificationDefinitionDetailControl()
        {
            // The detail and search-results controls are hosted by this control, while the item
            // editor, the schematron editor and the create dialog are opened against TopForm.
            return NavigationManager.Instance.ShowSpecificationDefinitionDetailControl(this);
        }

        public ItemEditorControlPresenter ShowItemEditor()
        {
            return NavigationManager.Instance.ShowItemEditor(TopForm);
        }

        public SchematronEditorControlPresenter ShowSchematronEditor()
        {
            return NavigationManager.Instance.ShowSchematronEditor(TopForm);
        }

        public void SelectNode(string path)
        {
        }

        public CreateElementDialogResult ShowCreateElementDialog(CreateElementDialogArgs args, string title)
        {
            return NavigationManager.Instance.ShowCreateElementDialog(TopForm, args, title);
        }

        public SearchResultsControlPresenter ShowSearchResultsControl()
        {
            return NavigationManager.Instance.ShowSearchResultsControl(this);
        }

        /// <summary>
        /// The results panel and the tree are both docked to fill the same tab page, with the panel
        /// in front. Hiding the panel after disposing its contents and clearing the search text
        /// shows the tree again.
        /// </summary>
        public void HideSearchResultsControl()
        {
            ClearSearchResultsControl();
            txtSearch.Clear();
            panSearchResults.Visible = false;
        }

        /// <summary>
        /// Inserts under the first top-level node, the same level that RootNodes returns, so the
        /// tree must already have a top-level node. With no index the node is appended; with one it
        /// is inserted at that position.
        /// </summary>
        public void AddRootNode(BaseNode node, int? indexOf = null)
        {
            if (indexOf.HasValue)
            {
                this.trvSpecificationDefinition.Nodes[0].Nodes.Insert(indexOf.Value, new CxTreeNode(node));
            }
            else
            {
                this.trvSpecificationDefinition.Nodes[0].Nodes.Add(new CxTreeNode(node));
            }
        }

        /// <summary>
        /// Shows the child nodes of a node anew from its entity (its attributes once changed), the expanded nodes kept.
        /// </summary>
        public void RefreshNode(BaseNode node)
        {
            // Finds the tree node whose BaseNode is this exact instance; nothing happens when none
            // is found. The lambda casts every node to CxTreeNode.
            RadTreeNode treeNode = this.trvSpecificationDefinition.Find(entry => ((CxTreeNode)entry).BaseNode == node);
            if (treeNode != null)
            {
                List<CxTreeViewExpandedNode> expandedNodes = this.trvSpecificationDefinition.GetExpandedNodes();
                // Clearing first makes the rebuilt children come only from the fresh pass over the
                // entity.
                node.Nodes.Clear();
                SpecificationDefinitionModel.ProcessSubNodes(node);
                // ToList copies the children before removal, because removing nodes while
                // enumerating the live collection would change it mid-loop.
                foreach (RadTreeNode childNode in treeNode.Nodes.ToList())
                {
                    childNode.Remove();
                }
                foreach (BaseNode childNode in node.Nodes)
                {
                    // Each new child gets its own sub-nodes before it is added, keeping the same
                    // one-level-ahead rule as the expand handler. The expanded nodes saved above
                    // are then reopened.
                    SpecificationDefinitionModel.ProcessSubNodes(childNode);
                    treeNode.Nodes.Add(new CxTreeNode(childNode));
                }
                this.trvSpecificationDefinition.ExpandNodes(expandedNodes);
            }
        }
        #endregion
        #endregion

        #region Methods
        internal void AddSpecificationDefinitionDetailControl(SpecificationDefinitionDetailControl control)
        {
            // The children are copied to a list first because disposing a control removes it from
            // its parent's Controls, which would alter the collection during the loop.
            foreach (Control ctrlChild in CollectionUtil.GetListFromEnumerator<Control>(tabPageDetail.Controls.GetEnumerator()))
            {
                ctrlChild.Dispose();
            }
            control.Dock = DockStyle.Fill;
            tabPageDetail.Controls.Add(control);
        }

        internal void AddSearchResultsControl(Shared.UI.SearchResultsControl control)
        {
            // Any earlier results control is disposed before the new one is docked in and the
            // panel is shown over the tree.
            ClearSearchResultsControl();
            control.Dock = DockStyle.Fill;
            panSearchResults.Controls.Add(control);
            panSearchResults.Visible = true;
        }

        /// <summary>
        /// Hides New, Open and Save As when file management is off, while Save and Close stay
        /// available. The recent-files handler is always removed before it is conditionally
        /// re-added, so repeated calls never stack it. Calling this twice with true, for example,
        /// still leaves exactly one subscription.
        /// </summary>
        internal void SetMenuVisibility(bool allowFileManagement)
        {
            this.mnuMenuFileNew.Available = allowFileManagement;
            this.mnuMenuFileOpen.Available = allowFileManagement;
            this.mnuMenuFileSaveAs.Available = allowFileManagement;
            mnuMenuFile.DropDownOpening -= new EventHandler(mnuMenuFile_DropDownOpening);
            if (allowFileManagement)
            {
                mnuMenuFile.DropDownOpening += new EventHandler(mnuMenuFile_DropDownOpening);
            }
        }
        #endregion

        #region Events
        [Category("Almevan")]
        public event EventHandler<RecentFilesNeededEventArgs> RecentFiles_Needed;

        [Category("Almevan")]
        public event EventHandler<EventArgs> CreateNew_Clicked;

        [Category("Almevan")]
        public event EventHandler<EventArgs> CreateFromXsd_Clicked;

        [Category("Almevan")]
        public event EventHandler<EventArgs> Open_Clicked;

        [Category("Almevan")]
        public event EventHandler<EventArgs> Save_Clicked;

        [Category("Almevan")]
        public event EventHandler<EventArgs> SaveAs_Clicked;

        [Category("Almevan")]
        public event EventHandler<ObjectEventArgs> RecentFile_Clicked;

        [Category("Almevan")]
        public event EventHandler<ActionsNeededEventArgs> Actions_Needed;

        [Category("Almevan")]
        public event EventHandler<SearchStringEventArgs> Search_Clicked;

        [Category("Almevan")]
        public event EventHandler<EventArgs> Search_Closed;

        [Category("Almevan")]
        public event EventHandler<EventArgs> Element_SelectionChanged;

        [Category("Almevan")]
        public event EventHandler<NodeRenamedEventArgs> Node_Renamed;

        protected void OnRecentFiles_Needed(object sender, RecentFilesNeededEventArgs e)
        {
            if (RecentFiles_Needed != null)
            {
                RecentFiles_Needed(sender, e);
            }
        }

        protected void OnRecentFile_Clicked(object sender, ObjectEventArgs e)
        {
            if (RecentFile_Clicked != null)
            {
                RecentFile_Clicked(sender, e);
            }
        }

        protected void OnCreateNew_Clicked(object sender, EventArgs e)
        {
            if (CreateNew_Clicked != null)
            {
                CreateNew_Clicked(sender, e);
            }
        }

        protected void OnCreateFromXsd_Clicked(object sender, EventArgs e)
        {
            if (CreateFromXsd_Clicked != null)
            {
                CreateFromXsd_Clicked(sender, e);
            }
        }

        protected void OnOpen_Clicked(object sender, EventArgs e)
        {
            if (Open_Clicked != null)
            {
                Open_Clicked(sender, e);
            }
        }

        protected void OnSave_Clicked(object sender, EventArgs e)
        {
            if (Save_Clicked != null)
            {
                Save_Clicked(sender, e);
            }
        }

        protected void OnSaveAs_Clicked(object sender, EventArgs e)
        {
            if (SaveAs_Clicked != null)
            {
                SaveAs_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Returns true unless a subscriber set Cancel, so with no subscriber the caller goes on to
        /// use args.Actions as constructed.
        /// </summary>
        protected bool OnActions_Needed(object sender, ActionsNeededEventArgs e)
        {
            if (Actions_Needed != null)
            {
                Actions_Needed(sender, e);
            }
            return !e.Cancel;
        }

        protected void OnSearch_Clicked(object sender, SearchStringEventArgs e)
        {
            if (Search_Clicked != null)
            {
                Search_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Clearing the search box is reported as the search being closed, through Search_Closed.
        /// </summary>
        protected void OnClear_Clicked(object sender, EventArgs e)
        {
            if (Search_Closed != null)
            {
                Search_Closed(sender, e);
            }
        }

        protected void OnElementSelectionChanged(object sender, EventArgs e)
        {
            if (Element_SelectionChanged != null)
            {
                Element_SelectionChanged(sender, e);
            }
        }

        protected bool OnNode_Renamed(object sender, NodeRenamedEventArgs e)
        {
            if (Node_Renamed != null)
            {
                Node_Renamed(sender, e);
            }
            // True means the rename stands. False makes the Edited handler restore the old text.
            return !e.Cancel;
        }
        #endregion

        #region Disposing
        private void InitializeDisplay()
        {
            this.mnuMenu.Renderer = MenuRenderer.Instance;
            this.ctxMenuActions.Renderer = MenuRenderer.Instance;

            // Images are keyed by the string name of each SpecificationSchemaEntityType value:
            // ElementGroupReference, Choice, Sequence and Element.
            this.trvSpecificationDefinition.ImageList = new ImageList();
            this.trvSpecificationDefinition.ImageList.Images.Add(SpecificationSchemaEntityType.ElementGroupReference.ToString(), global::Almevan.Shared.Xml.UI.Properties.Resources.ElementGroupReference);
            this.trvSpecificationDefinition.ImageList.Images.Add(SpecificationSchemaEntityType.Choice.ToString(), global::Almevan.Shared.Xml.UI.Properties.Resources.Choice);
            this.trvSpecificationDefinition.ImageList.Images.Add(SpecificationSchemaEntityType.Sequence.ToString(), global::Almevan.Shared.Xml.UI.Properties.Resources.Sequence);
            this.trvSpecificationDefinition.ImageList.Images.Add(SpecificationSchemaEntityType.Element.ToString(), global::Almevan.Shared.Xml.UI.Properties.Resources.Element);
        }

        private void ClearSearchResultsControl()
        {
            // Same copy-then-dispose pattern as the detail tab. The final Clear empties the
            // collection of anything disposing did not remove.
            foreach (Control ctrlChild in CollectionUtil.GetListFromEnumerator<Control>(panSearchResults.Controls.GetEnumerator()))
            {
                ctrlChild.Dispose();
            }
            panSearchResults.Controls.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaching runs inside a swallowing try, so an exception there still lets
                // components and the base class be disposed.
                try
                {
                    // Detaches the click handler from the recent-file items that were added to the
                    // File menu at run time.
                    MenuUtil.UnbindEvent(mnuMenuFile, mnuMenuFile_RecentFile_Clicked);
                    MenuUtil.ClearToolStripItemCollection(mnuMenuActions.DropDownItems, mnuMenuActions_ItemClicked);
                    MenuUtil.ClearToolStripItemCollection(ctxMenuActions.Items, mnuMenuActions_ItemClicked);
                    mnuMenuFile.DropDownOpening -= new EventHandler(mnuMenuFile_DropDownOpening);
                    this.mnuMenuFileNewBlank.Click -= new EventHandler(mnuMenuFileNewBlank_Click);
                    this.mnuMenuFileNewFromXsd.Click -= new EventHandler(mnuMenuFileNewFromXsd_Click);
                    this.mnuMenuFileOpen.Click -= new EventHandler(mnuMenuFileOpen_Click);
                    this.mnuMenuFileSave.Click -= new EventHandler(mnuMenuFileSave_Click);
                    this.mnuMenuFileSaveAs.Click -= new EventHandler(mnuMenuFileSaveAs_Click);
                    this.mnuMenuFileClose.Click -= new EventHandler(mnuMenuFileClose_Click);
                    mnuMenuActions.DropDownOpening -= new EventHandler(mnuMenuActions_DropDownOpening);
                    txtSearch.Search_Clicked -= txtSearch_Search_Clicked;
                    txtSearch.Clear_Clicked -= txtSearch_Clear_Clicked;
                    trvSpecificationDefinition.NodeExpandedChanging -= this.trvSpecificationDefinition_NodeExpandedChanging;
                    trvSpecificationDefinition.NodeExpandedChanged -= this.trvSpecificationDefinition_NodeExpandedChanged;
                    this.trvSpecificationDefinition.SelectedNodeChanged -= this.trvSpecificationDefinition_SelectedNodeChanged;
                    this.trvSpecificationDefinition.KeyDown -= this.trvSpecificationDefinition_KeyDown;
                    this.trvSpecificationDefinition.MouseClick -= this.trvSpecificationDefinition_MouseClick;
                    this.trvSpecificationDefinition.Editing -= this.trvSpecificationDefinition_Editing;
                    this.trvSpecificationDefinition.EditorInitialized -= this.trvSpecificationDefinition_EditorInitialized;
                    this.trvSpecificationDefinition.Edited -= this.trvSpecificationDefinition_Edited;
                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch { } //Cannot do anything

                // The container owns ctxMenuActions, which is created with it, so disposing it
                // releases the context menu as well.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mnuMenu = new System.Windows.Forms.MenuStrip();
            this.mnuMenuFile = new Almevan.Shared.UI.ImageToolStripMenuItem();
            this.mnuMenuFileNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileNewBlank = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileNewFromXsd = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMenuFileClose = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuActions = new Almevan.Shared.UI.ImageToolStripMenuItem();
            this.sptMain = new System.Windows.Forms.SplitContainer();
            this.tabControlExplorer = new Almevan.Shared.UI.TabControl();
            this.tabPageExplorer = new Almevan.Shared.UI.TabPage();
            this.panSearchResults = new System.Windows.Forms.Panel();
            this.trvSpecificationDefinition = new Almevan.Shared.UI.CxTreeView();
            this.panSearch = new System.Windows.Forms.Panel();
            this.txtSearch = new Almevan.Shared.UI.SearchBox();
            this.tabControlDetail = new Almevan.Shared.UI.TabControl();
            this.tabPageDetail = new Almevan.Shared.UI.TabPage();
            this.ctxMenuActions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuMenu.SuspendLayout();
            this.sptMain.Panel1.SuspendLayout();
            this.sptMain.Panel2.SuspendLayout();
            this.sptMain.SuspendLayout();
            this.tabControlExplorer.SuspendLayout();
            this.tabPageExplorer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trvSpecificationDefinition)).BeginInit();
            this.panSearch.SuspendLayout();
            this.tabControlDetail.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnuMenu
            // 
            this.mnuMenu.AccessibleName = "mnuMenu";
            this.mnuMenu.AutoSize = false;
            this.mnuMenu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(235)))));
            this.mnuMenu.GripMargin = new System.Windows.Forms.Padding(0);
            this.mnuMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuFile,
            this.mnuMenuActions});
            this.mnuMenu.Location = new System.Drawing.Point(0, 0);
            this.mnuMenu.Name = "mnuMenu";
            this.mnuMenu.Padding = new System.Windows.Forms.Padding(0);
            this.mnuMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.mnuMenu.Size = new System.Drawing.Size(1008, 20);
            this.mnuMenu.TabIndex = 0;
            // 
            // mnuMenuFile
            // 
            this.mnuMenuFile.AccessibleName = "mnuMenuFile";
            this.mnuMenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuFileNew,
            this.mnuMenuFileOpen,
            this.mnuMenuFileSave,
            this.mnuMenuFileSaveAs,
            this.mnuMenuFileSeparator1,
            this.mnuMenuFileClose});
            this.mnuMenuFile.Name = "mnuMenuFile";
            this.mnuMenuFile.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.mnuMenuFile.Size = new System.Drawing.Size(56, 20);
            this.mnuMenuFile.Text = "FILE";
            this.mnuMenuFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mnuMenuFile.DropDownOpening += new System.EventHandler(this.mnuMenuFile_DropDownOpening);
            // 
            // mnuMenuFileNew
            // 
            this.mnuMenuFileNew.AccessibleName = "mnuMenuFileNew";
            this.mnuMenuFileNew.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuFileNewBlank,
            this.mnuMenuFileNewFromXsd});
            this.mnuMenuFileNew.Name = "mnuMenuFileNew";
            this.mnuMenuFileNew.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.mnuMenuFileNew.ShowShortcutKeys = false;
            this.mnuMenuFileNew.Size = new System.Drawing.Size(180, 22);
            this.mnuMenuFileNew.Text = "New";
            // 
            // mnuMenuFileNewBlank
            // 
            this.mnuMenuFileNewBlank.AccessibleName = "mnuMenuFileNewBlank";
            this.mnuMenuFileNewBlank.Name = "mnuMenuFileNewBlank";
            this.mnuMenuFileNewBlank.Size = new System.Drawing.Size(215, 22);
            this.mnuMenuFileNewBlank.Text = "Blank Profile...";
            this.mnuMenuFileNewBlank.Click += new System.EventHandler(this.mnuMenuFileNewBlank_Click);
            // 
            // mnuMenuFileNewFromXsd
            // 
            this.mnuMenuFileNewFromXsd.AccessibleName = "mnuMenuFileNewFromXsd";
            this.mnuMenuFileNewFromXsd.Name = "mnuMenuFileNewFromXsd";
            this.mnuMenuFileNewFromXsd.Size = new System.Drawing.Size(215, 22);
            this.mnuMenuFileNewFromXsd.Text = "From XML Schema (XSD)...";
            this.mnuMenuFileNewFromXsd.Click += new System.EventHandler(this.mnuMenuFileNewFromXsd_Click);
            // 
            // mnuMenuFileOpen
            // 
            this.mnuMenuFileOpen.AccessibleName = "mnuMenuFileOpen";
            this.mnuMenuFileOpen.Name = "mnuMenuFileOpen";
            this.mnuMenuFileOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.mnuMenuFileOpen.ShowShortcutKeys = false;
            this.mnuMenuFileOpen.Size = new System.Drawing.Size(180, 22);
            this.mnuMenuFileOpen.Text = "Open...";
            this.mnuMenuFileOpen.Click += new System.EventHandler(this.mnuMenuFileOpen_Click);
            // 
            // mnuMenuFileSave
            // 
            this.mnuMenuFileSave.AccessibleName = "mnuMenuFileSave";
            this.mnuMenuFileSave.Name = "mnuMenuFileSave";
            this.mnuMenuFileSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.mnuMenuFileSave.ShowShortcutKeys = false;
            this.mnuMenuFileSave.Size = new System.Drawing.Size(180, 22);
            this.mnuMenuFileSave.Text = "Save";
            this.mnuMenuFileSave.Click += new System.EventHandler(this.mnuMenuFileSave_Click);
            // 
            // mnuMenuFileSaveAs
            // 
            this.mnuMenuFileSaveAs.AccessibleName = "mnuMenuFileSaveAs";
            this.mnuMenuFileSaveAs.Name = "mnuMenuFileSaveAs";
            this.mnuMenuFileSaveAs.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) 
            | System.Windows.Forms.Keys.S)));
            this.mnuMenuFileSaveAs.ShowShortcutKeys = false;
            this.mnuMenuFileSaveAs.Size = new System.Drawing.Size(180, 22);
            this.mnuMenuFileSaveAs.Text = "Save As...";
            this.mnuMenuFileSaveAs.Click += new System.EventHandler(this.mnuMenuFileSaveAs_Click);
            // 
            // mnuMenuFileSeparator1
            // 
            this.mnuMenuFileSeparator1.AccessibleName = "mnuMenuFileSeparator1";
            this.mnuMenuFileSeparator1.Name = "mnuMenuFileSeparator1";
            this.mnuMenuFileSeparator1.Size = new System.Drawing.Size(177, 6);
            // 
            // mnuMenuFileClose
            // 
            this.mnuMenuFileClose.AccessibleName = "mnuMenuFileClose";
            this.mnuMenuFileClose.Name = "mnuMenuFileClose";
            this.mnuMenuFileClose.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
            this.mnuMenuFileClose.ShowShortcutKeys = false;
            this.mnuMenuFileClose.Size = new System.Drawing.Size(180, 22);
            this.mnuMenuFileClose.Text = "Close";
            this.mnuMenuFileClose.Click += new System.EventHandler(this.mnuMenuFileClose_Click);
            // 
            // mnuMenuActions
            // 
            this.mnuMenuActions.AccessibleName = "mnuMenuFileActions";
            this.mnuMenuActions.Name = "mnuMenuActions";
            this.mnuMenuActions.Size = new System.Drawing.Size(84, 20);
            this.mnuMenuActions.Text = "ACTIONS";
            this.mnuMenuActions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mnuMenuActions.DropDownOpening += new System.EventHandler(this.mnuMenuActions_DropDownOpening);
            // 
            // sptMain
            // 
            this.sptMain.AccessibleName = "sptMain";
            this.sptMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sptMain.Location = new System.Drawing.Point(0, 20);
            this.sptMain.Name = "sptMain";
            // 
            // sptMain.Panel1
            // 
            this.sptMain.Panel1.Controls.Add(this.tabControlExplorer);
            this.sptMain.Panel1.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            // 
            // sptMain.Panel2
            // 
            this.sptMain.Panel2.Controls.Add(this.tabControlDetail);
            this.sptMain.Panel2.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.sptMain.Size = new System.Drawing.Size(1008, 690);
            this.sptMain.SplitterDistance = 321;
            this.sptMain.TabIndex = 1;
            // 
            // tabControlExplorer
            // 
            this.tabControlExplorer.Controls.Add(this.tabPageExplorer);
            this.tabControlExplorer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlExplorer.Location = new System.Drawing.Point(0, 10);
            this.tabControlExplorer.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlExplorer.Name = "tabControlExplorer";
            this.tabControlExplorer.SelectedIndex = 0;
            this.tabControlExplorer.SelectedTab = this.tabPageExplorer;
            this.tabControlExplorer.Size = new System.Drawing.Size(321, 680);
            this.tabControlExplorer.TabIndex = 0;
            this.tabControlExplorer.Text = "tabControl1";
            // 
            // tabPageExplorer
            // 
            this.tabPageExplorer.BackColor = System.Drawing.Color.White;
            this.tabPageExplorer.Controls.Add(this.panSearchResults);
            this.tabPageExplorer.Controls.Add(this.trvSpecificationDefinition);
            this.tabPageExplorer.Controls.Add(this.panSearch);
            this.tabPageExplorer.Displayed = true;
            this.tabPageExplorer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageExplorer.ImageIndex = -1;
            this.tabPageExplorer.IsHighlighted = false;
            this.tabPageExplorer.Location = new System.Drawing.Point(4, 30);
            this.tabPageExplorer.Name = "tabPageExplorer";
            this.tabPageExplorer.Size = new System.Drawing.Size(313, 645);
            this.tabPageExplorer.TabIndex = 0;
            this.tabPageExplorer.Text = "Profile Explorer";
            // 
            // panSearchResults
            // 
            this.panSearchResults.AccessibleName = "panSearchResults";
            this.panSearchResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panSearchResults.Location = new System.Drawing.Point(0, 40);
            this.panSearchResults.Name = "panSearchResults";
            this.panSearchResults.Size = new System.Drawing.Size(313, 605);
            this.panSearchResults.TabIndex = 3;
            this.panSearchResults.Visible = false;
            // 
            // trvSpecificationDefinition
            // 
            this.trvSpecificationDefinition.AccessibleName = "trvSpecificationDefinition";
            this.trvSpecificationDefinition.AllowEdit = true;
            this.trvSpecificationDefinition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvSpecificationDefinition.Location = new System.Drawing.Point(0, 40);
            this.trvSpecificationDefinition.MultiSelect = true;
            this.trvSpecificationDefinition.Name = "trvSpecificationDefinition";
            this.trvSpecificationDefinition.ShowNodeToolTips = true;
            this.trvSpecificationDefinition.Size = new System.Drawing.Size(313, 605);
            this.trvSpecificationDefinition.SpacingBetweenNodes = -1;
            this.trvSpecificationDefinition.TabIndex = 0;
            this.trvSpecificationDefinition.Editing += new Telerik.WinControls.UI.TreeNodeEditingEventHandler(this.trvSpecificationDefinition_Editing);
            this.trvSpecificationDefinition.EditorInitialized += new Telerik.WinControls.UI.TreeNodeEditorInitializedEventHandler(this.trvSpecificationDefinition_EditorInitialized);
            this.trvSpecificationDefinition.Edited += new Telerik.WinControls.UI.TreeNodeEditedEventHandler(this.trvSpecificationDefinition_Edited);
            this.trvSpecificationDefinition.SelectedNodeChanged += new Telerik.WinControls.UI.RadTreeView.RadTreeViewEventHandler(this.trvSpecificationDefinition_SelectedNodeChanged);
            this.trvSpecificationDefinition.NodeExpandedChanging += new Telerik.WinControls.UI.RadTreeView.RadTreeViewCancelEventHandler(this.trvSpecificationDefinition_NodeExpandedChanging);
            this.trvSpecificationDefinition.NodeExpandedChanged += new Telerik.WinControls.UI.RadTreeView.TreeViewEventHandler(this.trvSpecificationDefinition_NodeExpandedChanged);
            this.trvSpecificationDefinition.KeyDown += new System.Windows.Forms.KeyEventHandler(this.trvSpecificationDefinition_KeyDown);
            this.trvSpecificationDefinition.MouseClick += new System.Windows.Forms.MouseEventHandler(this.trvSpecificationDefinition_MouseClick);
            ((Telerik.WinControls.UI.RadTreeViewElement)(this.trvSpecificationDefinition.GetChildAt(0))).NodeSpacing = -1;
            ((Telerik.WinControls.UI.RadTreeViewElement)(this.trvSpecificationDefinition.GetChildAt(0))).DrawBorder = false;
            // 
            // panSearch
            // 
            this.panSearch.AccessibleName = "panSearch";
            this.panSearch.Controls.Add(this.txtSearch);
            this.panSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.panSearch.Location = new System.Drawing.Point(0, 0);
            this.panSearch.Name = "panSearch";
            this.panSearch.Size = new System.Drawing.Size(313, 40);
            this.panSearch.TabIndex = 2;
            // 
            // txtSearch
            // 
            this.txtSearch.AccessibleName = "txtSearch";
            this.txtSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSearch.BackColor = System.Drawing.Color.White;
            this.txtSearch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSearch.ClearButtonEnabled = true;
            this.txtSearch.Location = new System.Drawing.Point(8, 8);
            this.txtSearch.Margin = new System.Windows.Forms.Padding(8);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.NullText = "Search";
            this.txtSearch.Padding = new System.Windows.Forms.Padding(3);
            this.txtSearch.SearchButtonEnabled = true;
            this.txtSearch.Size = new System.Drawing.Size(297, 21);
            this.txtSearch.TabIndex = 0;
            this.txtSearch.Search_Clicked += new System.EventHandler<Almevan.Shared.UI.Presentation.SearchStringEventArgs>(this.txtSearch_Search_Clicked);
            this.txtSearch.Clear_Clicked += new System.EventHandler<System.EventArgs>(this.txtSearch_Clear_Clicked);
            // 
            // tabControlDetail
            // 
            this.tabControlDetail.AccessibleName = "tabControlDetail";
            this.tabControlDetail.Controls.Add(this.tabPageDetail);
            this.tabControlDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlDetail.Location = new System.Drawing.Point(0, 10);
            this.tabControlDetail.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlDetail.Name = "tabControlDetail";
            this.tabControlDetail.SelectedIndex = 0;
            this.tabControlDetail.SelectedTab = this.tabPageDetail;
            this.tabControlDetail.Size = new System.Drawing.Size(683, 680);
            this.tabControlDetail.TabIndex = 1;
            this.tabControlDetail.Text = "tabControl2";
            // 
            // tabPageDetail
            // 
            this.tabPageDetail.AccessibleName = "tabPageDetail";
            this.tabPageDetail.BackColor = System.Drawing.Color.White;
            this.tabPageDetail.Displayed = true;
            this.tabPageDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageDetail.ImageIndex = -1;
            this.tabPageDetail.IsHighlighted = false;
            this.tabPageDetail.Location = new System.Drawing.Point(4, 30);
            this.tabPageDetail.Name = "tabPageDetail";
            this.tabPageDetail.Size = new System.Drawing.Size(675, 645);
            this.tabPageDetail.TabIndex = 0;
            this.tabPageDetail.Text = "Definition";
            // 
            // ctxMenuActions
            // 
            this.ctxMenuActions.AccessibleName = "ctxMenuActions";
            this.ctxMenuActions.Name = "ctxMenuActions";
            this.ctxMenuActions.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.ctxMenuActions.Size = new System.Drawing.Size(61, 4);
            // 
            // ProfileEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.sptMain);
            this.Controls.Add(this.mnuMenu);
            this.Name = "ProfileEditorControl";
            this.Size = new System.Drawing.Size(1008, 710);
            this.mnuMenu.ResumeLayout(false);
            this.mnuMenu.PerformLayout();
            this.sptMain.Panel1.ResumeLayout(false);
            this.sptMain.Panel2.ResumeLayout(false);
            this.sptMain.ResumeLayout(false);
            this.tabControlExplorer.ResumeLayout(false);
            this.tabPageExplorer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trvSpecificationDefinition)).EndInit();
            this.panSearch.ResumeLayout(false);
            this.tabControlDetail.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Private Member Variables
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.MenuStrip mnuMenu;

        private ImageToolStripMenuItem mnuMenuFile;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileNew;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileOpen;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileSave;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileSaveAs;
        private System.Windows.Forms.ToolStripSeparator mnuMenuFileSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileClose;

        private ImageToolStripMenuItem mnuMenuActions;

        private System.Windows.Forms.SplitContainer sptMain;

        private Almevan.Shared.UI.TabControl tabControlExplorer;
        private Almevan.Shared.UI.TabPage tabPageExplorer;

        private Almevan.Shared.UI.TabControl tabControlDetail;
        private Almevan.Shared.UI.TabPage tabPageDetail;

        /// <summary>
        /// The tree whose nodes are CxTreeNode wrappers around the model's BaseNode objects;
        /// several handlers cast every node to CxTreeNode.
        /// </summary>
        private CxTreeView trvSpecificationDefinition;

        /// <summary>
        /// Rebuilt on each right-click and shares its click handler with the Actions menu.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip ctxMenuActions;

        private System.Windows.Forms.Panel panSearch;
        private SearchBox txtSearch;

        /// <summary>
        /// Covers the tree while visible, because both fill the same tab page and this panel is in
        /// front.
        /// </summary>
        private System.Windows.Forms.Panel panSearchResults;

        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileNewBlank;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileNewFromXsd;
        #endregion
    }
}
