/*
 * Lets the user choose a reference specification in the left tree and the query side. The query
 * side can be a specification in the right tree, message files in a list that takes drops, or a
 * data access connection in a combo box. Radio buttons and clicks on the query side write the
 * selection type into the LogReferenceSelectionModel and raise QueryType_SelectionChanged. The
 * tree models exist only after InitializeLibraryResources wraps the trees' node collections. Other
 * user actions are relayed as events for the presenter, which registers after the controls are
 * built, and previous, next and cancel buttons drive a step-by-step flow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Almevan.Connectors;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Button = Almevan.Shared.UI.Button;

namespace Almevan.Shared.HL7.UI
{
    /// <summary>
    /// Selector of a log: the reference specification (library tree), the message files (library tree, added or
    /// dropped files) or the data access connection, with previous/next/cancel.
    /// </summary>
    public class LogReferenceSelectorControl : BaseControl, ILogReferenceSelectorControlView
    {
        #region Members

        private readonly LogReferenceSelectorControlPresenter _presenter;
        private readonly TreeView _trvReferenceLibrary;
        private readonly TreeView _trvQueryLibrary;
        private readonly ListBox _lstFiles;
        private readonly ComboBox _cboDataAccessConnections;
        private readonly CheckBox _chkLowMemoryUsageMode;
        private readonly RadioButton _rbFiles;
        private readonly RadioButton _rbDatabase;
        private readonly Panel _panConfiguration;
        private readonly FlowLayoutPanel _panActions;
        private readonly Button _btnPrevious;
        private readonly Button _btnNext;
        /// <summary>
        /// Both tree models stay null until InitializeLibraryResources creates them.
        /// </summary>
        private DocumentSelectionTreeModel _referenceDocumentSelectionTree;
        private DocumentSelectionTreeModel _queryDocumentSelectionTree;
        private FilesModel _files;
        private List<DataAccessConnection> _dataAccessConnections;
        /// <summary>
        /// The setter sets this to null for a moment, so the radio button handler writes no type
        /// and raises no event while the radios are set in code.
        /// </summary>
        private LogReferenceSelectionModel _logReferenceSelection;

        #endregion

        #region Events

        public event EventHandler<TreeNodeMouseClickEventArgs> ReferenceLibrary_NodeMouseClick;
        public event EventHandler<TreeNodeMouseClickEventArgs> QueryLibrary_NodeMouseClick;
        public event EventHandler<DrawTreeNodeEventArgs> ReferenceLibrary_DrawNode;
        public event EventHandler<DrawTreeNodeEventArgs> QueryLibrary_DrawNode;
        public event EventHandler<EventArgs> QueryType_SelectionChanged;
        public event EventHandler<DataObjectEventArgs> Add_Drop;
        public event EventHandler<EventArgs> Add_Clicked;
        public event EventHandler<EventArgs> DeleteAllQueryFiles_Clicked;
        public event EventHandler<EventArgs> Previous_Clicked;
        public event EventHandler<EventArgs> Next_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;
        public event EventHandler<EventArgs> Files_DataChanged;
        public event EventHandler<EventArgs> DataAccessConnection_SelectionChanged;
        public event EventHandler<EventArgs> OpenDataAccessConnectionEditor_Clicked;

        #endregion

        #region Constructors

        public LogReferenceSelectorControl(LogReferenceSelectorControlPresenter presenter)
        {
            _presenter = presenter;

            _trvReferenceLibrary = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
            _trvQueryLibrary = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
            _lstFiles = new ListBox { Dock = DockStyle.Bottom, Height = 100, AllowDrop = true };
            _cboDataAccessConnections = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name" };
            _chkLowMemoryUsageMode = new CheckBox { Dock = DockStyle.Top, Text = "Low memory usage mode" };
            // Starts at zero height, so it takes no room until AddConfigurationControl puts a
            // control in it.
            _panConfiguration = new Panel { Dock = DockStyle.Bottom, Height = 0 };

            var fileButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            var btnAdd = new Button { Text = "Add files..." };
            var btnDeleteAll = new Button { Text = "Remove all" };
            var btnEditConnection = new Button { Text = "Edit connections...", AutoSize = true };
            fileButtons.Controls.AddRange(new Control[] { btnAdd, btnDeleteAll, btnEditConnection });

            var panQueryType = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            _rbFiles = new RadioButton { Text = "Files", Checked = true, AutoSize = true };
            _rbDatabase = new RadioButton { Text = "Database", AutoSize = true };
            panQueryType.Controls.AddRange(new Control[] { _rbFiles, _rbDatabase });
            // Both radios sit in one container, so checking Files unchecks Database, and this
            // single handler sees either change. Database maps to DatabaseOrFile and Files to
            // FileOrDatabase, replacing any other type. Nothing happens while the model is null.
            _rbDatabase.CheckedChanged += (sender, e) =>
            {
                if (LogReferenceSelection != null)
                {
                    LogReferenceSelection.SelectionType = _rbDatabase.Checked ? LogReferenceSelectionType.DatabaseOrFile : LogReferenceSelectionType.FileOrDatabase;
                    QueryType_SelectionChanged?.Invoke(this, EventArgs.Empty);
                }
            };

            var tlpLibraries = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 1 };
            tlpLibraries.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            tlpLibraries.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            tlpLibraries.Controls.Add(_trvReferenceLibrary, 0, 0);
            tlpLibraries.Controls.Add(_trvQueryLibrary, 1, 0);

            // With right-to-left flow, the first button added sits rightmost, so the row reads
            // Previous, Next, Cancel.
            _panActions = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var btnCancel = new Button { Text = "Cancel" };
            _btnNext = new Button { Text = "Next" };
            _btnPrevious = new Button { Text = "Previous" };
            _panActions.Controls.AddRange(new Control[] { btnCancel, _btnNext, _btnPrevious });

            // Docking runs from the last added control to the first. From the top this gives the
            // type radios, the low memory check box and the connection combo; then the trees
            // filling the middle; then the files list, the file buttons, the configuration panel
            // and the action row at the bottom.
            Controls.Add(tlpLibraries);
            Controls.Add(_lstFiles);
            Controls.Add(fileButtons);
            Controls.Add(_panConfiguration);
            Controls.Add(_cboDataAccessConnections);
            Controls.Add(_chkLowMemoryUsageMode);
            Controls.Add(panQueryType);
            Controls.Add(_panActions);

            _trvReferenceLibrary.NodeMouseClick += (sender, e) => ReferenceLibrary_NodeMouseClick?.Invoke(this, e);
            _trvQueryLibrary.NodeMouseClick += (sender, e) =>
            {
                // Clicking the query tree switches to the specification-against-specification type
                // before the click is relayed, so handlers see the new type.
                SetQueryType(LogReferenceSelectionType.SpecificationVsSpecificationOrFile);
                QueryLibrary_NodeMouseClick?.Invoke(this, e);
            };
            btnAdd.Click += (sender, e) => Add_Clicked?.Invoke(this, EventArgs.Empty);
            btnDeleteAll.Click += (sender, e) => DeleteAllQueryFiles_Clicked?.Invoke(this, EventArgs.Empty);
            btnEditConnection.Click += (sender, e) => OpenDataAccessConnectionEditor_Clicked?.Invoke(this, EventArgs.Empty);
            _btnPrevious.Click += (sender, e) => Previous_Clicked?.Invoke(this, EventArgs.Empty);
            _btnNext.Click += (sender, e) => Next_Clicked?.Invoke(this, EventArgs.Empty);
            btnCancel.Click += (sender, e) => Cancel_Clicked?.Invoke(this, EventArgs.Empty);
            // SelectionChangeCommitted fires only on a user choice, not when DataAccessConnections
            // selects its first entry in code.
            _cboDataAccessConnections.SelectionChangeCommitted += (sender, e) => DataAccessConnection_SelectionChanged?.Invoke(this, EventArgs.Empty);
            _lstFiles.DragEnter += (sender, e) => e.Effect = DragDropEffects.Copy;
            _lstFiles.DragDrop += (sender, e) => Add_Drop?.Invoke(this, new DataObjectEventArgs(e.Data));
            // The selection model is still null here, so the type switch in the Files setter does
            // nothing.
            Files = new FilesModel();

            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Properties

        public bool PreviousEnabled
        {
            get { return _btnPrevious.Enabled; }
            set { _btnPrevious.Enabled = value; }
        }

        public bool NextEnabled
        {
            get { return _btnNext.Enabled; }
            set { _btnNext.Enabled = value; }
        }

        public bool ShowActions
        {
            set { _panActions.Visible = value; }
        }

        public bool LowMemoryUsageModeVisible
        {
            set { _chkLowMemoryUsageMode.Visible = value; }
        }

        public bool LowMemoryUsageModeEnabled
        {
            get { return _chkLowMemoryUsageMode.Checked; }
            set { _chkLowMemoryUsageMode.Checked = value; }
        }

        /// <summary>
        /// Gets or sets the log chosen; a log of a database ticks Database.
        /// </summary>
        public LogReferenceSelectionModel LogReferenceSelection
        {
            get { return _logReferenceSelection; }
            set
            {
                // The field must be null while the radios change, or their handler would overwrite
                // the SelectionType of the model. For example, a model of type
                // SpecificationVsSpecificationOrFile leaves Files checked and keeps its type. A
                // null model checks Files.
                _logReferenceSelection = null;
                _rbDatabase.Checked = value != null && value.SelectionType == LogReferenceSelectionType.DatabaseOrFile;
                _rbFiles.Checked = !_rbDatabase.Checked;
                _logReferenceSelection = value;
            }
        }

        public DocumentSelectionTreeModel ReferenceDocumentSelectionTree
        {
            get { return _referenceDocumentSelectionTree; }
        }

        public DocumentSelectionTreeModel QueryDocumentSelectionTree
        {
            get { return _queryDocumentSelectionTree; }
        }

        public TreeNode SelectedReferenceLibraryNode
        {
            get { return _trvReferenceLibrary.SelectedNode; }
            set { _trvReferenceLibrary.SelectedNode = value; }
        }

        public TreeNode SelectedQueryLibraryNode
        {
            get { return _trvQueryLibrary.SelectedNode; }
            set { _trvQueryLibrary.SelectedNode = value; }
        }

        public FilesModel Files
        {
            get { return _files; }
            set
            {
                if (_files != null)
                {
                    _files.DataChanged -= Files_DataChangedHandler;
                }
                _files = value;
                if (_files != null)
                {
                    _files.DataChanged += Files_DataChangedHandler;
                }
                DisplayFiles();
                // Only setting a model that already holds files switches to the
                // specification-against-files type. Files added later through DataChanged just
                // refresh the list.
                if (_files != null && _files.Files.Count > 0)
                {
                    SetQueryType(LogReferenceSelectionType.SpecificationVsFileOrSpecification);
                }
            }
        }

        public List<DataAccessConnection> DataAccessConnections
        {
            get { return _dataAccessConnections; }
            set
            {
                _dataAccessConnections = value;
                // Reloads the combo and selects the first connection. An empty list selects
                // nothing, and null leaves the combo empty.
                _cboDataAccessConnections.Items.Clear();
                if (_dataAccessConnections != null)
                {
                    _cboDataAccessConnections.Items.AddRange(_dataAccessConnections.Cast<object>().ToArray());
                    _cboDataAccessConnections.SelectedItem = _dataAccessConnections.FirstOrDefault();
                }
            }
        }

        public DataAccessConnection SelectedDataAccessConnection
        {
            // Null when nothing is selected.
            get { return _cboDataAccessConnections.SelectedItem as DataAccessConnection; }
            set { _cboDataAccessConnections.SelectedItem = value; }
        }

        #endregion

        #region Methods

        public void InitializeLibraryResources()
        {
            // Must run before the tree properties are used; each model works on the node
            // collection of its tree.
            _referenceDocumentSelectionTree = new DocumentSelectionTreeModel(_trvReferenceLibrary.Nodes);
            _queryDocumentSelectionTree = new DocumentSelectionTreeModel(_trvQueryLibrary.Nodes);
        }

        public DataAccessConnectionEditorPresenter ShowDataAccessConnectionEditor(DataAccessConnectionEditorModel data)
        {
            // The editor is opened over the form holding this control, and its presenter is
            // returned to the caller.
            return NavigationManager.Instance.ShowDataAccessConnectionEditor(FindForm(), data);
        }

        public void AddConfigurationControl(Control control)
        {
            // The panel is at least 100 pixels high and shows one control at a time; a new control
            // replaces the previous one.
            _panConfiguration.Height = Math.Max(control.Height, 100);
            control.Dock = DockStyle.Fill;
            _panConfiguration.Controls.Clear();
            _panConfiguration.Controls.Add(control);
        }

        public void RemoveConfigurationControl()
        {
            _panConfiguration.Controls.Clear();
            // Height zero hides the panel again without hiding the control itself.
            _panConfiguration.Height = 0;
        }

        #endregion

        #region Private methods

        private void DisplayFiles()
        {
            _lstFiles.Items.Clear();
            if (_files != null && _files.Files != null)
            {
                foreach (FileModel file in _files.Files)
                {
                    _lstFiles.Items.Add(file.DisplayFullName);
                }
            }
        }

        /// <summary>
        /// Where the reference profile is compared with a profile or with messages, the query side last chosen (a profile
        /// of the query tree, or the files given) is the one compared.
        /// </summary>
        private void SetQueryType(LogReferenceSelectionType selectionType)
        {
            // Applies only while the type is one of the two
            // specification-against-specification-or-file kinds. For the file and database types
            // the call changes nothing and raises no event.
            if (LogReferenceSelection != null && (LogReferenceSelection.SelectionType == LogReferenceSelectionType.SpecificationVsSpecificationOrFile || LogReferenceSelection.SelectionType == LogReferenceSelectionType.SpecificationVsFileOrSpecification))
            {
                LogReferenceSelection.SelectionType = selectionType;
                QueryType_SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void Files_DataChangedHandler(object sender, EventArgs e)
        {
            // The list is redrawn before the event, so handlers read the current files.
            DisplayFiles();
            Files_DataChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
