/*
 * Drives a dialog where the user picks an import source: a stored data-access connection, HL7
 * message log references, or an Excel file. RegisterView wires the view's events and fills the
 * connection list with only those connections whose Type matches a diagram importer connector
 * name. ProcessMenuVisibility recomputes the OK state whenever the selection or the list changes.
 * OK branches on the model's SelectionType: the connection case closes at once, the Excel case
 * closes after a file is picked, and the messages case opens an HL7 reference selector and closes
 * when the chosen log reports loading finished. Closing raises InterfaceEngineConnection_Selected
 * with the view's model and then closes the view, moving to the view's thread when
 * InvokeMethodRequired says so.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Almevan.Connectors;
using Almevan.Connectors.Util;
using Almevan.Shared;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using ResourceUtil = Almevan.Shared.Util.ResourceUtil;
using DiagramUtil = Almevan.Connectors.Util.DiagramUtil;

namespace Almevan.AssetManagement.Shared.Presentation
{
    public class ImportInterfaceEngineSelectorPresenter : PresenterBase
    {
        // fields
        IImportInterfaceEngineSelectorView mView;
        /// <summary>
        /// Kept for looking up the Excel open-dialog title in ShowExcelFileSelector.
        /// </summary>
        private ResourceManager mResourceManager;

        // delegates
        protected delegate void DelegateCloseInterfaceEngineSelector();
        /// <summary>
        /// These delegates let CloseInterfaceEngineSelector and ShowError queue themselves through
        /// the view's InvokeMethod when log loading events arrive on a thread that needs invoking.
        /// </summary>
        protected delegate void DelegateShowError(ErrorType errorType, Exception exception);

        // events
        public event EventHandler<ImportInterfaceEngineSelectorEventArgs> InterfaceEngineConnection_Selected;

        // methods
        public void RegisterView(IImportInterfaceEngineSelectorView view, ResourceManager resourceManager)
        {
            try
            {
                // The base registration sets IsViewRegistered; when it is false nothing is wired
                // and mView stays null, so UnregisterView later has nothing to detach.
                base.RegisterView(view, resourceManager);

                // register view events => process
                if (IsViewRegistered)
                {
                    // mView and the resource manager are stored before any subscription, so every
                    // handler below can rely on them being set.
                    mView = view;
                    mResourceManager = resourceManager;
                    mView.InterfaceEngineSelector_DataChanged += View_InterfaceEngineSelector_DataChanged;
                    mView.Ok_Clicked += View_Ok_Clicked;
                    mView.Cancel_Clicked += View_Cancel_Clicked;
                    mView.Connections_Clicked += View_Connections_Clicked;
                    mView.MoreInfoOnConnectors_Clicked += View_MoreInfoOnConnectors_Clicked;

                    // Fill Interface Engine Connection Selector
                    mView.ImportInterfaceEngineSelectorData = new ImportInterfaceEngineSelectorModel();
                    // Only tells the view whether any diagram importer connector exists; the
                    // connection list below is filtered against the same connector set.
                    mView.DiagramConnectorsAvailable = DiagramUtil.GetDiagramImporterConnectors().Count > 0;
                    mView.ShowLoadingIcon();
                    // Reads the application-wide connection list; for example, with connections of
                    // types A, B and C and importer connectors named A and C, only the A and C
                    // connections are offered.
                    mView.DataAccessConnections = GetImportDataAccessConnections(ApplicationContext.Instance.CommonSettings.DataAccessConnections);
                    // Sets the initial OK state against the fresh model and the newly filled
                    // connection list.
                    ProcessMenuVisibility();
                    mView.HideLoadingIcon();
                }
            }
            catch (Exception ex)
            {
                // Any failure during registration goes to the shared exception handling instead of
                // reaching the caller.
                ManageException(ErrorType.Windows, ex);
            }
        }

        /// <summary>
        /// Unregisters view.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (mView != null)
                {
                    // Detaches the same five handlers attached in RegisterView; editor or HL7
                    // selector presenters that are still subscribed are not touched here.
                    mView.InterfaceEngineSelector_DataChanged -= View_InterfaceEngineSelector_DataChanged;
                    mView.Ok_Clicked -= View_Ok_Clicked;
                    mView.Cancel_Clicked -= View_Cancel_Clicked;
                    mView.Connections_Clicked -= View_Connections_Clicked;
                    mView.MoreInfoOnConnectors_Clicked -= View_MoreInfoOnConnectors_Clicked;
                }
            }
            catch
            {
                // Do nothing
            }
        }

        // Events - view
        private void View_InterfaceEngineSelector_DataChanged(object sender, EventArgs e)
        {
            try
            {
                // Fires on any selection change, so the OK state follows both the chosen option
                // and the highlighted connection.
                ProcessMenuVisibility();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Windows, ex);
            }
        }

        private void View_Ok_Clicked(object sender, EventArgs e)
        {
            // SelectionType picks one of three paths; any other value does nothing and leaves the
            // dialog open.
            try
            {
                // Interface Engine Connection case
                if (mView.ImportInterfaceEngineSelectorData.SelectionType == InterfaceEngineSelectionType.InterfaceEngine)
                {
                    // Copies the connection highlighted in the view into the model so subscribers
                    // of the selection event receive it.
                    mView.ImportInterfaceEngineSelectorData.SelectedDataAccessConnection = mView.SelectedDataAccessConnection;
                    CloseInterfaceEngineSelector();
                }
                // HL7 References case
                else if (mView.ImportInterfaceEngineSelectorData.SelectionType == InterfaceEngineSelectionType.Messages)
                {
                    // Nothing closes here; the dialog closes from
                    // LogReferenceSelection_Loading_Progress once the chosen log reports it has
                    // finished loading.
                    ShowReferenceSelector();
                }
                // Excel File case
                else if (mView.ImportInterfaceEngineSelectorData.SelectionType == InterfaceEngineSelectionType.ExcelFile)
                {
                    // Closes only if the user picks a file; cancelling the open dialog leaves the
                    // selector open.
                    ShowExcelFileSelector();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Windows, ex);
            }
        }

        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            // Closes the view without raising InterfaceEngineConnection_Selected, so listeners
            // only hear about confirmed selections.
            try
            {
                // cancel selection
                mView.CloseExportInterfaceEngineSelector();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Windows, ex);
            }
        }

        private void View_Connections_Clicked(object sender, EventArgs e)
        {
            // The editor gets the connections of a new CommonSettings built from the application
            // settings. This dialog refreshes its own list only when the editor raises
            // DataChanged.
            try
            {
                // set data
                var dataAccessConnectionEditorModel = new Almevan.Shared.UI.Presentation.DataAccessConnectionEditorModel(new CommonSettings(ApplicationContext.Instance.CommonSettings).DataAccessConnections, string.Empty, false);

                // show data access connection editor
                DataAccessConnectionEditorPresenter presenter = mView.ShowDataAccessConnectionEditor(dataAccessConnectionEditorModel);
                // The handler removes itself on the first change, so each editor opened here
                // refreshes this dialog at most once.
                presenter.DataAccessConnectionEditor_DataChanged += DataAccessConnectionEditorPresenter_DataAccessConnectionEditor_DataChanged;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Windows, ex);
            }
        }

        private void View_MoreInfoOnConnectors_Clicked(object sender, EventArgs e)
        {
            // The URL comes from a shared UI resource and is opened with Process.Start; a failure
            // to start it is reported through ManageException.
            try
            {
                // open connectors info webpage
                System.Diagnostics.Process.Start(ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "urlConnectorsInfo"));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Windows, ex);
            }
        }

        private void DataAccessConnectionEditorPresenter_DataAccessConnectionEditor_DataChanged(object sender, Almevan.Shared.UI.Presentation.DataAccessConnectionEditorDataChangedEventArgs e)
        {
            try
            {
                // unregister event
                var presenter = sender as Almevan.Shared.UI.Presentation.DataAccessConnectionEditorPresenter;
                // Unsubscribing first keeps later changes from the same editor from refreshing
                // this dialog again.
                if (presenter != null)
                {
                    presenter.DataAccessConnectionEditor_DataChanged -= DataAccessConnectionEditorPresenter_DataAccessConnectionEditor_DataChanged;
                }

                // load data
                if (e != null && e.DataAccessConnectionEditorData != null)
                {
                    // The edited list replaces the view's list after the same importer filtering
                    // used at registration; a null event or null data leaves the current list
                    // unchanged.
                    mView.DataAccessConnections = GetImportDataAccessConnections(e.DataAccessConnectionEditorData.GetObjectFromModel());
                    // The highlighted connection may have changed along with the list, so the OK
                    // state is recomputed.
                    ProcessMenuVisibility();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Windows, ex);
            }
        }

        /// <summary>
        /// Handles the Reference_Selected event of the hl7ReferenceSelectorPresenter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Almevan.Shared.HL7.UI.Presentation.LogReferenceSelectionEventArgs"/> instance containing the event data.</param>
        private void HL7ReferenceSelectorPresenter_Reference_Selected(object sender, LogReferenceSelectionEventArgs e)
        {
            try
            {
                // unregister event
                var presenter = sender as HL7ReferenceSelectorPresenter;
                // Both selector events are detached whichever one fires, so the selector holds no
                // handler of this presenter afterwards.
                if (presenter != null)
                {
                    presenter.Reference_Selected -= HL7ReferenceSelectorPresenter_Reference_Selected;
                    presenter.Selection_Cancelled -= HL7ReferenceSelectorPresenter_Selection_Cancelled;
                }

                // load HL7 log reference selection
                if ((e != null) && (e.LogReferenceSelection != null))
                {
                    // The chosen selection replaces the model's earlier one before loading starts.
                    mView.ImportInterfaceEngineSelectorData.LogReferenceSelection = e.LogReferenceSelection;
                    // Removing each handler before adding it keeps it attached once, even when the
                    // same selection object comes back after an earlier pass already subscribed.
                    mView.ImportInterfaceEngineSelectorData.LogReferenceSelection.PreLoading_Start -= LogReferenceSelection_PreLoading_Start;
                    mView.ImportInterfaceEngineSelectorData.LogReferenceSelection.PreLoading_End -= LogReferenceSelection_PreLoading_End;
                    mView.ImportInterfaceEngineSelectorData.LogReferenceSelection.Loading_Progress -= LogReferenceSelection_Loading_Progress;
                    mView.ImportInterfaceEngineSelectorData.LogReferenceSelection.Loading_Error -= LogReferenceSelection_Loading_Error;

                    mView.ImportInterfaceEngineSelectorData.LogReferenceSelection.PreLoading_Start += LogReferenceSelection_PreLoading_Start;
                    mView.ImportInterfaceEngineSelectorData.LogReferenceSelection.PreLoading_End += LogReferenceSelection_PreLoading_End;
                    mView.ImportInterfaceEngineSelectorData.LogReferenceSelection.Loading_Progress += LogReferenceSelection_Loading_Progress;
                    mView.ImportInterfaceEngineSelectorData.LogReferenceSelection.Loading_Error += LogReferenceSelection_Loading_Error;
                    // Loading reports through the four handlers above; the progress handler closes
                    // the dialog when the loading reports finished.
                    mView.ImportInterfaceEngineSelectorData.LogReferenceSelection.StartLoading();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Windows, ex);
            }
        }

        private void HL7ReferenceSelectorPresenter_Selection_Cancelled(object sender, EventArgs e)
        {
            try
            {
                // unregister event
                var presenter = sender as HL7ReferenceSelectorPresenter;
                if (presenter != null)
                {
                    // Cancelling leaves the model's earlier LogReferenceSelection and the open
                    // dialog as they were.
                    presenter.Reference_Selected -= HL7ReferenceSelectorPresenter_Reference_Selected;
                    presenter.Selection_Cancelled -= HL7ReferenceSelectorPresenter_Selection_Cancelled;
                }

                // no action to take
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Windows, ex);
            }
        }

        private void LogReferenceSelection_PreLoading_Start(object sender, EventArgs e)
        {
            try
            {
                // The text comes from the HL7 UI resources, not from the manager given at
                // registration.
                string message = ResourceUtil.GetResource(Almevan.Shared.HL7.UI.Resources.Resource.ResourceManager, "msgLoadingHL7MessageLogFile");
                mView.ShowWaitIcon(message);
            }
            catch (Exception ex)
            {
                // Loading handlers report through ShowError rather than ManageException directly,
                // so handling happens on the view's thread.
                ShowError(ErrorType.Windows, ex);
            }
        }

        private void LogReferenceSelection_PreLoading_End(object sender, EventArgs e)
        {
            try
            {
                mView.HideWaitIcon();
            }
            catch (Exception ex)
            {
                ShowError(ErrorType.Windows, ex);
            }
        }

        private void LogReferenceSelection_Loading_Progress(object sender, LoadingProgressEventArgs e)
        {
            try
            {
                // Close selector when loading is complete
                if ((e != null) && e.Finished)
                {
                    // Raises the selection event with the model now holding the loaded
                    // LogReferenceSelection; CloseInterfaceEngineSelector moves to the view's
                    // thread if needed.
                    CloseInterfaceEngineSelector();
                }
            }
            catch (Exception ex)
            {
                ShowError(ErrorType.Windows, ex);
            }
        }

        private void LogReferenceSelection_Loading_Error(object sender, LoadingErrorEventArgs e)
        {
            try
            {
                // A null event leaves nothing to report; otherwise the loading exception itself is
                // shown.
                if (e != null)
                {
                    ShowError(ErrorType.Windows, e.Exception);
                }
            }
            catch (Exception ex)
            {
                ShowError(ErrorType.Windows, ex);
            }
        }

        private void OnInterfaceEngineConnection_Selected(object sender, ImportInterfaceEngineSelectorEventArgs e)
        {
            // Checking for subscribers avoids invoking a null delegate when nobody listens.
            if (InterfaceEngineConnection_Selected != null)
            {
                InterfaceEngineConnection_Selected(sender, e);
            }
        }

        private void ProcessMenuVisibility()
        {
            // Enabled at once for an Excel-file or messages selection, but for an interface-engine
            // selection only once a connection is highlighted; for example, choosing the
            // interface-engine option with an empty filtered list keeps OK disabled.
            mView.OkEnabled = mView.ImportInterfaceEngineSelectorData != null && mView.ImportInterfaceEngineSelectorData.IsExcelFileSelection || mView.ImportInterfaceEngineSelectorData.IsMessagesSelection || (mView.ImportInterfaceEngineSelectorData.IsInterfaceEngineSelection && mView.SelectedDataAccessConnection != null);
        }

        /// <summary>
        /// Method to get filtered list of DataAccessConnections which are Import Connector Readers
        /// </summary>
        /// <param name="dataAccessConnections">All DataAccessConnections</param>
        /// <returns>A filtered list with DataAccessConnection objects, which are Import Connectors.</returns>
        private List<DataAccessConnection> GetImportDataAccessConnections(List<DataAccessConnection> dataAccessConnections)
        {
            // Starts empty so a null input yields an empty list, not null, for the view's setter.
            var importDataAccessConnections = new List<DataAccessConnection>();

            if (dataAccessConnections != null)
            {
                List<IDiagramImporterConnector> connectorImporterList = DiagramUtil.GetDiagramImporterConnectors();
                // Names go into a set so each connection check is a hash lookup; a null connector
                // list gives an empty set and therefore no connections.
                var importConnectorNames = connectorImporterList != null ? new HashSet<string>(connectorImporterList.Select(p => p.Name)) : new HashSet<string>();
                // Matching is by exact, case-sensitive string equality of the connection's Type
                // against connector names, as the set uses the default string comparer.
                importDataAccessConnections = dataAccessConnections.Where(p => importConnectorNames.Contains(p.Type)).ToList();
            }

            return importDataAccessConnections;
        }

        private void ShowReferenceSelector()
        {
            try
            {
                // The selector opens with the model's current LogReferenceSelection; its result
                // comes back only through the two events attached next.
                HL7ReferenceSelectorPresenter HL7ReferenceSelectorPresenter_ = mView.ShowHL7ReferenceSelector(mView.ImportInterfaceEngineSelectorData.LogReferenceSelection);
                HL7ReferenceSelectorPresenter_.Reference_Selected += HL7ReferenceSelectorPresenter_Reference_Selected;
                HL7ReferenceSelectorPresenter_.Selection_Cancelled += HL7ReferenceSelectorPresenter_Selection_Cancelled;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Windows, ex);
            }
        }

        private void ShowExcelFileSelector()
        {
            try
            {
                // The title is looked up in the resource manager passed to RegisterView.
                var title = ResourceUtil.GetResource(mResourceManager, "ttlInterfaceEngineSelector_ExcelFile_OpenDialog");
                OpenDialogResult result = mView.ShowOpenDialog(title, DocumentPackageType.Excel, OpenDialogType.Generic);

                // if new file name is not empty
                if ((result != null) && !string.IsNullOrEmpty(result.LocalFullName))
                {
                    // The check uses LocalFullName, but the model stores OpenEntry from the same
                    // result.
                    mView.ImportInterfaceEngineSelectorData.ExcelFile = result.OpenEntry;
                    CloseInterfaceEngineSelector();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Windows, ex);
            }
        }

        /// <summary>
        /// Closes the interface engine selector.
        /// </summary>
        private void CloseInterfaceEngineSelector()
        {
            // Off the view's thread, the method queues itself through InvokeMethod and returns;
            // that second call runs on the view's thread and takes the else branch.
            if (mView.InvokeMethodRequired)
            {
                mView.InvokeMethod(new DelegateCloseInterfaceEngineSelector(CloseInterfaceEngineSelector));
            }
            else
            {
                // Subscribers run before the view closes; an exception from either step is
                // swallowed, and one thrown by a subscriber also skips the close.
                try
                {
                    // send event
                    OnInterfaceEngineConnection_Selected(this, new ImportInterfaceEngineSelectorEventArgs(mView.ImportInterfaceEngineSelectorData));

                    // close view
                    mView.CloseExportInterfaceEngineSelector();
                }
                catch
                {
                    // do nothing
                }
            }
        }

        private void ShowError(ErrorType errorType, Exception exception)
        {
            // Same marshalling as CloseInterfaceEngineSelector, passing both arguments through
            // InvokeMethod.
            if (mView.InvokeMethodRequired)
            {
                mView.InvokeMethod(new DelegateShowError(ShowError), errorType, exception);
            }
            else
            {
                // Exceptions from the exception handling itself are swallowed, so errors reported
                // from loading callbacks do not propagate back into the loader.
                try
                {
                    // manage
                    ManageException(ErrorType.Windows, exception);
                }
                catch
                {
                    // do nothing => manage generic exception
                }
            }
        }
    }
}
