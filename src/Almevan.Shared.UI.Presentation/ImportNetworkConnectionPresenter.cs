/*
 * Drives a dialog for importing network connections from data access connections. RegisterView
 * subscribes to the view's events and fills it with the application's data access connections
 * whose type matches the name of a network-connection connector. Selecting one loads its network
 * connections as models; the connections button opens an editor whose change event refreshes the
 * list once. Import closes with the enabled connections and Cancel closes with null; closing tells
 * the view to close and then raises Closed with that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors;
using Almevan.Connectors.Util;
using Almevan.Server.Interface;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// ImportNetworkConnection Presenter
    /// </summary>
    public class ImportNetworkConnectionPresenter : PresenterBase
    {
        #region Members

        private IImportNetworkConnectionView _view;
        private System.Resources.ResourceManager _resourceManager;

        #endregion

        #region Events

        #region Closed
        /// <summary>
        /// Occurs when the ImportNetworkConnection is closed.
        /// </summary>
        public event EventHandler<ImportNetworkConnectionClosedEventArgs> Closed;
        #endregion

        #endregion

        #region Registration

        #region RegisterView
        /// <summary>
        /// Register the view
        /// </summary>
        /// <param name="view"></param>
        /// <param name="resourceManager"></param>
        public void RegisterView(IImportNetworkConnectionView view, System.Resources.ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _resourceManager = resourceManager;
                    _view = view;

                    _view.Connections_Clicked += View_Connections_Clicked;
                    _view.MoreInfoOnConnectors_Clicked += View_MoreInfoOnConnectors_Clicked;
                    _view.Connection_SelectionChanged += View_Connection_SelectionChanged;
                    _view.Import_Clicked += View_Import_Clicked;
                    _view.Cancel_Clicked += View_Cancel_Clicked;

                    // The loading icon surrounds only the filtering of connections; if that
                    // throws, the catch runs without hiding it.
                    _view.ShowLoadingIcon();
                    _view.DataAccessConnections = GetImportDataAccessConnections(ApplicationContext.Instance.CommonSettings.DataAccessConnections);
                    _view.HideLoadingIcon();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }
        #endregion

        #region UnregisterView
        /// <summary>
        /// UnRegister the view
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.Connections_Clicked -= View_Connections_Clicked;
                    _view.MoreInfoOnConnectors_Clicked -= View_MoreInfoOnConnectors_Clicked;
                    _view.Connection_SelectionChanged -= View_Connection_SelectionChanged;
                    _view.Import_Clicked -= View_Import_Clicked;
                    _view.Cancel_Clicked -= View_Cancel_Clicked;
                }
            }

            catch (Exception)
            {
            }
        }
        #endregion

        #endregion

        #region Event Consumer

        #region View_Connections_Clicked
        /// <summary>
        /// Manage the Connections_Clicked event from the view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void View_Connections_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The editor is given DataAccessConnections from a CommonSettings built from the
                // application's settings, together with an empty string and false.
                DataAccessConnectionEditorModel databaseConnectionProperties = new DataAccessConnectionEditorModel(new CommonSettings(ApplicationContext.Instance.CommonSettings).DataAccessConnections, string.Empty, false);
                DataAccessConnectionEditorPresenter databaseConnectionPropertiesView = _view.ShowDataAccessConnectionEditor(databaseConnectionProperties);
                // The handler removes itself when it fires, so each opening of the editor
                // refreshes the list at most once.
                databaseConnectionPropertiesView.DataAccessConnectionEditor_DataChanged += DataAccessConnectionEditorPresenter_DataAccessConnectionEditor_DataChanged;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }
        #endregion

        #region View_MoreInfoOnConnectors_Clicked
        /// <summary>
        /// Manage the MoreInfoOnConnectors_Clicked event from the view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void View_MoreInfoOnConnectors_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Starts whatever target the resource string names through the operating system; a
                // failure is passed to ManageException.
                System.Diagnostics.Process.Start(Shared.Util.ResourceUtil.GetResource(_resourceManager, "urlConnectorsInfo"));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }
        #endregion

        #region View_Connection_SelectionChanged
        /// <summary>
        /// Manage the Connection_SelectionChanged event from the view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void View_Connection_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // With no selection the previously shown network connections stay in the view.
                if (_view.SelectedDataAccessConnection != null)
                {
                    List<ConnectorNetworkConnection> connectorNetworkConnections = NetworkUtil.GetNetworkConnections(_view.TopForm, _view.SelectedDataAccessConnection);

                    List<ConnectorNetworkConnectionModel> connectorNetworkConnectionModels = new List<ConnectorNetworkConnectionModel>();
                    foreach (ConnectorNetworkConnection connectorNetworkConnection in connectorNetworkConnections)
                    {
                        connectorNetworkConnectionModels.Add(new ConnectorNetworkConnectionModel(connectorNetworkConnection));
                    }

                    _view.ConnectorNetworkConnections = connectorNetworkConnectionModels;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }
        #endregion

        #region View_Import_Clicked
        /// <summary>
        /// Manage the Import_Clicked event from the view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void View_Import_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Only models marked Enabled are converted back; if the view has no list, null is
                // passed on, the same value Cancel sends.
                List<ConnectorNetworkConnection> selectedConnections = _view.ConnectorNetworkConnections != null ? _view.ConnectorNetworkConnections.Where(p => p.Enabled).Select(p => p.GetObjectFromModel()).ToList() : null;
                Close(selectedConnections);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }
        #endregion

        #region View_Cancel_Clicked
        /// <summary>
        /// Manage the Cancel_Clicked event from the view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Null tells Closed subscribers that nothing was chosen.
                Close(null);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }
        #endregion

        #region DataAccessConnectionEditorPresenter_DataAccessConnectionEditor_DataChanged
        /// <summary>
        /// Manage the DataAccessConnectionEditor_DataChanged event from the DataAccessConnectionEditorPresenter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataAccessConnectionEditorPresenter_DataAccessConnectionEditor_DataChanged(object sender, DataAccessConnectionEditorDataChangedEventArgs e)
        {
            try
            {
                DataAccessConnectionEditorPresenter databaseConnectionPropertiesPresenter = sender as DataAccessConnectionEditorPresenter;
                if (databaseConnectionPropertiesPresenter != null)
                {
                    // The sender is cast to detach this handler; a sender of another type skips
                    // the detach but the list is still refreshed.
                    databaseConnectionPropertiesPresenter.DataAccessConnectionEditor_DataChanged -= DataAccessConnectionEditorPresenter_DataAccessConnectionEditor_DataChanged;
                }

                if (e != null && e.DataAccessConnectionEditorData != null)
                {
                    // The list is rebuilt from the editor's data rather than from the application
                    // settings.
                    _view.DataAccessConnections = GetImportDataAccessConnections(e.DataAccessConnectionEditorData.GetObjectFromModel());
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }
        #endregion

        #endregion

        #region Event Publisher

        #region OnClosed
        /// <summary>
        /// Triggers the Closed event
        /// </summary>
        /// <param name="e"></param>
        protected void OnClosed(ImportNetworkConnectionClosedEventArgs e)
        {
            if (Closed != null)
            {
                Closed(this, e);
            }
        }
        #endregion

        #endregion

        #region Helpers

        /// <summary>
        /// Keeps only connections whose Type equals a connector name: types "X" and "Y" with
        /// connectors {"X"} leave only the "X" connection. A null input or a null connector list
        /// gives an empty list, never null.
        /// </summary>
        private List<DataAccessConnection> GetImportDataAccessConnections(List<DataAccessConnection> dataAccessConnections)
        {
            List<DataAccessConnection> importDataAccessConnections = new List<DataAccessConnection>();

            if (dataAccessConnections != null)
            {
                List<INetworkConnectionConnector> importConnectors = NetworkUtil.GetNetworkConnectionConnectors();
                HashSet<string> importConnectorNames = importConnectors != null ? new HashSet<string>(importConnectors.Select(p => p.Name)) : new HashSet<string>();
                importDataAccessConnections = dataAccessConnections.Where(p => importConnectorNames.Contains(p.Type)).ToList();
            }

            return importDataAccessConnections;
        }

        private void Close(List<ConnectorNetworkConnection> selectedConnections)
        {
            // Here the view is closed before Closed is raised.
            _view.CloseImportNetworkConnection();
            OnClosed(new ImportNetworkConnectionClosedEventArgs(selectedConnections));
        }



        #endregion
    }
}
