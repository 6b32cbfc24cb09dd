/*
 * Drives a wizard step where the user picks an HL7 reference specification, a query specification,
 * message log files or a data access connection, depending on the model's SelectionType.
 * RegisterView keeps the view and subscribes to its events, and DisplayData pushes a
 * LogReferenceSelectionModel into the view and rebuilds the specification trees, the file list and
 * the connection list. Most view events end in ProcessActionVisibility, which decides whether Next
 * is enabled. Next loads the chosen specification definitions and log files into that same model,
 * the shared state every handler reads and writes, then raises Next_Clicked for the host. The
 * static DataImporterUtil event is subscribed when a non-custom connection's configuration is
 * shown and removed in UnregisterView.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Almevan.Connectors.Util;
using Almevan.Server.Interface;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using ResourceUtil = Almevan.Shared.Util.ResourceUtil;
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.HL7;
using Adapter = Almevan.ServerAdapter.HL7.Adapter;
using Almevan.Shared;
using Almevan.Shared.HL7.UI.Presentation.Util;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class LogReferenceSelectorControlPresenter : PresenterBase
    {
        /// <summary>
        /// Null until RegisterView runs; DisplayData checks it, but most handlers assume it is set
        /// because the view only raises them after registration.
        /// </summary>
        ILogReferenceSelectorControlView _view = null;
        /// <summary>
        /// Source of every title, message and label string this presenter shows, including the text
        /// of the placeholder connection entry.
        /// </summary>
        ResourceManager _resourceManager = null;

        #region View Events Registering

        /// <summary>
        /// The base registration runs first, then the view and resources are kept and the presenter
        /// subscribes to the view's events; a failure anywhere here is reported as fatal.
        /// </summary>
        public void RegisterView(ILogReferenceSelectorControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                _view = view;
                _resourceManager = resourceManager;

                _view.ReferenceLibrary_NodeMouseClick += View_ReferenceLibrary_NodeMouseClick;
                _view.QueryLibrary_NodeMouseClick += View_QueryLibrary_NodeMouseClick;
                _view.ReferenceLibrary_DrawNode += View_ReferenceLibrary_DrawNode;
                _view.QueryLibrary_DrawNode += View_QueryLibrary_DrawNode;
                _view.QueryType_SelectionChanged += View_QueryType_SelectionChanged;
                _view.Add_Drop += View_Add_Drop;
                _view.Add_Clicked += View_Add_Clicked;
                _view.Previous_Clicked += View_Previous_Clicked;
                _view.Next_Clicked += View_Next_Clicked;
                _view.Cancel_Clicked += View_Cancel_Clicked;
                _view.Files_DataChanged += View_Files_DataChanged;
                _view.DataAccessConnection_SelectionChanged += View_DataAccessConnection_SelectionChanged;
                _view.OpenDataAccessConnectionEditor_Clicked += View_OpenDataAccessConnectionEditor_Clicked;
                _view.DeleteAllQueryFiles_Clicked += View_DeleteAllQueryFiles_Clicked;
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Fatal, ex);
            }
        }

        /// <summary>
        /// Detaches the view handlers listed below and the static DataImporterUtil handler; any
        /// exception during this teardown is swallowed.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.ReferenceLibrary_NodeMouseClick -= View_ReferenceLibrary_NodeMouseClick;
                    _view.QueryLibrary_NodeMouseClick -= View_QueryLibrary_NodeMouseClick;
                    _view.ReferenceLibrary_DrawNode -= View_ReferenceLibrary_DrawNode;
                    _view.QueryLibrary_DrawNode -= View_QueryLibrary_DrawNode;
                    _view.QueryType_SelectionChanged -= View_QueryType_SelectionChanged;
                    _view.Add_Drop -= View_Add_Drop;
                    _view.Add_Clicked -= View_Add_Clicked;
                    _view.Previous_Clicked -= View_Previous_Clicked;
                    _view.Next_Clicked -= View_Next_Clicked;
                    _view.Cancel_Clicked -= View_Cancel_Clicked;
                    _view.Files_DataChanged -= View_Files_DataChanged;
                    _view.DeleteAllQueryFiles_Clicked -= View_DeleteAllQueryFiles_Clicked;
                }

                //Unregister even if not registered.
                DataImporterUtil.ShowDataImporterConfiguration_DataChanged -= DataImporterUtil_ShowDataImporterConfiguration_DataChanged;
            }
            catch { }
        }

        #endregion

        #region Interface

        /// <summary>
        /// Previous and Next carry the current LogReferenceSelectionModel taken from the view, so
        /// the host receives the model with whatever Next has loaded into it; Cancel forwards the
        /// view's own arguments.
        /// </summary>
        public event EventHandler<LogReferenceSelectionEventArgs> Previous_Clicked;
        public event EventHandler<LogReferenceSelectionEventArgs> Next_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;

        /// <summary>
        /// Order matters here: the model is given to the view first because
        /// InitializeSpecificationTree, SelectStandardHL7Version and ProcessActionVisibility all
        /// read it back through _view.LogReferenceSelection.
        /// </summary>
        public void DisplayData(LogReferenceSelectionModel data)
        {
            try
            {
                if (_view != null)
                {
                    _view.LogReferenceSelection = data;

                    InitializeSpecificationTree();

                    if (data != null)
                    {
                        // The view's low-memory checkbox mirrors the model, so a model that
                        // already had the mode on shows it on again when the step is revisited.
                        _view.LowMemoryUsageModeVisible = data.LowMemoryUsageModeVisible;
                        _view.LowMemoryUsageModeEnabled = data.LowMemoryUsageModeEnabled;

                        // Re-selects a specification that an earlier pass through Next already
                        // loaded into the model, for the reference tree and the query tree.
                        if (data.ReferenceSpecificationDefinition != null)
                        {
                            _view.ReferenceDocumentSelectionTree.SelectAndUpdateSpecification(data.ReferenceLibraryDocument, data.ReferenceSpecificationDefinition);
                        }

                        if (data.QuerySpecificationDefinition != null)
                        {
                            _view.QueryDocumentSelectionTree.SelectAndUpdateSpecification(data.QueryLibraryDocument, data.QuerySpecificationDefinition);
                        }

                        if (data.FileMessages != null)
                        {
                            // Files from the model's FileMessages keys are appended to the view's
                            // current FilesModel; the message lists stored as values are not used
                            // here.
                            var files = _view.Files;
                            foreach (KeyValuePair<OpenSaveEntry, List<String>> pair in data.FileMessages)
                            {
                                files.Files.Add(new FileModel(pair.Key));
                            }

                            //Trigger refreshing
                            _view.Files = files;
                        }

                        SelectStandardHL7Version();
                    }

                    // With no model, a null dictionary or an empty one, the file list is replaced
                    // by a new empty FilesModel, so no files carry over from an earlier display.
                    if (data == null || data.FileMessages == null || data.FileMessages.Count == 0)
                    {
                        _view.Files = new FilesModel();
                    }

                    if (data != null)
                    {
                        // The connection list is filled only for the two selection types that can
                        // use a database; the other types never populate it.
                        if (data.SelectionType == LogReferenceSelectionType.FileOrDatabase || data.SelectionType == LogReferenceSelectionType.DatabaseOrFile)
                        {
                            // The connection already processed by an earlier Next takes precedence
                            // over the plain selected one when choosing what to re-select.
                            DataAccessConnection previousDataAccessConnection = _view.LogReferenceSelection.ProcessedDataAccessConnection ?? _view.LogReferenceSelection.DataAccessConnection;
                            // A new list is built from the settings so that inserting the
                            // placeholder entry does not change the list held by CommonSettings.
                            List<DataAccessConnection> dataAccessConnections = new List<DataAccessConnection>(ApplicationContext.Instance.CommonSettings.DataAccessConnections);

                            InsertEmptyDataAccessConnection(dataAccessConnections);

                            _view.DataAccessConnections = dataAccessConnections;

                            if (previousDataAccessConnection != null)
                            {
                                // The previous connection is matched by Name against the fresh
                                // list, and its arguments are copied onto the matched entry so
                                // that the values typed earlier reappear. If no entry has that
                                // name, nothing is selected.
                                DataAccessConnection dataAccessConnection = dataAccessConnections.FirstOrDefault(p => p.Name == previousDataAccessConnection.Name);
                                if (dataAccessConnection != null)
                                {
                                    dataAccessConnection.UpdateArguments(previousDataAccessConnection);

                                    _view.SelectedDataAccessConnection = dataAccessConnection;
                                }
                            }
                        }
                    }

                    // Runs last, after the trees, files and connection are all in place, because
                    // its result depends on each of them.
                    ProcessActionVisibility();
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Fatal, ex);
            }
        }

        /// <summary>
        /// Next starts disabled and is enabled only when every requirement of the current
        /// SelectionType is met; each failed check returns early and leaves it off. Example:
        /// SpecificationVsFile with a specification node selected but no files reaches the file
        /// check and returns, so Next stays disabled.
        /// </summary>
        public void ProcessActionVisibility()
        {
            try
            {
                _view.NextEnabled = false;

                if (_view.LogReferenceSelection != null)
                {
                    // Previous is not computed; it simply follows the model's flag.
                    _view.PreviousEnabled = _view.LogReferenceSelection.PreviousEnabled;

                    // File and database types pass this gate directly; every other type first
                    // needs a specification node selected in the reference tree.
                    if (_view.LogReferenceSelection.SelectionType == LogReferenceSelectionType.File ||
                        _view.LogReferenceSelection.SelectionType == LogReferenceSelectionType.FileOrDatabase ||
                        _view.LogReferenceSelection.SelectionType == LogReferenceSelectionType.DatabaseOrFile ||
                        (_view.SelectedReferenceLibraryNode != null && _view.SelectedReferenceLibraryNode.IsSpecificationNode()))
                    {
                        // Comparing two specifications also needs a specification node in the
                        // query tree.
                        if (_view.LogReferenceSelection.SelectionType == LogReferenceSelectionType.SpecificationVsSpecification ||
                            _view.LogReferenceSelection.SelectionType == LogReferenceSelectionType.SpecificationVsSpecificationOrFile)
                        {
                            if (_view.SelectedQueryLibraryNode == null || !_view.SelectedQueryLibraryNode.IsSpecificationNode())
                            {
                                return;
                            }
                        }

                        // Types that read message logs from files need at least one file in the
                        // list; FileOrDatabase is checked here, but DatabaseOrFile is not.
                        if (_view.LogReferenceSelection.SelectionType == LogReferenceSelectionType.File ||
                            _view.LogReferenceSelection.SelectionType == LogReferenceSelectionType.FileOrDatabase ||
                            _view.LogReferenceSelection.SelectionType == LogReferenceSelectionType.SpecificationVsFile ||
                            _view.LogReferenceSelection.SelectionType == LogReferenceSelectionType.SpecificationVsFileOrSpecification)
                        {
                            if (_view.Files == null || _view.Files.Files.Count == 0)
                            {
                                return;
                            }
                        }

                        // DatabaseOrFile instead needs a selected connection whose required
                        // parameters and arguments are all filled in.
                        if (_view.LogReferenceSelection.SelectionType == LogReferenceSelectionType.DatabaseOrFile)
                        {
                            if (_view.SelectedDataAccessConnection == null ||
                                !_view.SelectedDataAccessConnection.AllRequiredParameterAndArgumentPopulated)
                            {
                                return;
                            }
                        }

                        _view.NextEnabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Fatal, ex);
            }
        }

        /// <summary>
        /// Clicking a node changes the tree selection, which the Next check depends on.
        /// </summary>
        void View_ReferenceLibrary_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                ProcessActionVisibility();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Fatal, ex);
            }
        }

        void View_QueryLibrary_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                ProcessActionVisibility();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Fatal, ex);
            }
        }

        /// <summary>
        /// Owner-draw step that paints the library document's status image just after the node
        /// text. Example: bounds left 10, text width 80, top 40, node height 20 and a 16-pixel
        /// image give x = 90 and y = 40 + (20 - 16) / 2 = 42, so the image is vertically centred on
        /// the row.
        /// </summary>
        void View_ReferenceLibrary_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            try
            {
                // Drawing is skipped when the bounds are exactly at left -1 and top 0.
                if (!(e.Bounds.Left == -1 && e.Bounds.Top == 0))
                {
                    if (e.Node != null)
                    {
                        // Nodes whose Tag is not a LibraryEntryTreeTag pass a null document to
                        // GetDocumentStatusImage, and nothing is drawn if no image comes back.
                        LibraryEntryTreeTag libraryTag = e.Node.Tag as LibraryEntryTreeTag;

                        Image image = DocumentSelectionTreeModel.GetDocumentStatusImage(libraryTag?.LibraryDocument);

                        if (image != null)
                        {
                            Size textSize = TextRendererUtil.MeasureText(e.Node.Text, e.Node.TreeView.Font);
                            int x = e.Bounds.Left + textSize.Width;

                            int y = e.Bounds.Top + (e.Node.Bounds.Height - image.Size.Height) / 2;
                            e.Graphics.DrawImage(image, x, y, image.Size.Width, image.Size.Height);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Fatal, ex);
            }
        }

        /// <summary>
        /// Same drawing as the reference tree, applied to the query tree.
        /// </summary>
        void View_QueryLibrary_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            try
            {
                if (!(e.Bounds.Left == -1 && e.Bounds.Top == 0))
                {
                    if (e.Node != null)
                    {
                        LibraryEntryTreeTag libraryTag = e.Node.Tag as LibraryEntryTreeTag;

                        Image image = DocumentSelectionTreeModel.GetDocumentStatusImage(libraryTag?.LibraryDocument);

                        if (image != null)
                        {
                            Size textSize = TextRendererUtil.MeasureText(e.Node.Text, e.Node.TreeView.Font);
                            int x = e.Bounds.Left + textSize.Width;

                            int y = e.Bounds.Top + (e.Node.Bounds.Height - image.Size.Height) / 2;
                            e.Graphics.DrawImage(image, x, y, image.Size.Width, image.Size.Height);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Fatal, ex);
            }
        }

        /// <summary>
        /// After the Next check, a DatabaseOrFile selection reloads the connection from the
        /// settings by the selected entry's name and shows its configuration; this reads
        /// SelectedDataAccessConnection.Name, so a connection entry must be selected.
        /// </summary>
        void View_QueryType_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                ProcessActionVisibility();

                if (_view.LogReferenceSelection.SelectionType == LogReferenceSelectionType.DatabaseOrFile)
                {
                    _view.LogReferenceSelection.DataAccessConnection = ApplicationContext.Instance.CommonSettings.GetDataAccessConnectionByName(_view.SelectedDataAccessConnection.Name);
                    if (_view.LogReferenceSelection.DataAccessConnection != null)
                    {
                        DisplayDataAccessConfiguration();
                    }
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Fatal, ex);
            }
        }

        void View_Add_Drop(object sender, DataObjectEventArgs e)
        {
            try
            {
                if (e != null && e.DataObject != null)
                {
                    List<OpenSaveEntry> openEntries = null;

                    // Two drop formats are accepted: a single OpenSaveEntry object or a list of
                    // file paths.
                    if (e.DataObject.GetDataPresent("OpenSaveEntry", false))
                    {
                        openEntries = new List<OpenSaveEntry>() { e.DataObject.GetData("OpenSaveEntry") as OpenSaveEntry };
                    }

                    // The file-path format is checked second, so when both formats are present the
                    // dropped paths replace the single entry.
                    if (e.DataObject.GetDataPresent(DataFormats.FileDrop, false))
                    {
                        openEntries = OpenSaveEntry.GetList((string[])e.DataObject.GetData(DataFormats.FileDrop));
                    }

                    if (openEntries != null && openEntries.Count > 0)
                    {
                        AddFileToList(openEntries);
                    }
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Fatal, ex);
            }
        }

        void View_Add_Clicked(object sender, EventArgs e)
        {
            ShowAddDialog();
        }

        /// <summary>
        /// Raises Previous with the current model.
        /// </summary>
        void View_Previous_Clicked(object sender, EventArgs e)
        {
            OnPrevious_Clicked(sender, new LogReferenceSelectionEventArgs(_view.LogReferenceSelection));
        }

        /// <summary>
        /// Next is turned off at the start so that a repeated click fails the NextEnabled guard
        /// while this runs; each early return below turns it back on, and after a successful pass
        /// it stays off.
        /// </summary>
        void View_Next_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.LogReferenceSelection != null && _view.NextEnabled)
                {
                    _view.NextEnabled = false;

                    // The reference specification is loaded only for specification-based types and
                    // only when the model has none yet, so a definition loaded on an earlier pass
                    // is kept.
                    if (_view.LogReferenceSelection.SelectionType != LogReferenceSelectionType.File &&
                        _view.LogReferenceSelection.SelectionType != LogReferenceSelectionType.FileOrDatabase &&
                        _view.LogReferenceSelection.SelectionType != LogReferenceSelectionType.DatabaseOrFile &&
                        _view.SelectedReferenceLibraryNode != null && _view.SelectedReferenceLibraryNode.IsSpecificationNode())
                    {
                        var referenceTag = _view.SelectedReferenceLibraryNode.Tag as SpecificationTreeTag;

                        if (referenceTag != null && referenceTag.LibraryDocument != null && _view.LogReferenceSelection.ReferenceSpecificationDefinition == null)
                        {
                            // If the user declines to use a document they have locked, Next is
                            // re-enabled and nothing is loaded.
                            if (CheckLockedDocument(referenceTag.LibraryDocument) == false)
                            {
                                _view.NextEnabled = true;
                                return;
                            }

                            _view.LogReferenceSelection.ReferenceLibraryDocument = referenceTag.LibraryDocument;

                            // The definition is fetched synchronously, so the loading icon stays
                            // up for the whole fetch.
                            _view.ShowLoadingIcon();

                            _view.LogReferenceSelection.ReferenceSpecificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(referenceTag.LibraryDocument);

                            _view.HideLoadingIcon();
                        }
                    }

                    // The query specification follows the same steps as the reference one, for the
                    // two specification-versus-specification types.
                    if (_view.LogReferenceSelection.SelectionType == LogReferenceSelectionType.SpecificationVsSpecification ||
                        _view.LogReferenceSelection.SelectionType == LogReferenceSelectionType.SpecificationVsSpecificationOrFile)
                    {
                        if (_view.SelectedQueryLibraryNode != null && _view.SelectedQueryLibraryNode.IsSpecificationNode())
                        {
                            var queryTag = _view.SelectedQueryLibraryNode.Tag as SpecificationTreeTag;
                            if (queryTag != null && queryTag.LibraryDocument != null && _view.LogReferenceSelection.QuerySpecificationDefinition == null)
                            {
                                if (CheckLockedDocument(queryTag.LibraryDocument) == false)
                                {
                                    _view.NextEnabled = true;
                                    return;
                                }

                                _view.LogReferenceSelection.QueryLibraryDocument = queryTag.LibraryDocument;

                                _view.ShowLoadingIcon();

                                _view.LogReferenceSelection.QuerySpecificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(queryTag.LibraryDocument);

                                _view.HideLoadingIcon();
                            }
                        }
                    }

                    if (_view.LogReferenceSelection.SelectionType == LogReferenceSelectionType.File ||
                        _view.LogReferenceSelection.SelectionType == LogReferenceSelectionType.FileOrDatabase ||
                        _view.LogReferenceSelection.SelectionType == LogReferenceSelectionType.SpecificationVsFile ||
                        _view.LogReferenceSelection.SelectionType == LogReferenceSelectionType.SpecificationVsFileOrSpecification)
                    {
                        // File-based types rebuild FileMessages from the current file list each
                        // time, so files removed since an earlier Next are no longer in the model.
                        var message = ResourceUtil.GetResource(_resourceManager, "msgLoadingHL7MessageLogFile");
                        _view.ShowWaitIcon(message);

                        _view.LogReferenceSelection.FileMessages = new Dictionary<OpenSaveEntry, List<String>>();
                        // The low-memory choice is copied from the view before the loop because
                        // the loop reads it to decide whether to preload.
                        _view.LogReferenceSelection.LowMemoryUsageModeEnabled = _view.LowMemoryUsageModeEnabled;
                        foreach (var fileModel in _view.Files.Files)
                        {
                            // Files without a usable full name are skipped. Each kept file is
                            // first added with a null message list, which stays null when
                            // preloading is skipped.
                            if (!String.IsNullOrEmpty(fileModel.UsableFullName))
                            {
                                _view.LogReferenceSelection.FileMessages.Add(fileModel.File, null);

                                //Do not preload if HL7Comparer as it will be read later in another thread
                                if (!_view.LogReferenceSelection.OnlyLoadPreview && !_view.LogReferenceSelection.LowMemoryUsageModeEnabled)
                                {
                                    // Preloading splits the file into message strings using the
                                    // model's three delimiter regexes; an
                                    // HL7MessageReaderException here goes to the dedicated catch
                                    // below.
                                    _view.LogReferenceSelection.FileMessages[fileModel.File] = HL7MessageReader.SplitContentByMessage(fileModel.UsableFullName, _view.LogReferenceSelection.MessageBeginningDelimiterRegex, _view.LogReferenceSelection.MessageEndingDelimiterRegex, _view.LogReferenceSelection.SegmentEndingDelimiterRegex, null);
                                }
                            }
                        }

                        _view.HideWaitIcon();
                    }

                    // For a database selection, the connection's connector type must be installed;
                    // otherwise a warning naming the type is shown and Next is re-enabled.
                    if (_view.LogReferenceSelection.SelectionType == LogReferenceSelectionType.DatabaseOrFile && _view.LogReferenceSelection.DataAccessConnection != null)
                    {
                        DataAccessConnection dataAccessConnection = _view.LogReferenceSelection.DataAccessConnection;
                        if (!DataImporterUtil.ConnectorExists(dataAccessConnection.Type))
                        {
                            var errorTitle = ResourceUtil.GetResource(_resourceManager, "ttlLogReferenceSelectorControl_DataImporterConnectorNotInstalled");
                            var errorMessage = string.Format(ResourceUtil.GetResource(_resourceManager, "lblLogReferenceSelectorControl_DataImporterConnectorNotInstalled"), dataAccessConnection.Type);

                            _view.ShowError(new ErrorMessage(ErrorType.Warning, errorTitle, errorMessage));

                            _view.NextEnabled = true;
                            return;
                        }

                        // The log is the connection's messages only: the files of an earlier selection are no longer part of it.
                        _view.LogReferenceSelection.FileMessages = new Dictionary<OpenSaveEntry, List<String>>();
                    }

                    // Raised only after all loading above succeeded, carrying the filled-in model.
                    OnNext_Clicked(sender, new LogReferenceSelectionEventArgs(_view.LogReferenceSelection));
                }
            }
            catch (HL7MessageReaderException wex)
            {
                // This catch comes before the general one so that reader failures hide the wait
                // icon and show the reader's message as a warning instead of a fatal error.
                _view.HideWaitIcon();
                this.ManageException(wex);

                var errorTitle = ResourceUtil.GetResource(_resourceManager, "ttlLogReferenceSelectorControlview_Next_ClickedError");
                _view.ShowError(new ErrorMessage(ErrorType.Warning, errorTitle, wex.Message));
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Fatal, ex);
            }
        }

        void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                OnCancel_Clicked(sender, e);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Fatal, ex);
            }
        }

        /// <summary>
        /// Raised when the file list changes, which can change whether Next is allowed.
        /// </summary>
        void View_Files_DataChanged(object sender, EventArgs e)
        {
            try
            {
                ProcessActionVisibility();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Fatal, ex);
            }
        }

        /// <summary>
        /// The model's connection is reloaded from the settings by name, and for any
        /// non-placeholder type its arguments are fetched through DataImporterUtil using the top
        /// form. The configuration panel and the Next state are refreshed even when nothing is
        /// selected.
        /// </summary>
        void View_DataAccessConnection_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (_view.SelectedDataAccessConnection != null)
                {
                    _view.LogReferenceSelection.DataAccessConnection = ApplicationContext.Instance.CommonSettings.GetDataAccessConnectionByName(_view.SelectedDataAccessConnection.Name);
                    if (_view.LogReferenceSelection.DataAccessConnection != null && _view.LogReferenceSelection.DataAccessConnection.Type != DataAccessUtil.CustomDataAccessProviderName)
                    {
                        _view.LogReferenceSelection.DataAccessConnection.Update(DataImporterUtil.GetDataAccessConnectionArguments(_view.TopForm, _view.LogReferenceSelection.DataAccessConnection, _view.LogReferenceSelection.DataAccessConnection.Type));
                    }
                }

                DisplayDataAccessConfiguration();

                ProcessActionVisibility();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Fatal, ex);
            }
        }

        void View_OpenDataAccessConnectionEditor_Clicked(object sender, EventArgs e)
        {
            try
            {
                // An empty name is passed when no connection is selected.
                var dataAccessConnectionName = _view.SelectedDataAccessConnection != null ? _view.SelectedDataAccessConnection.Name : String.Empty;
                // The editor works on the connections of a new CommonSettings built from the
                // application's settings, and the presenter listens to the returned editor's
                // DataChanged to rebuild its own list.
                var dataAccessConnectionEditorModel = new DataAccessConnectionEditorModel(new CommonSettings(ApplicationContext.Instance.CommonSettings).DataAccessConnections, dataAccessConnectionName);
                _view.ShowDataAccessConnectionEditor(dataAccessConnectionEditorModel).DataAccessConnectionEditor_DataChanged += DataAccessConnectionEditorPresenter_DataAccessConnectionEditor_DataChanged;
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Fatal, ex);
            }
        }

        void View_DeleteAllQueryFiles_Clicked(object sender, EventArgs e)
        {
            try
            {
                // An empty list does nothing; a single file is removed without asking, and two or
                // more need a Yes from the user.
                if (_view.Files.Files.Count > 0)
                {
                    bool delete = true;
                    if (_view.Files.Files.Count > 1)
                    {
                        var title = ResourceUtil.GetResource(_resourceManager, "ttlLogReferenceSelectorControlDeleteAllFiles");
                        var message = ResourceUtil.GetResource(_resourceManager, "lblLogReferenceSelectorControlDeleteAllFiles");
                        delete = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) == DialogResult.Yes;
                    }

                    if (delete)
                    {
                        // The handler is detached around Clear so that any DataChanged raised by
                        // the clear does not reach it; the Next check then runs once, explicitly.
                        _view.Files.DataChanged -= View_Files_DataChanged;
                        _view.Files.Files.Clear();
                        _view.Files.DataChanged += View_Files_DataChanged;

                        ProcessActionVisibility();
                    }
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Fatal, ex);
            }
        }

        /// <summary>
        /// Called from the static DataImporterUtil event when the configuration control changes a
        /// connection; the new values are copied into the selected entry and the Next check is
        /// re-run.
        /// </summary>
        void DataImporterUtil_ShowDataImporterConfiguration_DataChanged(object sender, DataImporterConfigurationEventArgs e)
        {
            if (e != null && e.DataAccessConnection != null && _view.SelectedDataAccessConnection != null)
            {
                _view.SelectedDataAccessConnection.Update(e.DataAccessConnection);

                ProcessActionVisibility();
            }
        }

        /// <summary>
        /// After the editor saves, the list is rebuilt from the application settings with the
        /// placeholder first, and the editor's current connection is selected by name; an unmatched
        /// name leaves nothing selected.
        /// </summary>
        void DataAccessConnectionEditorPresenter_DataAccessConnectionEditor_DataChanged(object sender, DataAccessConnectionEditorDataChangedEventArgs e)
        {
            if (e != null && e.DataAccessConnectionEditorData != null)
            {
                List<DataAccessConnection> dataAccessConnections = new List<DataAccessConnection>(ApplicationContext.Instance.CommonSettings.DataAccessConnections);

                InsertEmptyDataAccessConnection(dataAccessConnections);

                _view.DataAccessConnections = dataAccessConnections;
                _view.SelectedDataAccessConnection = dataAccessConnections.FirstOrDefault(p => p.Name == e.DataAccessConnectionEditorData.CurrentDataAccessConnectionName);
            }
        }

        /// <summary>
        /// The event is raised only when a host has subscribed.
        /// </summary>
        void OnPrevious_Clicked(object sender, LogReferenceSelectionEventArgs e)
        {
            if (Previous_Clicked != null)
            {
                Previous_Clicked(sender, e);
            }
        }

        void OnNext_Clicked(object sender, LogReferenceSelectionEventArgs e)
        {
            if (Next_Clicked != null)
            {
                Next_Clicked(sender, e);
            }
        }

        void OnCancel_Clicked(object sender, EventArgs e)
        {
            if (Cancel_Clicked != null)
            {
                Cancel_Clicked(sender, e);
            }
        }

        #endregion

        /// <summary>
        /// Builds the placeholder entry with a localized label and the custom provider type, and
        /// puts it at index 0. Because its type equals CustomDataAccessProviderName, selecting it
        /// skips the argument fetch and removes the configuration control. Example: settings with
        /// connections A and B yield placeholder, A, B.
        /// </summary>
        void InsertEmptyDataAccessConnection(List<DataAccessConnection> dataAccessConnections)
        {
            if (dataAccessConnections != null)
            {
                DataAccessConnection emptyDataAccessConnection = new DataAccessConnection(ResourceUtil.GetResource(_resourceManager, "lblLogReferenceSelectorControl_SelectADataAccessConnection"), DataAccessUtil.CustomDataAccessProviderName);
                emptyDataAccessConnection.Parameters.Add(new DataAccessConnectionParameter("Empty"));

                if (dataAccessConnections.Count > 0)
                {
                    dataAccessConnections.Insert(0, emptyDataAccessConnection);
                }
                else
                {
                    dataAccessConnections.Add(emptyDataAccessConnection);
                }
            }
        }

        /// <summary>
        /// Only a real (non-custom) connection gets a configuration control; the placeholder or no
        /// selection removes any control shown before.
        /// </summary>
        void DisplayDataAccessConfiguration()
        {
            if (_view.SelectedDataAccessConnection != null && _view.SelectedDataAccessConnection.Type != DataAccessUtil.CustomDataAccessProviderName)
            {
                //Unregister twice to make sure there is only one handler
                DataImporterUtil.ShowDataImporterConfiguration_DataChanged -= DataImporterUtil_ShowDataImporterConfiguration_DataChanged;
                DataImporterUtil.ShowDataImporterConfiguration_DataChanged += DataImporterUtil_ShowDataImporterConfiguration_DataChanged;

                // The view is passed along as the host, and the top form is used for the
                // configuration UI.
                DataImporterUtil.ShowDataImporterConfiguration(_view.TopForm, _view.SelectedDataAccessConnection, _view);
            }
            else
            {
                _view.RemoveConfigurationControl();
            }
        }

        /// <summary>
        /// Merges the new entries into the existing file list without duplicates, then refreshes
        /// the list, the low-memory mode, the HL7 version and the Next state.
        /// </summary>
        void AddFileToList(List<OpenSaveEntry> openEntries)
        {
            List<FileModel> files = new List<FileModel>(_view.Files.Files);
            // Duplicates are detected through FileModel equality; the hash set also catches a file
            // that appears twice in the same drop.
            HashSet<FileModel> filesHashSet = new HashSet<FileModel>(files);

            foreach (var openEntry in openEntries)
            {
                OpenSaveEntry finalEntry = openEntry;

                // An entry known only by its library name is resolved to a local entry first; if
                // that fails, its warning has already been shown and the entry is skipped.
                if (String.IsNullOrEmpty(openEntry.LocalFullName) && !String.IsNullOrEmpty(openEntry.LibraryFullName))
                {
                    finalEntry = GetOpenEntryFromFilename(openEntry.LibraryFullName);
                    if (finalEntry == null)
                    {
                        continue;
                    }
                }

                FileModel fileModel = new FileModel(finalEntry);
                if (!filesHashSet.Contains(fileModel))
                {
                    files.Add(fileModel);
                    filesHashSet.Add(fileModel);
                }
            }

            // A new BindingList is assigned and Files is set to itself so that the view refreshes
            // its display.
            _view.Files.Files = new BindingList<FileModel>(files);

            _view.Files = _view.Files;

            // Low-memory mode is switched on when the option is visible and the reader judges the
            // files large; this code never switches it back off.
            if (_view.LogReferenceSelection.LowMemoryUsageModeVisible && HL7MessageReader.ShouldUseLargeFileModeForFiles(files.Select(x => x.LocalFullName).ToArray()))
            {
                _view.LowMemoryUsageModeEnabled = true;
            }


            if (openEntries.Count > 0)
            {
                // The && groups before the ||, so the version is detected when no reference node
                // is selected, or when a File or FileOrDatabase selection has no HL7 version yet.
                // Only the first new entry is read.
                if (_view.SelectedReferenceLibraryNode == null || (_view.LogReferenceSelection.SelectionType == LogReferenceSelectionType.File || _view.LogReferenceSelection.SelectionType == LogReferenceSelectionType.FileOrDatabase) && String.IsNullOrEmpty(_view.LogReferenceSelection.HL7Version))
                {
                    _view.LogReferenceSelection.HL7Version = HL7MessageReader.FindHL7Version(openEntries[0].UsableFullName, _view.LogReferenceSelection.MessageBeginningDelimiterRegex);

                    SelectStandardHL7Version();
                }
            }

            ProcessActionVisibility();
        }

        /// <summary>
        /// Only specification-based types with a known HL7 version are handled; the first
        /// HL7XmlSpecification document in the HL7Reference folder whose version property matches
        /// becomes the selected reference node. No match, or no folder, leaves the selection
        /// unchanged.
        /// </summary>
        void SelectStandardHL7Version()
        {
            if (_view.LogReferenceSelection.SelectionType != LogReferenceSelectionType.File &&
                _view.LogReferenceSelection.SelectionType != LogReferenceSelectionType.FileOrDatabase &&
                _view.LogReferenceSelection.SelectionType != LogReferenceSelectionType.DatabaseOrFile &&
                !String.IsNullOrEmpty(_view.LogReferenceSelection.HL7Version))
            {
                var folder = _view.ReferenceDocumentSelectionTree.Library.GetFolder("HL7Reference");
                LibraryDocument libraryDocument = folder?.LibraryDocuments.Where(d => d.Type == DocumentPackageType.HL7XmlSpecification && d.GetPropertyValue(LibraryDocumentPropertyType.HL7Version) == _view.LogReferenceSelection.HL7Version).FirstOrDefault();

                if (libraryDocument != null)
                {
                    _view.SelectedReferenceLibraryNode = _view.ReferenceDocumentSelectionTree.GetSpecificationNodeById(libraryDocument.Id);
                }
            }
        }

        /// <summary>
        /// Returns false only when the document is locked by the current user and the user answers
        /// anything but Yes; a null document or any other lock owner returns true.
        /// </summary>
        bool CheckLockedDocument(LibraryDocument libraryDocument)
        {
            if (libraryDocument != null && Adapter.Instance.IsCurrentUser(libraryDocument.LockOwner))
            {
                var title = ResourceUtil.GetResource(_resourceManager, "ttlLogReferenceSelectorControl_SelectLockedLibraryDocument");
                var message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblLogReferenceSelectorControl_SelectLockedLibraryDocument"), libraryDocument.Name);
                if (_view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) != DialogResult.Yes)
                {
                    return false;
                }
            }

            return true;
        }

        #region Helpers

        /// <summary>
        /// Library resources are initialized for every selection type, but the two trees are built
        /// only for types that use specifications, both from the same library and filtered to HL7
        /// documents.
        /// </summary>
        void InitializeSpecificationTree()
        {
            _view.InitializeLibraryResources();

            if (_view.LogReferenceSelection.SelectionType != LogReferenceSelectionType.File &&
                _view.LogReferenceSelection.SelectionType != LogReferenceSelectionType.FileOrDatabase &&
                _view.LogReferenceSelection.SelectionType != LogReferenceSelectionType.DatabaseOrFile)
            {
                try
                {
                    LibraryPreference libraryPreferences = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<LibraryPreference>(AppSettingType.LibrarySetting);

                    _view.ShowLoadingIcon();

                    var library = DocumentLibraryUtil.ReuseOrGetLibrary();
                    _view.HideLoadingIcon();
                    if (library != null)
                    {
                        _view.ReferenceDocumentSelectionTree.CreateTree(library, libraryPreferences, DocumentPackageType.HL7);
                        _view.QueryDocumentSelectionTree.CreateTree(library, libraryPreferences, DocumentPackageType.HL7);
                    }
                }
                catch (GenericException gex)
                {
                    _view.HideLoadingIcon();
                    _view.ShowError(new ErrorMessage(ErrorType.Warning, gex.Title, gex.Message));
                }
                catch (Exception ex)
                {
                    this.ManageException(ErrorType.Fatal, ex);
                }
            }
        }

        void ShowAddDialog()
        {
            try
            {
                var title = ResourceUtil.GetResource(_resourceManager, "ttlOpenHL7MessageLogDialog");

                // Allows several files at once, limited to HL7 XML message logs and CSV.
                OpenDialogResult result = _view.ShowOpenDialog(title, (new DocumentPackageType[] { DocumentPackageType.HL7XmlMessageLog, DocumentPackageType.Csv }).ToHashSet(), OpenDialogType.Multiple);
                if (result != null && result.OpenEntries != null)
                {
                    AddFileToList(result.OpenEntries);
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Fatal, ex);
            }
        }

        /// <summary>
        /// Returns null when the lookup throws a GenericException, after showing it as a warning;
        /// other exceptions reach the caller's handler.
        /// </summary>
        OpenSaveEntry GetOpenEntryFromFilename(string filename)
        {
            OpenSaveEntry openSaveEntry = null;

            try
            {
                _view.ShowLoadingIcon();

                openSaveEntry = DocumentLibraryUtil.GetOpenSaveEntryFromFileName(filename);

                _view.HideLoadingIcon();
            }
            catch (GenericException gex)
            {
                _view.HideLoadingIcon();
                _view.ShowError(new ErrorMessage(ErrorType.Warning, gex.Title, gex.Message));
            }

            return openSaveEntry;
        }

        #endregion
    }
}
