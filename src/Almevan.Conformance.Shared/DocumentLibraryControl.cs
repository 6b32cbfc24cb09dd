/*
 * View of the document library: a tree, a right-hand panel and a tool strip holding a search box.
 * Tree, drag-and-drop, search and tool-strip input is raised as events for the presenter, with
 * this control as the sender, and the presenter pushes state back through setters. Show methods
 * open the profile editor and search results inside the panel. Other tools open as windows owned
 * by TopForm, through the navigation manager of each product. Before a new profile editor takes
 * the panel, CloseDetails asks each hosted editor to close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Conformance.Shared.Resources;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.HL7.UI.Presentation;
using DeIdentificationControlPresenter = Almevan.Cloak.Shared.Presentation.DeIdentificationControlPresenter;
using SearchAndFilterControlPresenter = Almevan.Pinpoint.Shared.Presentation.SearchAndFilterControlPresenter;

namespace Almevan.Conformance.Shared
{
    /// <summary>
    /// The document library hub: the library tree on the left (the presenter's document selection tree), the editors it opens in the panel on the right, a tool strip with its commands.
    /// </summary>
    public class DocumentLibraryControl : BaseControl, IDocumentLibraryControlView
    {
        #region Members

        private readonly DocumentLibraryControlPresenter _presenter;
        private readonly CommandToolStrip _toolStrip = new CommandToolStrip();
        private readonly TreeView _treeView = new TreeView();
        private readonly Panel _detailPanel = new Panel();
        /// <summary>
        /// AutoSize is off, so the search box keeps its fixed width of 200 instead of shrinking to
        /// its text.
        /// </summary>
        private readonly ToolStripTextBox _searchBox = new ToolStripTextBox { Name = "txtSearch", AutoSize = false, Width = 200 };
        private bool _noLibraryVisible;
        private string _searchText;
        private string _searchNullText;
        private Dictionary<String, Object> _searchBoxContextMenuItems;
        private List<MenuEntry> _documentLibraryContextMenuEntries;
        private List<KeyValuePair<string, object>> _breadcrumbPath;
        /// <summary>
        /// Created on first access so it wraps this tree's node collection, and the same instance
        /// is reused afterwards.
        /// </summary>
        private DocumentSelectionTreeModel _documentSelectionTree;

        #endregion

        #region Events

        public event EventHandler<DataObjectEventArgs> Item_Drag;
        public event EventHandler<DataObjectEventArgs> Drag_Over;
        public event EventHandler<DragEventArgs> Drag_Drop;
        public event EventHandler<TreeViewCancelEventArgs> Library_BeforeExpand;
        public event EventHandler<TreeNodeMouseClickEventArgs> Library_NodeMouseClick;
        public event EventHandler<NodeLabelEditEventArgs> Library_AfterLabelEdit;
        public event EventHandler<DrawTreeNodeEventArgs> Library_DrawNode;
        public event EventHandler<ObjectEventArgs> Library_NodeMouseDoubleClick;
        public event EventHandler<EventArgs> Search_Closed;
        public event EventHandler<SearchStringEventArgs> Search_Clicked;
        public event EventHandler<TextBoxContextMenuItemClickedEventArgs> Search_ContextMenuItem_Clicked;
        public event EventHandler<ActionsNeededEventArgs> DocumentLibrary_ContextMenu_Needed;
        public event EventHandler<MenuEntryEventArgs> DocumentLibrary_MenuEntry_Clicked;
        public event EventHandler<ObjectEventArgs> Breadcrumb_Clicked;
        public event EventHandler<KeyEventArgs> Library_KeyDown;
        public event EventHandler<EventArgs> OpenLibrary_Clicked;
        public event EventHandler<EventArgs> NodeExpanded_Changed;
        public event EventHandler<EventArgs> ChangeShortcutPath_Clicked;

        #endregion

        #region Constructors

        public DocumentLibraryControl(DocumentLibraryControlPresenter presenter)
        {
            _presenter = presenter;
            // The controls and their event wiring must exist before RegisterView, because the
            // presenter subscribes to the events and sets properties during registration.
            InitializeComponent();
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Properties

        public bool NoLibraryVisible
        {
            set { _noLibraryVisible = value; }
        }

        public string SearchText
        {
            get { return _searchBox.Text; }
            // The getter reads the box's live text, while the setter updates the box and the
            // cached _searchText together.
            set { _searchBox.Text = _searchText = value; }
        }

        public string SearchNullText
        {
            // The text for an empty search is shown as the box's tooltip.
            set { _searchBox.ToolTipText = _searchNullText = value; }
        }

        public Dictionary<String, Object> SearchBoxContextMenuItems
        {
            set { _searchBoxContextMenuItems = value; }
        }

        public List<MenuEntry> DocumentLibraryContextMenuEntries
        {
            set { _documentLibraryContextMenuEntries = value; }
        }

        public List<KeyValuePair<string, object>> BreadcrumbPath
        {
            set { _breadcrumbPath = value; }
        }

        public bool RenameEnabled
        {
            // Works through the tool strip by event name, so it has an effect only if a button was
            // added under "Rename_Clicked".
            set { _toolStrip.SetEnabled("Rename_Clicked", value); }
        }

        public DocumentSelectionTreeModel DocumentSelectionTree
        {
            // The model works on _treeView.Nodes directly, so changes it makes show up in the
            // tree.
            get { return _documentSelectionTree ?? (_documentSelectionTree = new DocumentSelectionTreeModel(_treeView.Nodes)); }
        }

        public List<TreeNode> SelectedNodes
        {
            // The tree has a single selection, so the list holds either that node or nothing.
            get { return _treeView.SelectedNode != null ? new List<TreeNode> { _treeView.SelectedNode } : new List<TreeNode>(); }
        }

        public TreeNode SelectedNode
        {
            get { return _treeView.SelectedNode; }
            set { _treeView.SelectedNode = value; }
        }

        #endregion

        #region Methods

        public void HideAboutControl()
        {
            // Closes everything in the panel, including editors, which may cancel their own
            // closing.
            CloseDetails();
        }

        public void RefreshAboutControl(LibraryDocument libraryDocument)
        {
            _detailPanel.Visible = true;
        }

        public void RefreshAboutControl(LibraryFolder libraryFolder)
        {
            _detailPanel.Visible = true;
        }

        public ReverseEngineeringPresenter ShowReverseEngineering(ReverseEngineeringModel model)
        {
            var presenter = new ReverseEngineeringPresenter(model);
            new ReverseEngineering(presenter).Show(TopForm);
            return presenter;
        }

        public GapAnalysisPresenter ShowGapAnalysis(OpenSaveEntry gapAnalysisFile)
        {
            var presenter = new GapAnalysisPresenter(gapAnalysisFile);
            new GapAnalysis(presenter).Show(TopForm);
            return presenter;
        }

        public GapAnalysisPresenter ShowGapAnalysis(GapAnalysisModel gapAnalysisModel)
        {
            var presenter = new GapAnalysisPresenter(gapAnalysisModel);
            new GapAnalysis(presenter).Show(TopForm);
            return presenter;
        }

        public SearchResultsControlPresenter ShowSearchResults()
        {
            // Search results are laid over whatever the panel holds, without closing it first.
            var presenter = new SearchResultsControlPresenter(100);
            AddDetail(new SearchResultsControl(presenter));
            return presenter;
        }

        public ProfileEditorControlPresenter ShowProfileEditor(string title)
        {
            var presenter = new ProfileEditorControlPresenter();
            // An editor that cancels its closing stays in the panel, beneath the new editor that
            // AddDetail brings to the front.
            CloseDetails();
            AddDetail(new ProfileEditorControl(presenter));
            return presenter;
        }

        public Almevan.Shared.Xml.UI.Presentation.ProfileEditorControlPresenter ShowProfileEditorXml()
        {
            return Almevan.Shared.Xml.UI.NavigationManager.Instance.ShowProfileEditor(TopForm, true);
        }

        public Almevan.Test.Shared.Presentation.ScenarioEditorControlPresenter ShowScenarioEditor(string title)
        {
            // The navigation manager builds the scenario editor control and hands it to this
            // callback. The callback hosts it in a resizable window of its own, owned by TopForm.
            return Almevan.Test.Shared.NavigationManager.Instance.ShowScenarioEditorControl(control =>
            {
                var form = new GenericDialog { MaximizeBox = true, MinimizeBox = true, Text = title, Size = new System.Drawing.Size(1024, 768), MinimumSize = new System.Drawing.Size(800, 600) };
                form.AddControl(control);
                form.Show(TopForm);
            });
        }

        public SearchAndFilterControlPresenter ShowSearchAndFilterControl(string title)
        {
            return Almevan.Pinpoint.Shared.NavigationManager.Instance.ShowSearchAndFilterControl(TopForm, title);
        }

        public PinpointXml.Shared.Presentation.SearchAndFilterControlPresenter ShowSearchAndFilterXml()
        {
            return Almevan.PinpointXml.Shared.NavigationManager.Instance.ShowSearchAndFilterControl(TopForm);
        }

        public DeIdentificationControlPresenter ShowDeIdentificationControl(string title)
        {
            return Almevan.Cloak.Shared.NavigationManager.Instance.ShowDeIdentificationControl(TopForm, title);
        }

        public CloakXml.Shared.Presentation.DeIdentificationControlPresenter ShowDeIdentificationXml()
        {
            return Almevan.CloakXml.Shared.NavigationManager.Instance.ShowDeIdentificationControl(TopForm);
        }

        public Almevan.Shared.Xml.UI.Presentation.MessageEditorControlPresenter ShowMessageEditorXml()
        {
            return Almevan.Shared.Xml.UI.NavigationManager.Instance.ShowMessageEditor(TopForm, true, true);
        }

        public void HideSearchResults()
        {
            CloseDetails();
        }

        public Almevan.Shared.HL7.UI.Presentation.HL7MessageValidationPresenter ShowHL7MessageValidation()
        {
            return Almevan.Shared.HL7.UI.NavigationManager.Instance.ShowHL7MessageValidation(TopForm);
        }

        public Almevan.Shared.HL7.UI.Presentation.HL7MessagePlayerControlPresenter ShowHL7MessagePlayer(string title)
        {
            return Almevan.Shared.HL7.UI.NavigationManager.Instance.ShowHL7MessagePlayer(TopForm, title);
        }

        public Almevan.Shared.HL7.UI.Presentation.HL7MessageMakerPresenter ShowHL7MessageMaker()
        {
            return Almevan.Shared.HL7.UI.NavigationManager.Instance.ShowHL7MessageMaker(TopForm, new HL7MessageMakerModel());
        }

        public Almevan.Shared.HL7.UI.Presentation.MessageEditorControlPresenter ShowHL7MessageEditor()
        {
            return Almevan.Shared.HL7.UI.NavigationManager.Instance.ShowMessageEditor(TopForm);
        }

        public AssetManagement.Shared.Presentation.DiagramEditorControlPresenter ShowDiagramEditor()
        {
            return Almevan.AssetManagement.Shared.NavigationManager.Instance.ShowDiagramEditor(TopForm);
        }

        public Almevan.Shared.HL7.UI.Presentation.MessageGeneratorControlPresenter ShowHL7MessageGenerator()
        {
            return Almevan.Shared.HL7.UI.NavigationManager.Instance.ShowHL7MessageGenerator(TopForm);
        }

        public void InitializeSpecificationResources()
        {
            _detailPanel.Visible = true;
        }

        public ManageDocumentVersionPresenter ShowManageDocumentVersion(ManageDocumentVersionModel data)
        {
            var presenter = new ManageDocumentVersionPresenter(data);
            // Unlike the other tools, version management is shown modally.
            new ManageDocumentVersion(presenter).ShowModal(TopForm);
            return presenter;
        }

        public CustomTemplateSelectorPresenter ShowCustomTemplateSelector(CustomTemplateModel data)
        {
            return Almevan.Shared.UI.NavigationManager.Instance.ShowCustomTemplateSelector(TopForm, data);
        }

        public CustomTemplateEditorPresenter ShowCustomTemplateEditor(CustomTemplateModel data)
        {
            return Almevan.Shared.UI.NavigationManager.Instance.ShowCustomTemplateEditor(TopForm, data);
        }

        public SpecificationFilterSelectorPresenter ShowSpecificationFilterSelector()
        {
            return NavigationManager.Instance.ShowSpecificationFilterSelector(TopForm);
        }

        /// <summary>
        /// Shows the control in the panel, filling it, over what the panel showed before.
        /// </summary>
        private void AddDetail(Control control)
        {
            // Each control fills the panel, and BringToFront puts the newest on top of the
            // z-order, so it covers the earlier ones.
            control.Dock = DockStyle.Fill;
            _detailPanel.Controls.Add(control);
            control.BringToFront();
        }

        /// <summary>
        /// Closes what the panel shows before another editor takes its place: an editor is asked and told as the form
        /// hosting it does when it closes (its presenter releases its document's lock, the hub forgets the document); one
        /// whose closing is cancelled stays.
        /// </summary>
        private void CloseDetails()
        {
            // The controls are copied into a list so that removing them does not disturb the walk.
            // A control that is not a GenericDialogControl is removed straight away. An editor is
            // removed only if Closing agrees, and Closed is called before its removal.
            foreach (Control control in _detailPanel.Controls.Cast<Control>().ToList())
            {
                var editor = control as GenericDialogControl;
                if (editor == null || editor.Closing())
                {
                    editor?.Closed();
                    _detailPanel.Controls.Remove(control);
                }
            }
        }

        /// <summary>
        /// The tree's keys: the presenter's own (Enter, Backspace), then the action of the node that has them as shortcut (F2, Delete, F5, Ctrl+F).
        /// </summary>
        private void TreeView_KeyDown(object sender, KeyEventArgs e)
        {
            // The presenter sees the key first. The current actions are then requested through the
            // context-menu event, and the first enabled action whose ShortcutKeys equal KeyData
            // exactly, modifiers included, is run.
            Library_KeyDown?.Invoke(this, e);
            var args = new ActionsNeededEventArgs();
            DocumentLibrary_ContextMenu_Needed?.Invoke(this, args);
            MenuEntry action = args.Actions.FirstOrDefault(entry => entry.Enabled && entry.ShortcutKeys == e.KeyData);
            if (action != null)
            {
                // Handled is set only when a shortcut matched, so other keys keep their default
                // tree behaviour.
                e.Handled = true;
                DocumentLibrary_MenuEntry_Clicked?.Invoke(this, new MenuEntryEventArgs(action));
            }
        }

        /// <summary>
        /// Drags a node (with its library) once the presenter allows it.
        /// </summary>
        private void TreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The node and the library are stored under their types, so a drop handler can read
            // both from the data object.
            var data = new DataObject();
            data.SetData(typeof(TreeNode), e.Item);
            data.SetData(typeof(Library), DocumentSelectionTree.Library);
            var args = new DataObjectEventArgs(data);
            if (Item_Drag != null)
            {
                Item_Drag(this, args);
            }
            // The presenter can cancel the drag. DoDragDrop returns only when the drop completes
            // or is abandoned.
            if (!args.Cancelled)
            {
                _treeView.DoDragDrop(data, DragDropEffects.Move | DragDropEffects.Copy);
            }
        }

        /// <summary>
        /// Selects the node under the drag (the drop's target) and asks the presenter (the hovered node as sender) whether
        /// it takes the drop: a copy with Ctrl held (under Mono's X11 drag and drop only the modifier keys carry it), else a move.
        /// </summary>
        private void TreeView_DragOver(object sender, DragEventArgs e)
        {
            // The event's X and Y are screen coordinates and must be converted to tree coordinates
            // before the node lookup.
            TreeNode node = _treeView.GetNodeAt(_treeView.PointToClient(new System.Drawing.Point(e.X, e.Y)));
            if (node != null)
            {
                _treeView.SelectedNode = node;
            }
            var args = new DataObjectEventArgs(e.Data);
            if (Drag_Over != null)
            {
                // The hovered node, which may be null, is passed as the sender, so the presenter
                // can judge the target.
                Drag_Over(node, args);
            }
            // A cancelled drag shows None. Bit 8 of KeyState is the Ctrl key, and either that bit
            // or the current modifier keys turns the drop into a copy. Otherwise it is a move.
            e.Effect = args.Cancelled ? DragDropEffects.None : (e.KeyState & 8) == 8 || (ModifierKeys & Keys.Control) == Keys.Control ? DragDropEffects.Copy : DragDropEffects.Move;
        }

        /// <summary>
        /// Enter searches the text typed, Escape closes the search.
        /// </summary>
        private void SearchBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // The text is cached before the event is raised, so the cached value matches the
                // string that was searched. Keys other than Enter and Escape do nothing here.
                _searchText = _searchBox.Text;
                Search_Clicked?.Invoke(this, new SearchStringEventArgs(_searchText));
            }
            else if (e.KeyCode == Keys.Escape)
            {
                Search_Closed?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The tree's events are forwarded as this control's events with this control as the
        /// sender, so the presenter never handles the TreeView directly. The dock order matches the
        /// base editor: the tool strip on top, the tree on the left, and the panel filling the
        /// rest.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            _treeView.Dock = DockStyle.Left;
            _treeView.Width = 250;
            _treeView.HideSelection = false;
            _detailPanel.Dock = DockStyle.Fill;
            _detailPanel.AutoScroll = true;
            _toolStrip.Dock = DockStyle.Top;
            _treeView.LabelEdit = true;
            _treeView.BeforeExpand += (sender, e) => { if (Library_BeforeExpand != null) Library_BeforeExpand(this, e); };
            _treeView.AfterExpand += (sender, e) => { if (NodeExpanded_Changed != null) NodeExpanded_Changed(this, EventArgs.Empty); };
            _treeView.AfterCollapse += (sender, e) => { if (NodeExpanded_Changed != null) NodeExpanded_Changed(this, EventArgs.Empty); };
            _treeView.NodeMouseClick += (sender, e) => { if (Library_NodeMouseClick != null) Library_NodeMouseClick(this, e); };
            _treeView.NodeMouseDoubleClick += (sender, e) => { if (Library_NodeMouseDoubleClick != null) Library_NodeMouseDoubleClick(this, new ObjectEventArgs(e.Node)); };
            _treeView.AfterLabelEdit += (sender, e) => { if (Library_AfterLabelEdit != null) Library_AfterLabelEdit(this, e); };
            _treeView.KeyDown += TreeView_KeyDown;
            _treeView.AllowDrop = true;
            _treeView.ItemDrag += TreeView_ItemDrag;
            _treeView.DragOver += TreeView_DragOver;
            _treeView.DragDrop += (sender, e) => { if (Drag_Drop != null) Drag_Drop(this, e); };
            _searchBox.KeyDown += SearchBox_KeyDown;
            _toolStrip.AddButton("OpenLibrary_Clicked", Resource.lblDocumentLibraryControl_ToolStrip_OpenLibrary, () => { if (OpenLibrary_Clicked != null) OpenLibrary_Clicked(this, EventArgs.Empty); });
            _toolStrip.AddButton("ChangeShortcutPath_Clicked", Resource.lblDocumentLibraryControl_ToolStrip_ChangeShortcutPath, () => { if (ChangeShortcutPath_Clicked != null) ChangeShortcutPath_Clicked(this, EventArgs.Empty); });
            _toolStrip.Items.Add(_searchBox);
            Controls.Add(_detailPanel);
            Controls.Add(_treeView);
            Controls.Add(_toolStrip);
            Size = new System.Drawing.Size(900, 600);
            ResumeLayout(false);
        }

        #endregion
    }
}
