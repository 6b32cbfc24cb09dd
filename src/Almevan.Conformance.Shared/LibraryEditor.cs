/*
 * Windows Forms view for editing a segment library and a data type library side by side, acting as
 * the passive half of a presenter pair. The constructor wires the UI and then hands itself to the
 * presenter, which drives the view through the setters and methods below and listens to its
 * events. Events from the two trees and the shared tool strip are re-raised as the view's own
 * events, always with this control as sender. The tree that last received focus, recorded in
 * _selectedTabLibrary, decides which library the shared commands act on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Conformance.Shared.Resources;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using TabDetail = Almevan.Conformance.Shared.Presentation.TabDetail;

namespace Almevan.Conformance.Shared
{
    /// <summary>
    /// Segment and data type library editor: the segment and data type library trees, the element detail controls, a tool strip with its commands.
    /// </summary>
    public class LibraryEditor : BaseSpecificationEditorControl, ILibraryEditorView
    {
        #region Members

        /// <summary>
        /// Receives this view through RegisterView in the constructor and is kept for the control's
        /// lifetime.
        /// </summary>
        private readonly LibraryEditorPresenter _presenter;
        /// <summary>
        /// Tree for the data type library; the segment library uses _treeView, and each tree is
        /// wrapped by its own tree model property below.
        /// </summary>
        private readonly TreeView _secondTreeView = new TreeView();
        private LibraryEditorModel _libraryEditorData;
        private SegmentLibraryTreeModel _segmentLibraryTree;
        private DataTypeLibraryTreeModel _dataTypeLibraryTree;
        /// <summary>
        /// Updated by the Enter handler of each tree; Import reads it to choose between the data
        /// type and segment filter types.
        /// </summary>
        private TabLibrary _selectedTabLibrary;
        private TabDetail _selectedTabDetail;
        private bool _showSearchSegmentsResults;
        private bool _showSearchDataTypesResults;

        #endregion

        #region Events

        /// <summary>
        /// Each tool strip event is raised with EventArgs.Empty by the button registered under the
        /// identical name string in InitializeComponent, and that same string is the key the
        /// Enabled setters pass to SetEnabled.
        /// </summary>
        public event EventHandler<ImportElementEventArgs> ImportElement_Clicked;
        public event EventHandler<EventArgs> Segment_AddSegment_Clicked;
        public event EventHandler<EventArgs> Segment_AddField_Clicked;
        public event EventHandler<EventArgs> Segment_AddComponent_Clicked;
        public event EventHandler<EventArgs> Segment_AddSubComponent_Clicked;
        public event EventHandler<EventArgs> Segment_Copy_Clicked;
        public event EventHandler<EventArgs> Segment_Paste_Clicked;
        public event EventHandler<EventArgs> Segment_Rename_Clicked;
        public event EventHandler<EventArgs> Segment_Delete_Clicked;
        public event EventHandler<EventArgs> DataType_AddField_Clicked;
        public event EventHandler<EventArgs> DataType_AddComponent_Clicked;
        public event EventHandler<EventArgs> DataType_AddSubComponent_Clicked;
        public event EventHandler<EventArgs> DataType_Copy_Clicked;
        public event EventHandler<EventArgs> DataType_Paste_Clicked;
        public event EventHandler<EventArgs> DataType_Rename_Clicked;
        public event EventHandler<EventArgs> DataType_Delete_Clicked;
        /// <summary>
        /// Tree events are forwarded with the original args object, so a handler that sets Cancel
        /// on BeforeExpand cancels the real expansion and a handler of AfterLabelEdit can reject
        /// the edit.
        /// </summary>
        public event EventHandler<TreeViewCancelEventArgs> Segment_BeforeExpand;
        public event EventHandler<TreeViewCancelEventArgs> DataType_BefroreExpand;
        /// <summary>
        /// Raised from AfterSelect rather than from a mouse click, so keyboard and programmatic
        /// selection fire it too; the args are built as a single left click at 0,0 around the
        /// selected node.
        /// </summary>
        public event EventHandler<TreeNodeMouseClickEventArgs> Segment_NodeMouseClicked;
        public event EventHandler<TreeNodeMouseClickEventArgs> DataType_NodeMouseClicked;
        public event EventHandler<NodeLabelEditEventArgs> Segment_AfterLabelEdit;
        public event EventHandler<NodeLabelEditEventArgs> DataType_AfterLabelEdit;
        /// <summary>
        /// Raised when focus enters either tree, after SelectedTabLibrary already holds the new
        /// library.
        /// </summary>
        public event EventHandler<EventArgs> TabLibrary_SelectedIndexChanged;
        public event EventHandler<EventArgs> OpenTableEditor_Clicked;
        public event EventHandler<EventArgs> OpenCustomTemplateEditor_Clicked;
        public event EventHandler<EventArgs> Find_Clicked;
        public event EventHandler<EventArgs> Replace_Clicked;
        public event EventHandler<EventArgs> Ok_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;
        public event EventHandler<EventArgs> Quit_Clicked;
        public event EventHandler<EventArgs> Form_Closed;
        public event EventHandler<EventArgs> SearchSegments_Closed;
        public event EventHandler<SearchStringEventArgs> SearchSegments_Clicked;
        public event EventHandler<EventArgs> SearchDataTypes_Closed;
        public event EventHandler<SearchStringEventArgs> SearchDataTypes_Clicked;

        #endregion

        #region Constructors

        public LibraryEditor(LibraryEditorPresenter presenter)
        {
            // The presenter is stored first and registered last; InitializeComponent runs in
            // between so every button and event forwarding exists before the presenter receives
            // the view.
            _presenter = presenter;
            InitializeComponent();
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each Enabled setter toggles the button whose key matches the event it raises; the key
        /// strings must stay identical to those passed to AddButton or the button will not be
        /// found.
        /// </summary>
        public bool ImportElementEnabled
        {
            set { _toolStrip.SetEnabled("ImportElement_Clicked", value); }
        }

        public bool Segment_AddSegmentEnabled
        {
            set { _toolStrip.SetEnabled("Segment_AddSegment_Clicked", value); }
        }

        public bool Segment_AddFieldEnabled
        {
            set { _toolStrip.SetEnabled("Segment_AddField_Clicked", value); }
        }

        public bool Segment_AddComponentEnabled
        {
            set { _toolStrip.SetEnabled("Segment_AddComponent_Clicked", value); }
        }

        public bool Segment_AddSubComponentEnabled
        {
            set { _toolStrip.SetEnabled("Segment_AddSubComponent_Clicked", value); }
        }

        /// <summary>
        /// Segment_DataTableEnabled and DataType_DataTableEnabled drive the same
        /// OpenTableEditor_Clicked button, so whichever was set last decides its state; the custom
        /// template, Find and Replace pairs share buttons the same way.
        /// </summary>
        public bool Segment_DataTableEnabled
        {
            set { _toolStrip.SetEnabled("OpenTableEditor_Clicked", value); }
        }

        public bool Segment_OpenCustomTemplateEditorEnabled
        {
            set { _toolStrip.SetEnabled("OpenCustomTemplateEditor_Clicked", value); }
        }

        public bool Segment_FindEnabled
        {
            set { _toolStrip.SetEnabled("Find_Clicked", value); }
        }

        public bool Segment_ReplaceEnabled
        {
            set { _toolStrip.SetEnabled("Replace_Clicked", value); }
        }

        public bool Segment_CopyEnabled
        {
            set { _toolStrip.SetEnabled("Segment_Copy_Clicked", value); }
        }

        public bool Segment_PasteEnabled
        {
            set { _toolStrip.SetEnabled("Segment_Paste_Clicked", value); }
        }

        public bool Segment_RenameEnabled
        {
            set { _toolStrip.SetEnabled("Segment_Rename_Clicked", value); }
        }

        public bool Segment_DeleteEnabled
        {
            set { _toolStrip.SetEnabled("Segment_Delete_Clicked", value); }
        }

        public bool DataType_AddFieldEnabled
        {
            set { _toolStrip.SetEnabled("DataType_AddField_Clicked", value); }
        }

        public bool DataType_AddComponentEnabled
        {
            set { _toolStrip.SetEnabled("DataType_AddComponent_Clicked", value); }
        }

        public bool DataType_AddSubComponentEnabled
        {
            set { _toolStrip.SetEnabled("DataType_AddSubComponent_Clicked", value); }
        }

        public bool DataType_DataTableEnabled
        {
            set { _toolStrip.SetEnabled("OpenTableEditor_Clicked", value); }
        }

        public bool DataType_OpenCustomTemplateEditorEnabled
        {
            set { _toolStrip.SetEnabled("OpenCustomTemplateEditor_Clicked", value); }
        }

        public bool DataType_FindEnabled
        {
            set { _toolStrip.SetEnabled("Find_Clicked", value); }
        }

        public bool DataType_ReplaceEnabled
        {
            set { _toolStrip.SetEnabled("Replace_Clicked", value); }
        }

        public bool DataType_CopyEnabled
        {
            set { _toolStrip.SetEnabled("DataType_Copy_Clicked", value); }
        }

        public bool DataType_PasteEnabled
        {
            set { _toolStrip.SetEnabled("DataType_Paste_Clicked", value); }
        }

        public bool DataType_RenameEnabled
        {
            set { _toolStrip.SetEnabled("DataType_Rename_Clicked", value); }
        }

        public bool DataType_DeleteEnabled
        {
            set { _toolStrip.SetEnabled("DataType_Delete_Clicked", value); }
        }

        public LibraryEditorModel LibraryEditorData
        {
            get { return _libraryEditorData; }
            set { _libraryEditorData = value; }
        }

        /// <summary>
        /// Created on first access around the segment tree's node collection and reused afterwards,
        /// so changes made through the model show in the tree.
        /// </summary>
        public SegmentLibraryTreeModel SegmentLibraryTree
        {
            get { return _segmentLibraryTree ?? (_segmentLibraryTree = new SegmentLibraryTreeModel(_treeView.Nodes)); }
        }

        /// <summary>
        /// Same lazy creation, bound to the nodes of the data type tree.
        /// </summary>
        public DataTypeLibraryTreeModel DataTypeLibraryTree
        {
            get { return _dataTypeLibraryTree ?? (_dataTypeLibraryTree = new DataTypeLibraryTreeModel(_secondTreeView.Nodes)); }
        }

        /// <summary>
        /// Setting a node selects it in the tree, which raises AfterSelect and therefore
        /// Segment_NodeMouseClicked.
        /// </summary>
        public TreeNode SelectedSegmentNode
        {
            get { return _treeView.SelectedNode; }
            set { _treeView.SelectedNode = value; }
        }

        public TreeNode SelectedDataTypeNode
        {
            get { return _secondTreeView.SelectedNode; }
            set { _secondTreeView.SelectedNode = value; }
        }

        /// <summary>
        /// Also overwritten by the Enter handlers, so a value set by the presenter holds only until
        /// the user focuses a tree.
        /// </summary>
        public TabLibrary SelectedTabLibrary
        {
            get { return _selectedTabLibrary; }
            set { _selectedTabLibrary = value; }
        }

        public TabDetail SelectedTabDetail
        {
            get { return _selectedTabDetail; }
            set { _selectedTabDetail = value; }
        }

        public bool ShowSearchSegmentsResults
        {
            set { _showSearchSegmentsResults = value; }
        }

        public bool ShowSearchDataTypesResults
        {
            set { _showSearchDataTypesResults = value; }
        }

        #endregion

        #region Methods

        public void CloseLibraryEditor()
        {
            CloseForm();
        }

        public void UpdateSpecificationNameHeader(string name, bool isReadOnly)
        {
            UpdateHeaderText(name);
        }

        public void HideConfigurationTabDetail()
        {
        }

        public void ShowConfigurationTabDetail()
        {
            _detailPanel.Visible = true;
        }

        public void InitializeResources()
        {
            _detailPanel.Visible = true;
        }

        /// <summary>
        /// Each call adds a new results control to the detail area through AddDetail and returns
        /// its presenter, which the caller uses to fill the results.
        /// </summary>
        public SearchResultsControlPresenter ShowSearchSegments()
        {
            var presenter = new SearchResultsControlPresenter(100);
            AddDetail(new SearchResultsControl(presenter));
            return presenter;
        }

        public SearchResultsControlPresenter ShowSearchDataTypes()
        {
            var presenter = new SearchResultsControlPresenter(100);
            AddDetail(new SearchResultsControl(presenter));
            return presenter;
        }

        /// <summary>
        /// Adds the control next to whatever the detail panel already contains; nothing is removed
        /// first.
        /// </summary>
        public void SearchSegmentsControl(Control control)
        {
            _detailPanel.Controls.Add(control);
        }

        public void SearchDataTypesControl(Control control)
        {
            _detailPanel.Controls.Add(control);
        }

        /// <summary>
        /// Removes every control from the detail panel, not just search results; both reset methods
        /// clear the same panel.
        /// </summary>
        public void ResetSearchSegmentState()
        {
            _detailPanel.Controls.Clear();
        }

        public void ResetSearchDataTypeState()
        {
            _detailPanel.Controls.Clear();
        }

        /// <summary>
        /// Returns a new presenter without adding any control to this view.
        /// </summary>
        public ImportFieldsControlPresenter ShowImportFields()
        {
            return new ImportFieldsControlPresenter();
        }

        /// <summary>
        /// Forwards focus, expand, select and label edit events of both trees, registers each tool
        /// strip button under its event name, forwards the parent form's Closed event, and finally
        /// lays out the second tree. Import passes the DataType filter type when the data type tree
        /// last had focus and the Segment type in every other case, including before any tree was
        /// focused.
        /// </summary>
        private void InitializeComponent()
        {
            _treeView.Enter += (sender, e) => { _selectedTabLibrary = TabLibrary.Segment; if (TabLibrary_SelectedIndexChanged != null) TabLibrary_SelectedIndexChanged(this, EventArgs.Empty); };
            _treeView.BeforeExpand += (sender, e) => { if (Segment_BeforeExpand != null) Segment_BeforeExpand(this, e); };
            _treeView.AfterSelect += (sender, e) => { if (Segment_NodeMouseClicked != null) Segment_NodeMouseClicked(this, new TreeNodeMouseClickEventArgs(e.Node, MouseButtons.Left, 1, 0, 0)); };
            _treeView.AfterLabelEdit += (sender, e) => { if (Segment_AfterLabelEdit != null) Segment_AfterLabelEdit(this, e); };
            _secondTreeView.Enter += (sender, e) => { _selectedTabLibrary = TabLibrary.DataType; if (TabLibrary_SelectedIndexChanged != null) TabLibrary_SelectedIndexChanged(this, EventArgs.Empty); };
            _secondTreeView.BeforeExpand += (sender, e) => { if (DataType_BefroreExpand != null) DataType_BefroreExpand(this, e); };
            _secondTreeView.AfterSelect += (sender, e) => { if (DataType_NodeMouseClicked != null) DataType_NodeMouseClicked(this, new TreeNodeMouseClickEventArgs(e.Node, MouseButtons.Left, 1, 0, 0)); };
            _secondTreeView.AfterLabelEdit += (sender, e) => { if (DataType_AfterLabelEdit != null) DataType_AfterLabelEdit(this, e); };
            _toolStrip.AddButton("ImportElement_Clicked", Resource.lblProfileEditorControl_MenuEntry_Import, () => { if (ImportElement_Clicked != null) ImportElement_Clicked(this, new ImportElementEventArgs(_selectedTabLibrary == TabLibrary.DataType ? Almevan.Shared.HL7.SpecificationFilterType.DataType : Almevan.Shared.HL7.SpecificationFilterType.Segment)); });
            _toolStrip.AddButton("Segment_AddSegment_Clicked", Resource.lblProfileEditorControl_MenuEntry_AddSegment, () => { if (Segment_AddSegment_Clicked != null) Segment_AddSegment_Clicked(this, EventArgs.Empty); });
            _toolStrip.AddButton("Segment_AddField_Clicked", Resource.lblProfileEditorControl_MenuEntry_AddField, () => { if (Segment_AddField_Clicked != null) Segment_AddField_Clicked(this, EventArgs.Empty); });
            _toolStrip.AddButton("Segment_AddComponent_Clicked", Resource.lblProfileEditorControl_MenuEntry_AddComponent, () => { if (Segment_AddComponent_Clicked != null) Segment_AddComponent_Clicked(this, EventArgs.Empty); });
            _toolStrip.AddButton("Segment_AddSubComponent_Clicked", Resource.lblProfileEditorControl_MenuEntry_AddSubComponent, () => { if (Segment_AddSubComponent_Clicked != null) Segment_AddSubComponent_Clicked(this, EventArgs.Empty); });
            _toolStrip.AddButton("Segment_Copy_Clicked", Resource.lblProfileEditorControl_MenuEntry_Copy, () => { if (Segment_Copy_Clicked != null) Segment_Copy_Clicked(this, EventArgs.Empty); });
            _toolStrip.AddButton("Segment_Paste_Clicked", Resource.lblProfileEditorControl_MenuEntry_Paste, () => { if (Segment_Paste_Clicked != null) Segment_Paste_Clicked(this, EventArgs.Empty); });
            _toolStrip.AddButton("Segment_Rename_Clicked", Resource.lblProfileEditorControl_MenuEntry_Rename, () => { if (Segment_Rename_Clicked != null) Segment_Rename_Clicked(this, EventArgs.Empty); });
            _toolStrip.AddButton("Segment_Delete_Clicked", Resource.lblProfileEditorControl_MenuEntry_Delete, () => { if (Segment_Delete_Clicked != null) Segment_Delete_Clicked(this, EventArgs.Empty); });
            _toolStrip.AddButton("DataType_AddField_Clicked", Resource.lblLibraryEditor_ToolStrip_DataType_AddField, () => { if (DataType_AddField_Clicked != null) DataType_AddField_Clicked(this, EventArgs.Empty); });
            _toolStrip.AddButton("DataType_AddComponent_Clicked", Resource.lblLibraryEditor_ToolStrip_DataType_AddComponent, () => { if (DataType_AddComponent_Clicked != null) DataType_AddComponent_Clicked(this, EventArgs.Empty); });
            _toolStrip.AddButton("DataType_AddSubComponent_Clicked", Resource.lblLibraryEditor_ToolStrip_DataType_AddSubComponent, () => { if (DataType_AddSubComponent_Clicked != null) DataType_AddSubComponent_Clicked(this, EventArgs.Empty); });
            _toolStrip.AddButton("DataType_Copy_Clicked", Resource.lblLibraryEditor_ToolStrip_DataType_Copy, () => { if (DataType_Copy_Clicked != null) DataType_Copy_Clicked(this, EventArgs.Empty); });
            _toolStrip.AddButton("DataType_Paste_Clicked", Resource.lblLibraryEditor_ToolStrip_DataType_Paste, () => { if (DataType_Paste_Clicked != null) DataType_Paste_Clicked(this, EventArgs.Empty); });
            _toolStrip.AddButton("DataType_Rename_Clicked", Resource.lblLibraryEditor_ToolStrip_DataType_Rename, () => { if (DataType_Rename_Clicked != null) DataType_Rename_Clicked(this, EventArgs.Empty); });
            _toolStrip.AddButton("DataType_Delete_Clicked", Resource.lblLibraryEditor_ToolStrip_DataType_Delete, () => { if (DataType_Delete_Clicked != null) DataType_Delete_Clicked(this, EventArgs.Empty); });
            _toolStrip.AddButton("OpenTableEditor_Clicked", Resource.lblLibraryEditor_ToolStrip_OpenTableEditor, () => { if (OpenTableEditor_Clicked != null) OpenTableEditor_Clicked(this, EventArgs.Empty); });
            _toolStrip.AddButton("OpenCustomTemplateEditor_Clicked", Resource.lblLibraryEditor_ToolStrip_OpenCustomTemplateEditor, () => { if (OpenCustomTemplateEditor_Clicked != null) OpenCustomTemplateEditor_Clicked(this, EventArgs.Empty); });
            _toolStrip.AddButton("Find_Clicked", Resource.lblProfileEditorControl_MenuEntry_Find, () => { if (Find_Clicked != null) Find_Clicked(this, EventArgs.Empty); });
            _toolStrip.AddButton("Replace_Clicked", Resource.lblProfileEditorControl_MenuEntry_Replace, () => { if (Replace_Clicked != null) Replace_Clicked(this, EventArgs.Empty); });
            _toolStrip.AddButton("Ok_Clicked", Resource.lblLibraryEditor_ToolStrip_Ok, () => { if (Ok_Clicked != null) Ok_Clicked(this, EventArgs.Empty); });
            _toolStrip.AddButton("Cancel_Clicked", Resource.lblLibraryEditor_ToolStrip_Cancel, () => { if (Cancel_Clicked != null) Cancel_Clicked(this, EventArgs.Empty); });
            _toolStrip.AddButton("Quit_Clicked", Resource.lblLibraryEditor_ToolStrip_Quit, () => { if (Quit_Clicked != null) Quit_Clicked(this, EventArgs.Empty); });
            ParentForm_Closed += (sender, e) => { if (Form_Closed != null) Form_Closed(this, EventArgs.Empty); };
            InitializeLayout(_secondTreeView);
        }

        #endregion
    }
}
