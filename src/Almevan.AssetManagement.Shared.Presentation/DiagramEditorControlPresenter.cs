/*
 * Drives a diagram editor view: it opens, saves and closes diagram files and keeps library locks
 * in step, so that edits only go ahead when the current document can be locked. RegisterView must
 * run first, because every handler uses _view and the inner diagram control presenter it creates.
 * Imports build a separate Diagram from an Excel worksheet, from HL7 message files or a data
 * connection, or from an interface engine. That diagram then goes to an import selector, whose
 * choice is merged into the displayed diagram. Handlers share _currentDiagramFile and
 * _dataChanged, and message callbacks that may run on a reader thread share the import fields and
 * counters.
 */
using Almevan.Connectors;
using Almevan.Connectors.Util;
using Almevan.ServerAdapter;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Resources;
using ResourceUtil = Almevan.Shared.Util.ResourceUtil;
using LibraryUtil = Almevan.Shared.Util.LibraryUtil;

namespace Almevan.AssetManagement.Shared.Presentation
{
    public class DiagramEditorControlPresenter : PresenterBase
    {
        // * Delegate statement *

        protected delegate void DelegateUpdateMessageLoadingStatus(LoadingProgressEventArgs progress);

        // * Event statement *

        public event EventHandler<EventArgs> Closed;

        // * Storage statement *

        private IDiagramEditorControlView _view = null;
        private ResourceManager _resourceManager = null;
        /// <summary>
        /// Inner presenter for the diagram canvas, created by the view during registration. It
        /// supplies menu entries and the updated diagram on save, and raises the change events that
        /// drive locking.
        /// </summary>
        private DiagramControlPresenter _diagramControlPresenter = null;

        /// <summary>
        /// Set by ConvertInterfaceEngine and read later in the connection-selected callback, which
        /// arrives separately, to know which converter's workbench to open.
        /// </summary>
        private IInterfaceEngineConverterConnector _interfaceEngineConverterConnectorSelected = null;

        /// <summary>
        /// Diagram built by the current import, distinct from the one shown in the editor. It is
        /// reset at the start of each import and filled by the reader callbacks before going to the
        /// import selector.
        /// </summary>
        private Almevan.Shared.Diagram _diagram = null;
        /// <summary>
        /// Import source stamped on items and segments created from messages. For message files it
        /// is replaced per file, so each item points to the file that first produced it.
        /// </summary>
        private DiagramImportSource _importSource = null;
        /// <summary>
        /// Items created during the current import, each with its in or out side, handed to the
        /// import selector with the diagram.
        /// </summary>
        private List<InsertDiagramItem> _insertedItems = null;
        /// <summary>
        /// Running placement slots for newly created sending (in) and receiving (out) items during
        /// message imports; both reset to 0 when a message import starts.
        /// </summary>
        private int _diagramItemInIndex = 0;
        private int _diagramItemOutIndex = 0;

        /// <summary>
        /// Volatile because reader callbacks may update these while the UI thread reads them or
        /// cancels. _totalMessageCount is int.MaxValue when the total is unknown.
        /// </summary>
        private volatile int _messageCount = 0;
        private volatile int _totalMessageCount = 0;
        /// <summary>
        /// Set by the cancel button and checked by the message-file loop before each file.
        /// </summary>
        private volatile bool _stopProcess = false;
        private volatile HL7MessageReaderHandler _readerHandler = null;

        /// <summary>
        /// Entry of the open document. Null means a diagram with no file yet, so Save shows the
        /// Save dialog. Locking applies only when it points to an existing library file.
        /// </summary>
        private OpenSaveEntry _currentDiagramFile = null;
        /// <summary>
        /// Unsaved-changes flag: set when a change follows a successful lock, cleared by a
        /// successful save, and consulted by ConfirmClose.
        /// </summary>
        private bool _dataChanged = false;

        // * Methods statement *

        public void RegisterView(IDiagramEditorControlView view, ResourceManager resourceManager)
        {
            try
            {
                // The base may decline the view; fields and subscriptions are set only when
                // IsViewRegistered confirms registration.
                base.RegisterView(view, resourceManager);
                if (base.IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.ParentForm_Closing += View_ParentForm_Closing;
                    _view.RecentDiagrams_Needed += View_RecentDiagrams_Needed;
                    _view.RecentDiagram_Clicked += View_RecentDiagram_Clicked;
                    _view.StartNew_Clicked += View_StartNew_Clicked;
                    _view.Open_Clicked += View_Open_Clicked;
                    _view.Save_Clicked += View_Save_Clicked;
                    _view.SaveAs_Clicked += View_SaveAs_Clicked;
                    _view.Actions_Needed += View_MenuActions_Needed;
                    _view.ToolsConvertInterfaceEngine_Needed += View_MenuToolsConvertInterfaceEngine_Needed;
                    _view.ImportDiagram_Clicked += View_ImportDiagram_Clicked;
                    _view.LoadingCancel_Clicked += View_LoadingCancel_Clicked;
                    // The diagram control only exists once the view has created it here, so its
                    // events are subscribed after this call.
                    _diagramControlPresenter = _view.ShowDiagramControl();
                    _diagramControlPresenter.Diagram_PropertyChanging += DiagramControlPresenter_Diagram_PropertyChanging;
                    _diagramControlPresenter.Diagram_PropertyChanged += DiagramControlPresenter_Diagram_PropertyChanged;
                    _diagramControlPresenter.Refresh_Clicked += DiagramControlPresenter_Refresh_Clicked;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.WarningToUser, ex);
            }
        }

