/*
 * Runs an editor for the shared list of network connections. RegisterView must be called first: it
 * stores the view, subscribes the handlers to the view's button events and loads the settings'
 * connections into an editor model. The handlers add, delete, import and refresh entries only in
 * that model. On quit with OK, a dirty model is written back to the settings and saved, and Closed
 * reports the result. Each handler passes its exceptions to ManageException rather than letting
 * them reach the view.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using Almevan.Shared.Util;
using Almevan.Connectors.Util;
using ResourceUtil = Almevan.Shared.Util.ResourceUtil;
using NetworkUtil = Almevan.Connectors.Util.NetworkUtil;

namespace Almevan.Shared.UI.Presentation
{
    public class NetworkConnectionEditorPresenter : PresenterBase
    {
        #region Events
        /// <summary>
        /// Raised once by View_Quit_Clicked, after the view is closed. Connections is assigned only
        /// when the user confirmed with OK and the model was dirty.
        /// </summary>
        public event EventHandler<NetworkConnectionEditorClosedEventArgs> Closed;
        #endregion

        #region Variables
        private INetworkConnectionEditorView _view = null;
        private ResourceManager _resourceManager = null;
        /// <summary>
        /// Id of the connection to preselect. A null or empty value skips preselection.
        /// </summary>
        private string _selectedConnectionId = null;
        #endregion

        #region Constructor
        public NetworkConnectionEditorPresenter(string selectedConnectionId)
        {
            _selectedConnectionId = selectedConnectionId;
        }
        #endregion

        #region Public Methods
        public void RegisterView(INetworkConnectionEditorView view, ResourceManager resourceManager)
        {
            try
            {
                // Fields are stored and handlers attached only when the base class reports the
                // view as registered. Every handler below reads _view, so none of them may run
                // before this succeeds.
                base.RegisterView(view, resourceManager);

                if (this.IsViewRegistered == true)
                {
                    _resourceManager = resourceManager;
                    _view = view;

                    _view.AddConnection_Clicked += new EventHandler<EventArgs>(View_AddConnection_Clicked);
                    _view.ImportConnection_Clicked += new EventHandler<EventArgs>(View_ImportConnection_Clicked);
                    _view.DeleteConnection_Clicked += new EventHandler<ObjectEventArgs>(View_DeleteConnection_Clicked);
                    _view.DeleteConnections_Clicked += new EventHandler<EventArgs>(View_DeleteConnections_Clicked);
                    _view.UpdateImportedConnections_Clicked += new EventHandler<EventArgs>(View_UpdateImportedConnections_Clicked);
                    _view.Quit_Clicked += new EventHandler<QuitClickedEventArgs>(View_Quit_Clicked);

                    // Each settings entry is wrapped in a new NetworkConnection. The resulting
                    // sequence seeds the editor model, so edits happen in the model rather than in
                    // the settings list.
                    IEnumerable<NetworkConnection> networkConnections = ApplicationContext.Instance.CommonSettings.NetworkConnections
                                                                                                                        .Select(entry => new NetworkConnection(entry));
                    _view.NetworkConnectionEditorModel = new NetworkConnectionEditorModel(networkConnections);
                    // The update button is enabled only when at least one entry carries import
                    // information. The import handler recomputes this after merging new entries.
                    _view.UpdateImportedConnectionsEnabled = _view.NetworkConnectionEditorModel.Connections.Any(p => p.ContainsImportInformation);

                    if (!string.IsNullOrEmpty(_selectedConnectionId))
                    {
                        // Matches by Id. An id with no match leaves the view's selection as it is,
                        // without raising an error.
                        var connectionSelected = _view.NetworkConnectionEditorModel.Connections.FirstOrDefault(entry => entry.Id == _selectedConnectionId);
                        if (connectionSelected != null)
                        {
                            _view.SelectedConnection = connectionSelected;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ClientError, ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    // Removing a newly created delegate still detaches the one added in
                    // RegisterView, because delegate equality compares the target and the method.
                    // Exceptions here are swallowed by the empty catch.
                    _view.AddConnection_Clicked -= new EventHandler<EventArgs>(View_AddConnection_Clicked);
                    _view.ImportConnection_Clicked -= new EventHandler<EventArgs>(View_ImportConnection_Clicked);
                    _view.DeleteConnection_Clicked -= new EventHandler<ObjectEventArgs>(View_DeleteConnection_Clicked);
                    _view.DeleteConnections_Clicked -= new EventHandler<EventArgs>(View_DeleteConnections_Clicked);
                    _view.UpdateImportedConnections_Clicked -= new EventHandler<EventArgs>(View_UpdateImportedConnections_Clicked);
                    _view.Quit_Clicked -= new EventHandler<QuitClickedEventArgs>(View_Quit_Clicked);
                }
            }
            catch
            { }
        }
        #endregion

        #region Private Methods

        #region Event Handlers
        private void View_AddConnection_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The new entry only gets a name from the settings. It reaches the settings only
                // if the editor is later closed with OK.
                NetworkConnectionModel connection = new NetworkConnectionModel { Name = ApplicationContext.Instance.CommonSettings.GetNewConnectionName() };

                _view.NetworkConnectionEditorModel.Connections.Add(connection);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ClientError, ex);
            }
        }

        private void View_ImportConnection_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The view opens the import dialog and returns its presenter. Its Closed event
                // feeds ImportNetworkConnectionPresenter_Closed, which detaches itself again.
                ImportNetworkConnectionPresenter importNetworkConnectionView = _view.ShowImportNetworkConnection();

                importNetworkConnectionView.Closed += new EventHandler<ImportNetworkConnectionClosedEventArgs>(ImportNetworkConnectionPresenter_Closed);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ClientError, ex);
            }
        }

        private void View_DeleteConnection_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // A null argument or an object of another type is ignored silently.
                NetworkConnectionModel connection = e.Object as NetworkConnectionModel;

                if (connection != null)
                {
                    _view.NetworkConnectionEditorModel.Connections.Remove(connection);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ClientError, ex);
            }
        }

        private void View_DeleteConnections_Clicked(object sender, EventArgs e)
        {
            try
            {
                // With no entries nothing happens. With exactly one, it is cleared without a
                // question. With two or more, the user is asked Yes/No; for example, three entries
                // and an answer of No leave the list unchanged.
                if (_view.NetworkConnectionEditorModel.Connections.Count > 0)
                {
                    bool continueDeleteAll = true;

                    if (_view.NetworkConnectionEditorModel.Connections.Count > 1)
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlNetworkConnectionEditorDeleteAllNetworkConnection");
                        string message = ResourceUtil.GetResource(_resourceManager, "lblNetworkConnectionEditorDeleteAllNetworkConnection");

                        continueDeleteAll = (_view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) == DialogResult.Yes);
                    }

                    if (continueDeleteAll)
                    {
                        _view.NetworkConnectionEditorModel.Connections.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ClientError, ex);
            }
        }

        private void View_UpdateImportedConnections_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.ShowLoadingIcon();

                // Only imported entries are grouped, keyed by their data access connection id, so
                // each data source is queried once. For example, five imported entries spread over
                // two ids lead to two GetNetworkConnections calls.
                var importedConnectionsByDataAccessConnectionGroup = _view.NetworkConnectionEditorModel.Connections
                                                                                                        .Where(p => p.ContainsImportInformation)
                                                                                                        .ToLookup(p => p.ImportInformation.DataAccessConnectionId);

                foreach (var importedConnectionsByDataAccessConnection in importedConnectionsByDataAccessConnectionGroup)
                {
                    DataAccessConnection dataAccessConnection = ApplicationContext.Instance.CommonSettings.GetDataAccessConnectionById(importedConnectionsByDataAccessConnection.Key);

                    // If the id is unknown in the settings, or the query returns null, the whole
                    // group is skipped and its entries keep their current values.
                    List<ConnectorNetworkConnection> networkConnections =  dataAccessConnection != null ? NetworkUtil.GetNetworkConnections(_view.TopForm, dataAccessConnection) 
                                                                                                        : null;

                    if (networkConnections != null)
                    {
                        foreach (NetworkConnectionModel importedConnection in importedConnectionsByDataAccessConnection)
                        {
                            // Matching is by ImportInformationUid. A local entry without a uid is
                            // never refreshed, and remote entries without a uid are never matched.
                            // An entry with no match stays in the list unchanged.
                            ConnectorNetworkConnection networkConnection = !string.IsNullOrEmpty(importedConnection.ImportInformationUid) 
                                                                                ? networkConnections.FirstOrDefault(p => !string.IsNullOrEmpty(p.ImportInformationUid) 
                                                                                                                            && p.ImportInformationUid == importedConnection.ImportInformationUid) 
                                                                                : null;
                            if (networkConnection != null)
                            {
                                // Only name, address, port and timeout are refreshed. The import
                                // information stays as it was, so the entry can be matched again
                                // on the next refresh.
                                importedConnection.Name = networkConnection.Name;
                                importedConnection.Ip = networkConnection.Ip;
                                importedConnection.Port = networkConnection.Port;
                                importedConnection.Timeout = networkConnection.Timeout;
                            }
                        }
                    }
                }

                _view.HideLoadingIcon();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ClientError, ex);
            }
        }

        private void View_Quit_Clicked(object sender, QuitClickedEventArgs e)
        {
            try
            {
                NetworkConnectionEditorClosedEventArgs closedEventArgs = new NetworkConnectionEditorClosedEventArgs();

                // Any result other than OK saves nothing and raises Closed with arguments left at
                // their defaults.
                if (e.DialogResult == DialogResult.OK)
                {
                    // GetObjectFromModel converts the edited model back into a connection object
                    // for the caller.
                    closedEventArgs.SelectedConnection = _view.SelectedConnection != null ? _view.SelectedConnection.GetObjectFromModel() 
                                                                                            : null;

                    // If the model is not dirty, the settings are neither rewritten nor saved, and
                    // Connections is not set on the arguments.
                    if (_view.NetworkConnectionEditorModel.IsDirty)
                    {
                        closedEventArgs.Connections = _view.NetworkConnectionEditorModel.Connections
                                                                                        .Select(entry => entry.GetObjectFromModel())
                                                                                        .ToList();

                        // The whole converted list replaces the settings list. SaveCommonSettings
                        // then persists it, and the same list is handed to subscribers.
                        ApplicationContext.Instance.CommonSettings.NetworkConnections = closedEventArgs.Connections;
                        ApplicationContext.Instance.SaveCommonSettings();
                    }
                }

                // The view is closed before Closed is raised, so subscribers run after the editor
                // has gone.
                _view.CloseNetworkConnectionEditor();

                this.OnClosed(closedEventArgs);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ClientError, ex);
            }
        }

        private void ImportNetworkConnectionPresenter_Closed(object sender, ImportNetworkConnectionClosedEventArgs e)
        {
            try
            {
                var importNetworkConnectionPresenter = sender as ImportNetworkConnectionPresenter;
                if (importNetworkConnectionPresenter != null)
                {
                    // Detaching here means a later Closed from the same import presenter no longer
                    // reaches this handler.
                    importNetworkConnectionPresenter.Closed -= new EventHandler<ImportNetworkConnectionClosedEventArgs>(ImportNetworkConnectionPresenter_Closed);
                }

                List<NetworkConnectionModel> importedConnections = new List<NetworkConnectionModel>();

                // Null arguments or a null list add nothing, but the update-button state below is
                // still recomputed.
                if (e != null && e.Connections != null)
                {
                    foreach (var connection in e.Connections)
                    {
                        // Rebuilds a NetworkConnection from the imported fields, including the
                        // import information that later refreshes rely on.
                        var networkConnection = new NetworkConnection(connection.Ip, connection.Port, connection.Timeout)
                        {
                            Name = connection.Name,
                            ImportInformation = connection.ImportInformation,
                        };

                        // An imported connection whose uid is already present in the model is
                        // treated as a duplicate instead of being added.
                        NetworkConnectionModel existingImportedConnection = _view.NetworkConnectionEditorModel.Connections.FirstOrDefault(p => p.ImportInformationUid == connection.ImportInformationUid);
                        if (existingImportedConnection != null)
                        {
                            string title = ResourceUtil.GetResource(_resourceManager, "ttlNetworkConnectionEditor_ImportConnectorNetworkConnection_ConnectionAlreadyExists");
                            string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblNetworkConnectionEditor_ImportConnectorNetworkConnection_ConnectionAlreadyExists"), existingImportedConnection.Name);

                            // Yes overwrites the existing entry's name, address, port and timeout.
                            // No drops the imported one and keeps the existing entry as it is.
                            if (_view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) == DialogResult.Yes)
                            {
                                existingImportedConnection.Name = networkConnection.Name;
                                existingImportedConnection.Ip = networkConnection.Ip;
                                existingImportedConnection.Port = networkConnection.Port;
                                existingImportedConnection.Timeout = networkConnection.Timeout;
                            }
                        }
                        else
                        {
                            importedConnections.Add(new NetworkConnectionModel(networkConnection));
                        }
                    }
                }

                // New entries are collected during the loop and appended in one call afterwards.
                _view.NetworkConnectionEditorModel.Connections.AddRange(importedConnections);

                _view.UpdateImportedConnectionsEnabled = _view.NetworkConnectionEditorModel.Connections.Any(p => p.ContainsImportInformation);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ClientError, ex);
            }
        }
        #endregion
        #endregion

        #region Event Invocator
        protected void OnClosed(NetworkConnectionEditorClosedEventArgs e)
        {
            // With no subscribers the event is simply not raised.
            if (Closed != null) this.Closed(this, e);
        }
        #endregion
    }
}
