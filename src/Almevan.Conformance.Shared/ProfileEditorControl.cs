using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Conformance.Shared.Resources;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Shared.HL7.UI.Presentation;

namespace Almevan.Conformance.Shared
{
    /// <summary>
    /// HL7 v2 profile editor: the specification tree on the left, the element detail controls on the right, a tool strip with its commands.
    /// </summary>
    public class ProfileEditorControl : BaseSpecificationEditorControl, IProfileEditorControlView
    {
        #region Members

        private readonly ProfileEditorControlPresenter _presenter;
        private SpecificationDefinitionTreeModel _specificationDefinitionTree;
        private List<String> _recentFiles;
        private DocumentSelectionTreeModel _documentSelectionTree;
        private readonly ContextMenuStrip _contextMenu = new ContextMenuStrip();

        #endregion

        #region Events

        public event EventHandler<EventArgs> New_Clicked;
        public event EventHandler<EventArgs> Open_Clicked;
        public event EventHandler<EventArgs> Save_Clicked;
        public event EventHandler<EventArgs> SaveAs_Clicked;
        public event EventHandler<EventArgs> RecentFiles_Needed;
        public event EventHandler<ObjectEventArgs> RecentFile_Clicked;
        public event EventHandler<ActionsNeededEventArgs> Actions_Needed;
        public event EventHandler<DataObjectEventArgs> Item_Drag;
        public event EventHandler<DataObjectEventArgs> Drag_Over;
        public event EventHandler<DragEventArgs> Drag_Drop;
        public event EventHandler<TreeViewCancelEventArgs> Specification_BeforeExpand;
        public event EventHandler<TreeNodeMouseClickEventArgs> Specification_NodeMouseClick;
        public event EventHandler<NodeLabelEditEventArgs> Specification_AfterLabelEdit;
        public event EventHandler<DrawTreeNodeEventArgs> Specification_DrawNode;

        #endregion

        #region Constructors

        public ProfileEditorControl(ProfileEditorControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Properties

        public SpecificationDefinitionTreeModel SpecificationDefinitionTree
        {
            get { return _specificationDefinitionTree ?? (_specificationDefinitionTree = new SpecificationDefinitionTreeModel(_treeView.Nodes)); }
        }

        public List<String> RecentFiles
        {
            set { _recentFiles = value; }
        }

        public bool NewEnabled
        {
            set { _toolStrip.SetEnabled("New_Clicked", value); }
        }

        public bool SaveEnabled
        {
            set { _toolStrip.SetEnabled("Save_Clicked", value); }
        }

        public bool SaveAsEnabled
        {
            set { _toolStrip.SetEnabled("SaveAs_Clicked", value); }
        }

        public bool RenameEnabled
        {
            set { _toolStrip.SetEnabled("Rename_Clicked", value); }
        }

        public DocumentSelectionTreeModel DocumentSelectionTree
        {
            get { return _documentSelectionTree ?? (_documentSelectionTree = new DocumentSelectionTreeModel(_treeView.Nodes)); }
        }

        public List<TreeNode> SelectedNodes
        {
            get { return _treeView.SelectedNode != null ? new List<TreeNode> { _treeView.SelectedNode } : new List<TreeNode>(); }
        }

        public TreeNode SelectedNode
        {
            get { return _treeView.SelectedNode; }
            set { _treeView.SelectedNode = value; }
        }

        #endregion

        #region Methods

        public CustomDetailControlPresenter ShowCustomDetailControl(int position)
        {
            var presenter = new CustomDetailControlPresenter();
            AddDetail(new CustomDetailControl(presenter));
            return presenter;
        }

        public LibraryEditorPresenter ShowLibraryEditor()
        {
            return NavigationManager.Instance.ShowLibraryEditor(TopForm, false);
        }

        public MessageFlowsPresenter ShowMessageFlows()
        {
            return Almevan.Shared.HL7.UI.NavigationManager.Instance.ShowMessageFlows(TopForm);
        }

        public ImportTablesFromFileSelectorControlPresenter ShowImportTablesFromFileSelector()
        {
            var presenter = new ImportTablesFromFileSelectorControlPresenter();
            AddDetail(new ImportTablesFromFileSelectorControl(presenter));
            return presenter;
        }

        public void HideCustomDetailControl()
        {
            RemoveDetail<CustomDetailControl>();
        }

        public void ShowConfigurationTab()
        {
            _detailPanel.Visible = true;
        }

        public void HideConfigurationTab()
        {
        }

        public void InitializeSpecificationResources()
        {
            _detailPanel.Visible = true;
        }

        public ManageDocumentVersionPresenter ShowManageDocumentVersion(ManageDocumentVersionModel data)
        {
            var presenter = new ManageDocumentVersionPresenter(data);
            new ManageDocumentVersion(presenter).ShowModal(TopForm);
            return presenter;
        }

        public CustomTemplateSelectorPresenter ShowCustomTemplateSelector(CustomTemplateModel data)
        {
            return Almevan.Shared.UI.NavigationManager.Instance.ShowCustomTemplateSelector(TopForm, data);
        }

        /// <summary>
        /// Gets the presenter's actions for the selected node.
        /// </summary>
        private List<MenuEntry> GetActions()
        {
            var args = new ActionsNeededEventArgs();
            Actions_Needed?.Invoke(this, args);
            return args.Actions;
        }

        /// <summary>
        /// The tree's context menu: the actions of the selected node.
        /// </summary>
        private void ContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            _contextMenu.Items.ClearToolStripItemCollection(MenuUtil.ItemClickEventHandler);
            _contextMenu.Items.AddToolStripItemsToCollection(GetActions(), true, MenuUtil.ItemClickEventHandler);
            e.Cancel = _contextMenu.Items.Count == 0;
        }