        /// <summary>
        /// Detaches the view and diagram control handlers added in RegisterView; any error during
        /// teardown is swallowed.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.RecentDiagrams_Needed -= View_RecentDiagrams_Needed;
                    _view.RecentDiagram_Clicked -= View_RecentDiagram_Clicked;
                    _view.StartNew_Clicked -= View_StartNew_Clicked;
                    _view.Open_Clicked -= View_Open_Clicked;
                    _view.Save_Clicked -= View_Save_Clicked;
                    _view.SaveAs_Clicked -= View_SaveAs_Clicked;
                    _view.Actions_Needed -= View_MenuActions_Needed;
                    _view.ToolsConvertInterfaceEngine_Needed -= View_MenuToolsConvertInterfaceEngine_Needed;
                    _view.ImportDiagram_Clicked -= View_ImportDiagram_Clicked;
                    _view.LoadingCancel_Clicked -= View_LoadingCancel_Clicked;
                }
                if (_diagramControlPresenter != null)
                {
                    _diagramControlPresenter.Diagram_PropertyChanging -= DiagramControlPresenter_Diagram_PropertyChanging;
                    _diagramControlPresenter.Diagram_PropertyChanged -= DiagramControlPresenter_Diagram_PropertyChanged;
                    _diagramControlPresenter.Refresh_Clicked -= DiagramControlPresenter_Refresh_Clicked;
                }
            }
            catch {}
        }

        /// <summary>
        /// Settles pending changes first; on agreement CloseDiagram unlocks the document and shows
        /// an empty diagram.
        /// </summary>
        public void StartNewDiagram()
        {
            if (ConfirmClose())
                CloseDiagram();
        }

        /// <summary>
        /// The entry is stored before loading so that IsReadOnlyOrLockedByOther can inspect it
        /// while the header is built. On an exception the previous entry is restored. A null entry,
        /// or a load that yields no diagram, clears the current file and shows the empty "Home"
        /// diagram.
        /// </summary>
        public void OpenDiagram(OpenSaveEntry openEntry)
        {
            OpenSaveEntry previousDiagramFile = _currentDiagramFile;
            _currentDiagramFile = openEntry;
            try
            {
                string fileName = string.Empty;
                Almevan.Shared.Diagram diagram = null;

                if (openEntry != null)
                {
                    try
                    {
                        _view.ShowLoadingIcon();
                        // Subscribed only for the duration of this load so the unknown-version
                        // prompt belongs to this open; the finally block removes it even when
                        // loading throws.
                        Almevan.Shared.DiagramUtil.UnknownVersionReading += DiagramUtil_UnknownVersionReading;
                        diagram = Almevan.Shared.DiagramUtil.LoadDiagram(openEntry.UsableFullName);
                        if (diagram != null)
                        {
                            fileName = openEntry.DisplayName;
                            // Read-only or locked documents get their display name wrapped in a
                            // resource format string to mark the header.
                            if (IsReadOnlyOrLockedByOther())
                                fileName = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDiagramEditorControl_ReadOnlyFilename"), fileName);
                            // Only diagrams that loaded successfully are added to the recent
                            // files, keyed to the current library path.
                            RecentlyOpenedFiles.AddRecentFile(DocumentPackageType.Diagram, openEntry, Adapter.Instance.CurrentLibraryPath);
                        }
                    }
                    finally
                    {
                        Almevan.Shared.DiagramUtil.UnknownVersionReading -= DiagramUtil_UnknownVersionReading;
                        _view.HideLoadingIcon();
                    }
                }
                // Covers both a null entry and a failed load, so a later Save asks for a file name
                // instead of writing to an unreadable one.
                if (diagram == null)
                    _currentDiagramFile = null;
                _view.UpdateFileNameHeader(fileName);
                LoadDiagram(diagram);
            }
            catch (Exception ex)
            {
                // Any exception from loading or displaying rolls the current entry back to the one
                // open before the call.
                _currentDiagramFile = previousDiagramFile;
                ManageException(ErrorType.WarningToUser, ex);
            }
        }

        // * Event methods area *

        private void View_ParentForm_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // Closing goes ahead only if ConfirmClose agrees; otherwise Cancel keeps the
                // parent form open.
                if (ConfirmClose())
                {
                    // The lock is released before Closed is raised, so listeners see the document
                    // already unlocked.
                    UnlockDiagram();
                    OnClosed(EventArgs.Empty);
                }
                else
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.WarningToUser, ex);
            }
        }

        private void View_RecentDiagrams_Needed(object sender, RecentFilesNeededEventArgs e)
        {
            try
            {
                // Appends recent diagram files for the current library path to the list the view
                // passes in.
                e.RecentFiles.AddRange(ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.Diagram, Adapter.Instance.CurrentLibraryPath));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.WarningToUser, ex);
            }
        }

        private void View_RecentDiagram_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // e.Object as string gives null for a non-string object; nothing is opened unless
                // an entry is produced.
                OpenSaveEntry openEntry = DocumentLibraryUtil.GetOpenSaveEntryFromFileName(e.Object as string);
                if (openEntry != null)
                    OpenDiagram(openEntry);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.WarningToUser, ex);
            }
        }

        private void View_StartNew_Clicked(object sender, EventArgs e)
        {
            try
            {
                StartNewDiagram();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.WarningToUser, ex);
            }
        }

        private void View_Open_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Pending changes are settled before the dialog opens. A cancelled dialog returns
                // null and leaves the current diagram open.
                if (ConfirmClose())
                {
                    string title = ResourceUtil.GetResource(_resourceManager, "ttlDiagramEditorControl_OpenDiagram");
                    OpenDialogResult result = _view.ShowLibraryOpenDialog(title, Almevan.Shared.DocumentPackageType.Diagram, Almevan.Shared.OpenDialogType.SelectOneFile);
                    if (result != null)
                    {
                        // The old diagram is unlocked and cleared before the chosen one is opened.
                        CloseDiagram();
                        OpenDiagram(result.OpenEntry);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.WarningToUser, ex);
            }
        }

        private void View_Save_Clicked(object sender, EventArgs e)
        {
            try
            {
                // false saves in place where possible; SaveDiagram still prompts when there is no
                // file or it is read-only or locked by another user.
                SaveDiagram(false);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.WarningToUser, ex);
            }
        }

        private void View_SaveAs_Clicked(object sender, EventArgs e)
        {
            try
            {
                SaveDiagram(true);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.WarningToUser, ex);
            }
        }

        private void View_MenuActions_Needed(object sender, ActionsNeededEventArgs e)
        {
            try
            {
                e.Actions.AddRange(GetMenuActionsEntries());
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.WarningToUser, ex);
            }
        }

        private void View_MenuToolsConvertInterfaceEngine_Needed(object sender, ActionsNeededEventArgs e)
        {
            try
            {
                // Entries are rebuilt on each request from the converter connectors currently
                // available.
                e.Actions.AddRange(GetMenuConvertInterfaceEngineEntries());
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.WarningToUser, ex);
            }
        }

        private void View_ImportDiagram_Clicked(object sender, EventArgs e)
        {
            try
            {
                // An import changes the open document, so it starts only when the lock is
                // obtained; diagrams with no library file always pass.
                if (TryLockDiagram())
                    ImportDiagram();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.WarningToUser, ex);
            }
        }

        private void View_LoadingCancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The flag stops the message-file loop at the next file; RequestStop asks the
                // shared reader handler to stop the file being read.
                _stopProcess = true;
                if (_readerHandler != null)
                    _readerHandler.RequestStop();
                _view.HideProgressIcon();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.WarningToUser, ex);
            }
        }

        private void DiagramControlPresenter_Diagram_PropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            try
            {
                // Only DataChangingEventArgs can be cancelled. The change is vetoed when the lock
                // fails, and TryLockDiagram then also reloads the library copy.
                if (e is DataChangingEventArgs)
                    (e as DataChangingEventArgs).Cancel = !TryLockDiagram();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.WarningToUser, ex);
            }
        }

        private void DiagramControlPresenter_Diagram_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Marks the diagram dirty only while the lock holds, so a document locked by
                // someone else is not flagged as changed.
                if (TryLockDiagram())
                    ManageDataChanged(true);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.WarningToUser, ex);
            }
        }

        private void DiagramControlPresenter_Refresh_Clicked(object sender, EventArgs e)
        {
            try
            {
                // On a server library document not locked by this user, taking and releasing the
                // lock makes TryLockDiagram reload the document when it is out of date or locked.
                // For a local file without the server, the file is simply reopened from disk.
                if (_currentDiagramFile != null)
                {
                    if (Adapter.Instance.UseServer && _currentDiagramFile.LibraryExists)
                    {
                        if (!LibraryDocumentUtil.IsLockedByMe(_currentDiagramFile.LibraryFile.LibraryDocument))
                        {
                            if (TryLockDiagram())
                                UnlockDiagram();
                        }
                    }
                    else if (!Adapter.Instance.UseServer && _currentDiagramFile.LocalExists)
                    {
                        OpenDiagram(_currentDiagramFile);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.WarningToUser, ex);
            }
        }

        private void ImportInterfaceEngineSelectorPresenter_InterfaceEngineConnection_Selected(object sender, ImportInterfaceEngineSelectorEventArgs e)
        {
            try
            {
                ImportInterfaceEngineSelectorPresenter presenter = sender as ImportInterfaceEngineSelectorPresenter;
                // Each selector is used once: its handler is removed on first use, so reopening
                // the selector does not stack subscriptions.
                if (presenter != null)
                    presenter.InterfaceEngineConnection_Selected -= ImportInterfaceEngineSelectorPresenter_InterfaceEngineConnection_Selected;

                if (e != null && e.ImportInterfaceEngineSelector != null && _diagramControlPresenter != null)
                {
                    // Import state is cleared so that a previous import's diagram is not shown
                    // again if this source yields nothing.
                    _diagram = null;
                    _insertedItems = null;
                    if (e.ImportInterfaceEngineSelector.SelectionType == InterfaceEngineSelectionType.ExcelFile && e.ImportInterfaceEngineSelector.ExcelFile != null)
                    {
                        _diagram = LoadDiagramFromExcelFile(e.ImportInterfaceEngineSelector.ExcelFile);
                    }
                    else if (e.ImportInterfaceEngineSelector.SelectionType == InterfaceEngineSelectionType.Log && e.ImportInterfaceEngineSelector.LogReferenceSelection != null)
                    {
                        // Message imports fill _diagram through callbacks instead of returning it.
                        // For database or file sources the callbacks arrive asynchronously, and
                        // the selector opens from UpdateMessageLoadingStatus when loading
                        // finishes.
                        LoadDiagramFromMessages(e.ImportInterfaceEngineSelector.LogReferenceSelection);
                    }
                    else if (e.ImportInterfaceEngineSelector.SelectionType == InterfaceEngineSelectionType.InterfaceEngine && e.ImportInterfaceEngineSelector.SelectedDataAccessConnection != null)
                    {
                        _view.ShowLoadingIcon();
                        try
                        {
                            // The connector returns both the diagram and its inserted items; a
                            // null entry leaves _diagram null, so no selector appears.
                            ImportDiagramEntry entry = Almevan.Connectors.Util.DiagramUtil.GetDiagram(_view.TopForm, e.ImportInterfaceEngineSelector.SelectedDataAccessConnection);
                            if (entry != null)
                            {
                                _diagram = entry.Diagram;
                                _insertedItems = entry.InsertedItems;
                            };
                        }
                        catch (ConnectorException ex)
                        {
                            // The connector's message text is added only when it is non-empty,
                            // using a second, two-argument resource format.
                            _view.HideLoadingIcon();
                            string title = ResourceUtil.GetResource(_resourceManager, "ttlDiagramEditorControl_GetInterfaceConfigurationFailed");
                            string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDiagramEditorControl_GetInterfaceConfigurationFailed"), e.ImportInterfaceEngineSelector.SelectedDataAccessConnection.Name);
                            if (!string.IsNullOrEmpty(ex.Message))
                                message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDiagramEditorControl_GetInterfaceConfigurationFailedDetailed"), e.ImportInterfaceEngineSelector.SelectedDataAccessConnection.Name, ex.Message);
                            _view.ShowError(new ErrorMessage(ErrorType.ErrorToUser, title, message, null));
                            _view.ShowLoadingIcon();
                        }
                        _view.HideLoadingIcon();
                    }

                    // The selector opens here for Excel, log-file and interface engine imports.
                    // Database or file log imports are excluded because their diagram is still
                    // being filled at this point and is shown when loading finishes.
                    if (_diagram != null && !(e.ImportInterfaceEngineSelector.SelectionType == InterfaceEngineSelectionType.Log && e.ImportInterfaceEngineSelector.LogReferenceSelection.SelectionType == LogReferenceSelectionType.DatabaseOrFile))
                        DisplayImportDiagramSelector(e.ImportInterfaceEngineSelector.SelectionType, _diagram, _insertedItems);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.WarningToUser, ex);
            }
        }

        private void InterfaceEngineConnectionSelectorPresenter_InterfaceEngineConnection_Selected(object sender, InterfaceEngineConnectionSelectorEventArgs e)
        {
            try
            {
                InterfaceEngineConnectionSelectorPresenter presenter = sender as InterfaceEngineConnectionSelectorPresenter;
                if (presenter != null)
                    presenter.InterfaceEngineConnection_Selected -= InterfaceEngineConnectionSelectorPresenter_InterfaceEngineConnection_Selected;

                if (e != null && e.InterfaceEngineConnectionSelector != null)
                {
                    // The selected connection is converted to the converter's connection type and
                    // passed with the view's top form.
                    InterfaceEngineConverterParam param = new InterfaceEngineConverterParam(_view.TopForm, DataAccessUtil.ConvertDataAccessConnection(e.InterfaceEngineConnectionSelector.SelectedDataAccessConnection));
                    _interfaceEngineConverterConnectorSelected.ShowConversionWorkbench(param);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.WarningToUser, ex);
            }
        }

        private void ImportDiagramSelectorPresenter_ImportDiagram(object sender, ImportDiagramEventArgs e)
        {
            try
            {
                ImportDiagramSelectorPresenter presenter = sender as ImportDiagramSelectorPresenter;
                if (presenter != null)
                    presenter.ImportDiagram -= ImportDiagramSelectorPresenter_ImportDiagram;

                if (e != null && e.ImportDiagramSelection != null && e.ImportDiagramSelection.Diagram != null)
                {
                    // Only a non-null chosen diagram is merged into the editor through the control
                    // presenter.
                    _diagramControlPresenter.ImportDiagram(e.ImportDiagramSelection.Diagram);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.WarningToUser, ex);
            }
        }

        private void HL7MessageReader_LoadMessage_Read(object sender, HL7MessageEventArgs e)
        {
            try
            {
                if (e != null && e.Message != null)
                {
                    // Every delivered message is counted, including ones skipped later for empty
                    // or equal applications, so the progress counts messages read rather than
                    // items added.
                    _messageCount++;
                    // Missing application names fall back to one shared placeholder resource, so
                    // such messages still connect through a single placeholder node.
                    string sendingApplicationName = !string.IsNullOrEmpty(e.Message.SendingApplication) ? e.Message.SendingApplication : ResourceUtil.GetResource(Almevan.Shared.HL7.Resources.Resource.ResourceManager, "lblSendingAndReceivingApplication_Empty");
                    string receivingApplicationName = !string.IsNullOrEmpty(e.Message.ReceivingApplication) ? e.Message.ReceivingApplication : ResourceUtil.GetResource(Almevan.Shared.HL7.Resources.Resource.ResourceManager, "lblSendingAndReceivingApplication_Empty");
                    AddDiagramItemAndDataflow(sendingApplicationName, receivingApplicationName);
                    UpdateMessageLoadingStatus(new LoadingProgressEventArgs(_messageCount, _totalMessageCount));
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.WarningToUser, ex);
            }
        }

        /// <summary>
        /// Database or file callback: each result entry is a raw message string. Entries that
        /// Message.CreateMessageFromString cannot parse are neither counted nor added.
        /// </summary>
        private void DataImporterUtil_ImportData_EntryRead(object sender, Connectors.DataImporterResultEntryEventArgs e)
        {
            if (e != null && e.ResultEntry != null)
            {
                Message msgSource = Message.CreateMessageFromString(e.ResultEntry);
                if (msgSource != null)
                {
                    _messageCount++;
                    string sendingApplicationName = !string.IsNullOrEmpty(msgSource.SendingApplication) ? msgSource.SendingApplication : ResourceUtil.GetResource(Almevan.Shared.HL7.Resources.Resource.ResourceManager, "lblSendingAndReceivingApplication_Empty");
                    string receivingApplicationName = !string.IsNullOrEmpty(msgSource.ReceivingApplication) ? msgSource.ReceivingApplication : ResourceUtil.GetResource(Almevan.Shared.HL7.Resources.Resource.ResourceManager, "lblSendingAndReceivingApplication_Empty");
                    AddDiagramItemAndDataflow(sendingApplicationName, receivingApplicationName);
                    UpdateMessageLoadingStatus(new LoadingProgressEventArgs(_messageCount, _totalMessageCount));
                }
            }
        }

        private void DataImporterUtil_ImportData_Finished(object sender, EventArgs e)
        {
            DataImporterUtil.ImportDataAsync_EntryRead -= DataImporterUtil_ImportData_EntryRead;
            DataImporterUtil.ImportDataAsync_Finished -= DataImporterUtil_ImportData_Finished;
            // Reports count equal to total with Finished set, which hides the progress and opens
            // the import selector. The handlers are removed first, so a later import starts
            // without stale subscriptions.
            UpdateMessageLoadingStatus(new LoadingProgressEventArgs(_totalMessageCount, _totalMessageCount, true));
        }

        private void DiagramUtil_UnknownVersionReading(object sender, CancelEventArgs e)
        {
            try
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlDiagramEditorControl_DiagramUnknownVersionReading");
                string message = ResourceUtil.GetResource(_resourceManager, "lblDiagramEditorControl_DiagramUnknownVersionReading");
                // Loading continues only on OK; any other answer sets Cancel for DiagramUtil.
                e.Cancel = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.OkCancel)) != System.Windows.Forms.DialogResult.OK;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.WarningToUser, ex);
            }
        }

        // * Methods area *

        private void OnClosed(EventArgs e)
        {
            if (Closed != null)
                Closed.Invoke(this, e);
        }

        /// <summary>
        /// Builds the message graph step by step: each distinct application name becomes one root
        /// item, and each ordered sender and receiver pair gets one dataflow. For example, messages
        /// A→B, A→B, B→C give A in slot 0, B out slot 0 and C out slot 1, with dataflows "A to B"
        /// and "B to C". B keeps the out side it got as a receiver even after it later sends.
        /// </summary>
        private void AddDiagramItemAndDataflow(string sendingApplicationName, string receivingApplicationName)
        {
            // Self-addressed messages and empty names are ignored, and nothing happens while there
            // is no import diagram.
            if (_diagram != null && !string.IsNullOrEmpty(sendingApplicationName) && !string.IsNullOrEmpty(receivingApplicationName) && sendingApplicationName != receivingApplicationName)
            {
                DiagramItem sendingDiagramItem = _diagram.RootItem.GetDiagramItemByName(sendingApplicationName);
                DiagramItem receivingDiagramItem = _diagram.RootItem.GetDiagramItemByName(receivingApplicationName);
                if (sendingDiagramItem == null)
                {
                    sendingDiagramItem = new DiagramItem(sendingApplicationName, sendingApplicationName)
                    {
                        Id = RandomUtil.GetGUID(),
                        IconId = DiagramItemIcon.HL7System.Id
                    };
                    sendingDiagramItem.Location = DiagramItemUtil.GetDiagramItemInsertLocation(_diagramItemInIndex++, InsertDiagramItemType.InsertDiagramItemIn);
                    // Items are stamped with the import source that is current when they are
                    // created, or null when none is set.
                    sendingDiagramItem.ImportContext.ImportSourceId = _importSource != null ? _importSource.Id : null;
                    _diagram.RootItem.AddItem(sendingDiagramItem);
                    _insertedItems.Add(new InsertDiagramItem(sendingDiagramItem, InsertDiagramItemType.InsertDiagramItemIn));
                }
                if (receivingDiagramItem == null)
                {
                    receivingDiagramItem = new DiagramItem(receivingApplicationName, receivingApplicationName)
                    {
                        Id = RandomUtil.GetGUID(),
                        IconId = DiagramItemIcon.HL7System.Id
                    };
                    receivingDiagramItem.Location = DiagramItemUtil.GetDiagramItemInsertLocation(_diagramItemOutIndex++, InsertDiagramItemType.InsertDiagramItemOut);
                    receivingDiagramItem.ImportContext.ImportSourceId = _importSource != null ? _importSource.Id : null;
                    _diagram.RootItem.AddItem(receivingDiagramItem);
                    _insertedItems.Add(new InsertDiagramItem(receivingDiagramItem, InsertDiagramItemType.InsertDiagramItemOut));
                }

                // The existing dataflow is found by the two item ids; the "{0} to {1}" name is
                // only a label, not the lookup key.
                Dataflow dataflow = _diagram.GetDataflowWithSegmentItem(sendingDiagramItem.Id, receivingDiagramItem.Id).FirstOrDefault();
                if (dataflow == null)
                {
                    // Segment item types stay Unknown because these messages provide no transport
                    // details.
                    DataflowSegmentItem sendingDataflowSegmentItem = new DataflowSegmentItem(sendingDiagramItem.Id, DataflowSegmentItemType.Unknown);
                    DataflowSegmentItem receivingDataflowSegmentItem = new DataflowSegmentItem(receivingDiagramItem.Id, DataflowSegmentItemType.Unknown);

                    string name = string.Format("{0} to {1}", sendingApplicationName, receivingApplicationName);

                    dataflow = new Dataflow(name, name)
                    {
                        Id = RandomUtil.GetGUID()
                    };
                    DataflowSegment dataflowSegment = new DataflowSegment(sendingDataflowSegmentItem, receivingDataflowSegmentItem);
                    dataflowSegment.ImportContext.ImportSourceId = _importSource != null ? _importSource.Id : null;
                    dataflow.Segments.Add(dataflowSegment);
                    _diagram.AddDataflow(dataflow);
                }
            }
        }

        /// <summary>
        /// Returns null when the file is missing or has no worksheets; an Excel read failure is
        /// shown as an error. Only worksheets with Left equal to 1, Right at least 10, at least 10
        /// column counts and more than one value in column 0 are read. _insertedItems is replaced
        /// for the new diagram.
        /// </summary>
        private Almevan.Shared.Diagram LoadDiagramFromExcelFile(OpenSaveEntry openEntry)
        {
            Almevan.Shared.Diagram diagram = null;
            if (openEntry != null && !string.IsNullOrEmpty(openEntry.LocalFullName) && File.Exists(openEntry.LocalFullName))
            {
                _view.ShowLoadingIcon();
                ExcelFileValues excelFile = null;
                try
                {
                    excelFile = ExcelUtil.GetExcelFile(openEntry.LocalFullName);
                }
                catch (PackageException ex)
                {
                    _view.HideWaitIcon();
                    string title = ResourceUtil.GetResource(_resourceManager, "ttlDiagramEditorControl_InterfaceEngineSelectorPresenter_InterfaceEngineConnection_SelectedError");
                    _view.ShowError(new ErrorMessage(ErrorType.ErrorToUser, title, ex.Message, null));
                }

                if (excelFile != null && excelFile.Worksheets != null && excelFile.Worksheets.Count > 0)
                {
                    diagram = new Almevan.Shared.Diagram
                    {
                        RootItem = new DiagramItem()
                    };
                    _insertedItems = new List<InsertDiagramItem>();
                    // Local placement counters, shared across all worksheets of this file, so
                    // Excel items are laid out from slot 0 independently of message imports.
                    int sendingIndex = 0;
                    int receivingIndex = 0;
                    var source = new DiagramImportSource(DiagramImportSourceType.ExcelFile, openEntry);
                    diagram.ImportSourceManager.AddImportSource(source);
                    foreach (ExcelWorksheet excelWorksheet in excelFile.Worksheets)
                    {
                        // Row 0 is skipped, so a sheet with a single value in column 0 contributes
                        // nothing.
                        if (excelWorksheet.Left == 1 && excelWorksheet.Right >= 10 && excelWorksheet.ValueCountByColumn.Count >= 10 && excelWorksheet.ValueCountByColumn[0] > 1)
                        {
                            for (int i = 1; i < excelWorksheet.ValueCountByColumn[0]; i++)
                            {
                                // Row layout: column 0 dataflow name, 1 segment type, 2 sender, 3
                                // and 4 sender connection info, 5 sender transport, 6 receiver, 7
                                // and 8 receiver connection info, 9 receiver transport.
                                string dataflowName = excelWorksheet.GetValue(0, i);
                                string sendingName = excelWorksheet.GetValue(2, i); ;
                                // Items are matched by a Uid built from the file's display name
                                // and the application name, so an application listed on many rows
                                // or sheets produces one item.
                                ExcelFileDiagramItemUid sendingUid = new ExcelFileDiagramItemUid(openEntry.DisplayFullName, sendingName);
                                var sendingDiagramItem = diagram.RootItem.GetDiagramItemByUid(sendingUid.GetUid());
                                if (sendingDiagramItem == null)
                                {
                                    sendingDiagramItem = new DiagramItem(sendingName, sendingName)
                                    {
                                        Id = RandomUtil.GetGUID(),
                                        Uid = sendingUid.GetUid(),
                                        IconId = DiagramItemIcon.HL7System.Id
                                    };
                                    sendingDiagramItem.Location = DiagramItemUtil.GetDiagramItemInsertLocation(sendingIndex++, InsertDiagramItemType.InsertDiagramItemIn);
                                    sendingDiagramItem.ImportContext.ImportSourceId = source.Id;
                                    diagram.RootItem.AddItem(sendingDiagramItem);
                                    _insertedItems.Add(new InsertDiagramItem(sendingDiagramItem, InsertDiagramItemType.InsertDiagramItemIn));
                                }

                                // "1" and "2" tell apart the source and target ends of the same
                                // dataflow in their segment item uids.
                                ExcelFileDataflowSegmentItemUid sourceSegmentUid = new ExcelFileDataflowSegmentItemUid(openEntry.DisplayFullName, dataflowName, "1");
                                DataflowSegmentItem sourceSegmentItem = new DataflowSegmentItem(sendingDiagramItem.Id, GetDataflowSegmentItemType(excelWorksheet.GetValue(5, i)))
                                {
                                    Uid = sourceSegmentUid.GetUid()
                                };
                                // Properties are set after construction because
                                // SetDataflowSegmentItemProperties chooses what to set from the
                                // item's Type.
                                SetDataflowSegmentItemProperties(sourceSegmentItem, excelWorksheet.GetValue(3, i), excelWorksheet.GetValue(4, i));

                                string receivingName = excelWorksheet.GetValue(6, i);
                                ExcelFileDiagramItemUid receivingUid = new ExcelFileDiagramItemUid(openEntry.DisplayFullName, receivingName);
                                var receivingDiagramItem = diagram.RootItem.GetDiagramItemByUid(receivingUid.GetUid());
                                if (receivingDiagramItem == null)
                                {
                                    receivingDiagramItem = new DiagramItem(receivingName, receivingName)
                                    {
                                        Id = RandomUtil.GetGUID(),
                                        Uid = receivingUid.GetUid(),
                                        IconId = DiagramItemIcon.HL7System.Id
                                    };
                                    receivingDiagramItem.Location = DiagramItemUtil.GetDiagramItemInsertLocation(receivingIndex++, InsertDiagramItemType.InsertDiagramItemOut);
                                    receivingDiagramItem.ImportContext.ImportSourceId = source.Id;
                                    diagram.RootItem.AddItem(receivingDiagramItem);
                                    _insertedItems.Add(new InsertDiagramItem(receivingDiagramItem, InsertDiagramItemType.InsertDiagramItemOut));
                                }

                                ExcelFileDataflowSegmentItemUid targetSegmentUid = new ExcelFileDataflowSegmentItemUid(openEntry.DisplayFullName, dataflowName, "2");
                                DataflowSegmentItem targetSegmentItem = new DataflowSegmentItem(receivingDiagramItem.Id, GetDataflowSegmentItemType(excelWorksheet.GetValue(9, i)))
                                {
                                    Uid = targetSegmentUid.GetUid()
                                };
                                SetDataflowSegmentItemProperties(targetSegmentItem, excelWorksheet.GetValue(7, i), excelWorksheet.GetValue(8, i));

                                ExcelFileDataflowUid dataflowUid = new ExcelFileDataflowUid(openEntry.DisplayFullName, dataflowName);
                                // A new dataflow is created for every row; rows with the same
                                // dataflow name are not merged.
                                Dataflow dataflow = new Dataflow(dataflowName, dataflowName)
                                {
                                    Id = RandomUtil.GetGUID(),
                                    Uid = dataflowUid.GetUid()
                                };
                                ExcelFileDataflowSegmentUid dataflowSegmentUid = new ExcelFileDataflowSegmentUid(openEntry.DisplayFullName, dataflowName);
                                // Segment type text that does not parse falls back to Other.
                                DataflowSegmentType dataflowSegmentType = EnumUtil.TryParse<DataflowSegmentType>(excelWorksheet.GetValue(1, i), DataflowSegmentType.Other);
                                DataflowSegment dataflowSegment = new DataflowSegment(sourceSegmentItem, targetSegmentItem)
                                {
                                    Uid = dataflowSegmentUid.GetUid(),
                                    Type = dataflowSegmentType
                                };
                                dataflowSegment.ImportContext.ImportSourceId = source.Id;
                                dataflow.Segments.Add(dataflowSegment);
                                diagram.AddDataflow(dataflow);
                            }
                        }
                    }
                }
                // Reached whether or not the worksheets produced a diagram.
                _view.HideLoadingIcon();
            }
            return diagram;
        }

        /// <summary>
        /// Starts a message import into a fresh _diagram. A DatabaseOrFile selection runs
        /// asynchronously through DataImporterUtil with an unknown total. Other selections read
        /// each listed file in turn through HL7MessageReader, whose callback fills the diagram.
        /// Nothing happens unless the selection has the connection or the file list its type needs.
        /// </summary>
        private void LoadDiagramFromMessages(LogReferenceSelectionModel logReferenceSelection)
        {
            try
            {
                _messageCount = 0;
                _stopProcess = false;
                if (logReferenceSelection != null)
                {
                    if ((logReferenceSelection.SelectionType == LogReferenceSelectionType.DatabaseOrFile && logReferenceSelection.DataAccessConnection != null) || (logReferenceSelection.SelectionType != LogReferenceSelectionType.DatabaseOrFile && logReferenceSelection.FileMessages != null))
                    {
                        // int.MaxValue marks an unknown total; UpdateMessageLoadingStatus then
                        // shows a placeholder text instead of a number.
                        _totalMessageCount = logReferenceSelection.SelectionType == LogReferenceSelectionType.DatabaseOrFile ? int.MaxValue : logReferenceSelection.TotalMessageQuantityInFiles;
                        _diagram = new Almevan.Shared.Diagram
                        {
                            RootItem = new DiagramItem()
                        };
                        _insertedItems = new List<InsertDiagramItem>();
                        _diagramItemInIndex = 0;
                        _diagramItemOutIndex = 0;
                        // Removing before adding keeps at most one subscription to these static
                        // events when an earlier import did not finish.
                        DataImporterUtil.ImportDataAsync_EntryRead -= DataImporterUtil_ImportData_EntryRead;
                        DataImporterUtil.ImportDataAsync_Finished -= DataImporterUtil_ImportData_Finished;
                        // With index 0 the indicator is updated rather than shown. When a file
                        // total is 0, the index already equals the total, so the indicator is
                        // hidden at once.
                        UpdateMessageLoadingStatus(new LoadingProgressEventArgs(0, _totalMessageCount));
                        if (logReferenceSelection.SelectionType == LogReferenceSelectionType.DatabaseOrFile)
                        {
                            _importSource = new DiagramImportSource(logReferenceSelection.DataAccessConnection);
                            _diagram.ImportSourceManager.AddImportSource(_importSource);
                            DataImporterUtil.ImportDataAsync_EntryRead += DataImporterUtil_ImportData_EntryRead;
                            DataImporterUtil.ImportDataAsync_Finished += DataImporterUtil_ImportData_Finished;
                            DataImporterUtil.ImportDataAsync(_view.TopForm, logReferenceSelection.DataAccessConnection);
                        }
                        else
                        {
                            // One handler is shared by all files, so cancelling can reach
                            // whichever file is being read.
                            _readerHandler = new HL7MessageReaderHandler();
                            try
                            {
                                _readerHandler.LoadMessage_Read += HL7MessageReader_LoadMessage_Read;
                                foreach (OpenSaveEntry file in logReferenceSelection.FileMessages.Keys)
                                {
                                    if (_stopProcess)
                                        break;
                                    if (!string.IsNullOrEmpty(file.UsableFullName))
                                    {
                                        // A new import source per file, so items first seen in
                                        // this file point to it.
                                        _importSource = new DiagramImportSource(DiagramImportSourceType.MessageFile, file);
                                        _diagram.ImportSourceManager.AddImportSource(_importSource);
                                        HL7MessageReader.LoadMessagesFromFile(file.UsableFullName, logReferenceSelection.MessageBeginningDelimiterRegex, logReferenceSelection.MessageEndingDelimiterRegex, logReferenceSelection.SegmentEndingDelimiterRegex, false, _readerHandler);
                                    }
                                }
                            }
                            finally
                            {
                                // Detached even when reading throws, so a later import does not
                                // deliver messages twice to this presenter.
                                _readerHandler.LoadMessage_Read -= HL7MessageReader_LoadMessage_Read;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure the static importer events are detached, so an aborted import sends
                // no more callbacks here.
                DataImporterUtil.ImportDataAsync_EntryRead -= DataImporterUtil_ImportData_EntryRead;
                DataImporterUtil.ImportDataAsync_Finished -= DataImporterUtil_ImportData_Finished;
                ManageException(ErrorType.WarningToUser, ex);
            }
        }

        /// <summary>
        /// Wraps the import diagram and its inserted items in a table model, opens the selector and
        /// listens for its ImportDiagram event; a null diagram shows nothing.
        /// </summary>
        private void DisplayImportDiagramSelector(InterfaceEngineSelectionType selectionType, Almevan.Shared.Diagram diagram, List<InsertDiagramItem> insertedItems)
        {
            if (diagram != null)
            {
                TableViewModel diagramModel = new TableViewModel(diagram, true)
                {
                    InsertedItems = insertedItems
                };
                _view.ShowImportDiagramSelector(selectionType, diagramModel).ImportDiagram += ImportDiagramSelectorPresenter_ImportDiagram;
            }
        }

        /// <summary>
        /// Maps the two Excel connection columns onto properties chosen by the item's type. Types
        /// without a case, including Unknown, set nothing.
        /// </summary>
        private void SetDataflowSegmentItemProperties(DataflowSegmentItem dataflowSegmentItem, string connectionInfo, string connectionExtraInfo)
        {
            switch (dataflowSegmentItem.Type)
            {
                default:
                    return;
                case DataflowSegmentItemType.File:
                    int lastSeparatorIndex = connectionInfo.LastIndexOf('/');
                    string path = lastSeparatorIndex > 0 ? connectionInfo.Substring(0, lastSeparatorIndex) : connectionInfo;
                    string filter = lastSeparatorIndex > 0 ? connectionInfo.Substring(lastSeparatorIndex + 1) : string.Empty;
                    dataflowSegmentItem.SetProperty(DataflowSegmentItemPropertyType.Directory, path);
                    dataflowSegmentItem.SetProperty(DataflowSegmentItemPropertyType.ExtensionFilter, filter);
                    return;
                case DataflowSegmentItemType.WebService:
                    dataflowSegmentItem.SetProperty(DataflowSegmentItemPropertyType.Url, connectionInfo);
                    dataflowSegmentItem.SetProperty(DataflowSegmentItemPropertyType.Method, connectionExtraInfo);
                    return;
                case DataflowSegmentItemType.Email:
                case DataflowSegmentItemType.FTP:
                    dataflowSegmentItem.SetProperty(DataflowSegmentItemPropertyType.Url, connectionInfo);
                    return;
                case DataflowSegmentItemType.JavaScript:
                    dataflowSegmentItem.SetProperty(DataflowSegmentItemPropertyType.Path, connectionInfo);
                    return;
                case DataflowSegmentItemType.LLP:
                case DataflowSegmentItemType.TCP:
                case DataflowSegmentItemType.HTTP:
                case DataflowSegmentItemType.HTTPS:
                case DataflowSegmentItemType.Dicom:
                    // Host and port are split on ':': "host:2575" gives Host "host" and Port
                    // "2575". Without a colon the port is empty, and only the first two parts are
                    // used.
                    string[] addressValues = connectionInfo.Split(':');
                    dataflowSegmentItem.SetProperty(DataflowSegmentItemPropertyType.Host, addressValues[0]);
                    dataflowSegmentItem.SetProperty(DataflowSegmentItemPropertyType.Port, addressValues.Length > 1 ? addressValues[1] : string.Empty);
                    return;
                case DataflowSegmentItemType.Database:
                    dataflowSegmentItem.SetProperty(DataflowSegmentItemPropertyType.ConnectionString, connectionInfo);
                    dataflowSegmentItem.SetProperty(DataflowSegmentItemPropertyType.Query, connectionExtraInfo);
                    return;
            }
        }

        /// <summary>
        /// Opens the import source selector; the chosen source arrives in
        /// ImportInterfaceEngineSelectorPresenter_InterfaceEngineConnection_Selected.
        /// </summary>
        private void ImportDiagram()
        {
            try
            {
                _view.ShowImportDataflowSelector().InterfaceEngineConnection_Selected += ImportInterfaceEngineSelectorPresenter_InterfaceEngineConnection_Selected;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.WarningToUser, ex);
            }
        }

        /// <summary>
        /// One enabled entry per converter connector, each carrying the connector as its Value and
        /// routed to ConvertInterfaceEngine.
        /// </summary>
        private List<MenuEntry> GetMenuConvertInterfaceEngineEntries()
        {
            List<MenuEntry> entries = new List<MenuEntry>();
            foreach (IInterfaceEngineConverterConnector connector in Almevan.Connectors.Util.DiagramUtil.GetInterfaceEngineConverterConnectors())
            {
                entries.Add(new MenuEntry
                {
                    DisplayName = connector.DisplayName,
                    Enabled = true,
                    Value = connector,
                    EventHandler = ConvertInterfaceEngine
                });
            }
            return entries;
        }

        /// <summary>
        /// Remembers the chosen connector and asks for a source connection of its SourceType; the
        /// workbench opens from the selection callback.
        /// </summary>
        private void ConvertInterfaceEngine(MenuEntryEventArgs e)
        {
            if (e != null && e.MenuEntry != null && e.MenuEntry.Value is IInterfaceEngineConverterConnector)
            {
                _interfaceEngineConverterConnectorSelected = e.MenuEntry.Value as IInterfaceEngineConverterConnector;

                string title = ResourceUtil.GetResource(_resourceManager, "ttlSourceInterfaceEngineConnectionSelector");
                InterfaceEngineConnectionSelectorModel model = new InterfaceEngineConnectionSelectorModel(_interfaceEngineConverterConnectorSelected.SourceType)
                {
                    Title = title
                };
                _view.ShowInterfaceEngineConnectionSelector(model).InterfaceEngineConnection_Selected += InterfaceEngineConnectionSelectorPresenter_InterfaceEngineConnection_Selected;
            }
        }

        /// <summary>
        /// Actions come from the diagram control. A missing control or an error gives an empty
        /// list, so the menu can still be built.
        /// </summary>
        private List<MenuEntry> GetMenuActionsEntries()
        {
            try
            {
                if (_diagramControlPresenter != null)
                    return _diagramControlPresenter.GetMenuEntries();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.WarningToUser, ex);
            }
            return new List<MenuEntry>();
        }

        /// <summary>
        /// Maps transport text from the Excel columns to an item type by exact, case-sensitive
        /// match. "Other" and any unrecognised text both give Unknown.
        /// </summary>
        private DataflowSegmentItemType GetDataflowSegmentItemType(string value)
        {
            switch (value)
            {
                default:
                    return DataflowSegmentItemType.Unknown;
                case "File":
                    return DataflowSegmentItemType.File;
                case "WebService":
                    return DataflowSegmentItemType.WebService;
                case "JavaScript":
                    return DataflowSegmentItemType.JavaScript;
                case "LLP":
                    return DataflowSegmentItemType.LLP;
                case "TCP":
                    return DataflowSegmentItemType.TCP;
                case "HTTP":
                    return DataflowSegmentItemType.HTTP;
                case "HTTPS":
                    return DataflowSegmentItemType.HTTPS;
                case "Database":
                    return DataflowSegmentItemType.Database;
                case "Dicom":
                    return DataflowSegmentItemType.Dicom;
                case "Email":
                    return DataflowSegmentItemType.Email;
                case "FTP":
                    return DataflowSegmentItemType.FTP;
                case "Other":
                    return DataflowSegmentItemType.Unknown;
            }
        }

        private void LoadDiagram(Almevan.Shared.Diagram diagram)
        {
            // Without a diagram the control gets an editable empty model whose root is named
            // "Home". A loaded diagram is read-only when its library copy is read-only or locked
            // by someone else.
            var model = diagram != null ? new DiagramModel(diagram)
            {
                IsReadOnly = IsReadOnlyOrLockedByOther()
            } : new DiagramModel(new DiagramItemModel() { Name = "Home" }) { IsReadOnly = false };
            _diagramControlPresenter.DisplayData(model);
        }

        /// <summary>
        /// Asks for a target when saving as, when there is no file, or when the current file is
        /// read-only or locked by another user. It then locks, writes the control's updated
        /// diagram, pushes it to the library when one is used, and unlocks. Generic errors let the
        /// user retry.
        /// </summary>
        private void SaveDiagram(bool saveAs)
        {
            // Captured before a new target can be chosen, so the state after saving can be
            // compared and the control refreshed only when it changed.
            bool existsReadOnlyOrLockedByOther = IsReadOnlyOrLockedByOther();
            if (saveAs || _currentDiagramFile == null || existsReadOnlyOrLockedByOther)
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlDiagramEditorControl_SaveDiagram");
                LibraryFolder currentFolder = _currentDiagramFile != null && _currentDiagramFile.LibraryExists ? _currentDiagramFile.LibraryFile.LibraryFolder : null;
                OpenSaveLibraryItemModel model = new OpenSaveLibraryItemModel()
                {
                    Title = title,
                    Filter = DocumentPackageType.Diagram,
                    FileName = DocumentPackageTypeUtil.GetNewFileName(DocumentPackageType.Diagram),
                    SelectedLibraryFolder = currentFolder
                };
                SaveDialogResult result = _view.ShowSaveDialog(model);
                if (result != null)
                {
                    // The new entry becomes current before writing, so locking and the header
                    // apply to it; a cancelled dialog returns without changes.
                    _currentDiagramFile = result.SaveEntry;
                    _view.UpdateFileNameHeader(_currentDiagramFile.DisplayName);
                    RecentlyOpenedFiles.AddRecentFile(DocumentPackageType.Diagram, _currentDiagramFile, Adapter.Instance.CurrentLibraryPath);
                }
                else
                    return;
            }


            // For library files the lock must succeed; TryLockDiagram returns true for files
            // outside the library.
            if (_currentDiagramFile != null && TryLockDiagram())
            {
                bool continueProcess = true;
                bool savedAndUnlocked = false;
                // Loops until the save succeeds or the user declines to retry; a document access
                // error leaves at once.
                while (continueProcess && !savedAndUnlocked)
                {
                    try
                    {
                        _view.ShowSavingIcon();
                        Almevan.Shared.DiagramUtil.SaveDiagram(_currentDiagramFile.UsableFullName, _diagramControlPresenter.GetUpdatedDiagram());
                        if (_currentDiagramFile.UseLibrary)
                            DocumentLibraryUtil.Instance.ImportOrReplaceDocument(_currentDiagramFile);
                        // Releases the lock taken before the loop once the file is written and
                        // imported.
                        UnlockDiagram();
                        savedAndUnlocked = true;
                        bool readOnlyOrLockedByOther = IsReadOnlyOrLockedByOther();
                        if (existsReadOnlyOrLockedByOther != readOnlyOrLockedByOther)
                            _diagramControlPresenter.RefreshControl(readOnlyOrLockedByOther);
                        _view.HideSavingIcon();
                    }
                    catch (GenericException ex)
                    {
                        _view.HideSavingIcon();
                        // Server document access errors are shown without a retry question. The
                        // return also skips ManageDataChanged, so the diagram stays marked as
                        // changed.
                        if (ex.InnerException is ServerAdapterException && (ex.InnerException as ServerAdapterException).ErrorType == Server.Interface.ServerExceptionType.DocumentAccess)
                        {
                            continueProcess = false;
                            _view.ShowError(new ErrorMessage(ErrorType.ErrorToUser, ex.Title, ex.Message, null));
                            return;
                        }
                        else
                        {
                            string title = ResourceUtil.GetResource(_resourceManager, "ttlDiagramEditorControl_SaveGenericException");
                            string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDiagramEditorControl_SaveGenericException"), ex.Message);
                            // Retry runs the loop again; Cancel ends it with savedAndUnlocked
                            // still false.
                            continueProcess = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.RetryCancel)) == System.Windows.Forms.DialogResult.Retry;
                        }
                    }
                }
                // Clears the changed flag only when the save succeeded.
                ManageDataChanged(!savedAndUnlocked);
            }
        }

        /// <summary>
        /// Returns true without locking when there is no existing library file. Otherwise it tries
        /// the lock. When the copy is out of date or the lock fails, it warns if out of date,
        /// exports the library version to the temp path and reopens it, then returns whether the
        /// lock was obtained.
        /// </summary>
        private bool TryLockDiagram()
        {
            if (_currentDiagramFile != null && _currentDiagramFile.LibraryExists && _currentDiagramFile.LibraryFile.Exists)
            {
                bool locked = false;
                bool needsUpdate = false;
                LibraryDocument document = _currentDiagramFile.LibraryFile.LibraryDocument;
                try
                {
                    // Through the ref parameters the call can update document and sets
                    // needsUpdate. A GenericException leaves locked false and is shown as a
                    // warning.
                    locked = DocumentLibraryUtil.TryLockDocument(ref document, ref needsUpdate);
                }
                catch (GenericException ex)
                {
                    _view.ShowWarning(new WarningMessage(ex.Title, ex.Message));
                }
                if (needsUpdate || !locked)
                {
                    if (needsUpdate)
                    {
                        // The last contributor, or a default label when empty, is inserted into
                        // the out-of-date warning.
                        string lastContributor = !string.IsNullOrEmpty(document.LastContributor) ? document.LastContributor : ResourceUtil.GetResource(_resourceManager, "lblDiagramEditorControl_LastContributorDefaultValue");
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlDiagramEditorControl_DocumentOutOfDate");
                        string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDiagramEditorControl_DocumentOutOfDate"), lastContributor);
                        _view.ShowWarning(new WarningMessage(title, message));
                    }

                    try
                    {
                        _view.ShowLoadingIcon();
                        OpenSaveEntry openEntry = DocumentLibraryUtil.Instance.ExportDocumentToLocalFolder(document, LibraryUtil.TempPath);
                        // Reopening replaces the displayed diagram and the current entry with the
                        // exported copy.
                        OpenDiagram(openEntry);
                        _view.HideLoadingIcon();
                    }
                    catch (GenericException ex)
                    {
                        _view.HideLoadingIcon();
                        _view.ShowError(new ErrorMessage(ErrorType.ErrorToUser, ex.Title, ex.Message, null));
                    }
                }
                return locked;
            }
            else
                return true;
        }

        /// <summary>
        /// Unlocks only existing library files; for any other entry it does nothing.
        /// </summary>
        public void UnlockDiagram()
        {
            if (_currentDiagramFile != null && _currentDiagramFile.LibraryExists && _currentDiagramFile.LibraryFile.Exists)
                DocumentLibraryUtil.UnlockDocument(_currentDiagramFile.LibraryFile.LibraryDocument);
        }

        /// <summary>
        /// Keeps the flag and the view's change indicator in step.
        /// </summary>
        private void ManageDataChanged(bool dataChanged)
        {
            _dataChanged = dataChanged;
            _view.UpdateChangeStatus(dataChanged);
        }

        /// <summary>
        /// Without pending changes, closing proceeds. Otherwise Yes saves and allows closing only
        /// if the save cleared the flag, No discards the changes, and any other answer keeps the
        /// diagram open.
        /// </summary>
        private bool ConfirmClose()
        {
            if (_dataChanged)
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlDiagramEditorControl_CloseWithoutSaving");
                string message = ResourceUtil.GetResource(_resourceManager, "lblDiagramEditorControl_CloseWithoutSaving");
                switch (_view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNoCancel)))
                {
                    case System.Windows.Forms.DialogResult.Yes:
                        SaveDiagram(false);
                        return !_dataChanged;
                    case System.Windows.Forms.DialogResult.No:
                        return true;
                    default:
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Unlocks first; OpenDiagram(null) then clears the current entry and shows the empty
        /// diagram.
        /// </summary>
        private void CloseDiagram()
        {
            UnlockDiagram();
            OpenDiagram(null);
        }

        /// <summary>
        /// False for a diagram with no file or with no library copy; otherwise it uses the library
        /// document's state.
        /// </summary>
        private bool IsReadOnlyOrLockedByOther()
        {
            return _currentDiagramFile != null && _currentDiagramFile.LibraryExists && LibraryDocumentUtil.IsReadOnlyOrLockedByOther(_currentDiagramFile.LibraryFile.LibraryDocument);
        }

        /// <summary>
        /// Calls itself again on the view's thread when called from a reader thread. Index 1 shows
        /// the indicator, lower indexes below the total update it, and reaching the total updates
        /// and then hides it. With a total of 3: 0 updates, 1 shows, 2 updates, 3 updates and
        /// hides. Finished also hides the indicator and opens the import selector.
        /// </summary>
        private void UpdateMessageLoadingStatus(LoadingProgressEventArgs progress)
        {
            try
            {
                if (_view.InvokeMethodRequired)
                    _view.InvokeMethod(new DelegateUpdateMessageLoadingStatus(UpdateMessageLoadingStatus), progress);
                else if (progress != null)
                {
                    string unknownTotalNumber = ResourceUtil.GetResource(Almevan.Shared.HL7.UI.Resources.Resource.ResourceManager, "msgLoadingHL7MessageLogUnknownNumber");
                    // An unknown total (int.MaxValue) is shown as the placeholder text instead of
                    // the number.
                    string loadingMessage = string.Format(ResourceUtil.GetResource(Almevan.Shared.HL7.UI.Resources.Resource.ResourceManager, "msgLoadingHL7MessageLog"), progress.IndexCurrentElement, progress.TotalElement < int.MaxValue ? progress.TotalElement.ToString() : unknownTotalNumber);
                    if (progress.IndexCurrentElement == 1)
                        _view.ShowProgressIcon(loadingMessage, progress.TotalElement);
                    else if (progress.IndexCurrentElement < progress.TotalElement)
                        _view.UpdateProgressIcon(loadingMessage, progress.IndexCurrentElement, progress.TotalElement);
                    else
                    {
                        _view.UpdateProgressIcon(loadingMessage, progress.IndexCurrentElement, progress.TotalElement);
                        _view.HideProgressIcon();
                    }
                    if (progress.Finished ||
                        progress.IndexCurrentElement == progress.TotalElement)
                        _view.HideProgressIcon();
                    // Only the DataImporterUtil finished handler sets Finished, so this path opens
                    // the selector for asynchronous imports.
                    if (progress.Finished)
                        DisplayImportDiagramSelector(InterfaceEngineSelectionType.Log, _diagram, _insertedItems);
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }
    }
}