        /// <summary>
        /// Performs the action of the selected node that has the keys pressed as shortcut.
        /// </summary>
        private void TreeView_KeyDown(object sender, KeyEventArgs e)
        {
            MenuEntry action = GetActions().FirstOrDefault(entry => entry.Enabled && entry.ShortcutKeys == e.KeyData);
            if (action != null)
            {
                e.Handled = true;
                action.PerformAction();
            }
        }

        private void InitializeComponent()
        {
            _treeView.BeforeExpand += (sender, e) => { if (Specification_BeforeExpand != null) Specification_BeforeExpand(this, e); };
            _treeView.AfterSelect += (sender, e) => { if (Specification_NodeMouseClick != null) Specification_NodeMouseClick(this, new TreeNodeMouseClickEventArgs(e.Node, MouseButtons.Left, 1, 0, 0)); };
            _treeView.AfterLabelEdit += (sender, e) => { if (Specification_AfterLabelEdit != null) Specification_AfterLabelEdit(this, e); };
            _treeView.NodeMouseClick += (sender, e) => { if (e.Button == MouseButtons.Right) _treeView.SelectedNode = e.Node; };
            _treeView.KeyDown += TreeView_KeyDown;
            _treeView.ContextMenuStrip = _contextMenu;
            _contextMenu.Opening += ContextMenu_Opening;
            _toolStrip.AddButton("New_Clicked", Resource.lblProfileEditorControl_ToolStrip_New, () => { if (New_Clicked != null) New_Clicked(this, EventArgs.Empty); });
            _toolStrip.AddButton("Open_Clicked", Resource.lblProfileEditorControl_ToolStrip_Open, () => { if (Open_Clicked != null) Open_Clicked(this, EventArgs.Empty); });
            _toolStrip.AddButton("Save_Clicked", Resource.lblProfileEditorControl_ToolStrip_Save, () => { if (Save_Clicked != null) Save_Clicked(this, EventArgs.Empty); });
            _toolStrip.AddButton("SaveAs_Clicked", Resource.lblProfileEditorControl_ToolStrip_SaveAs, () => { if (SaveAs_Clicked != null) SaveAs_Clicked(this, EventArgs.Empty); });
            InitializeLayout();
        }

        #endregion
    }
}
