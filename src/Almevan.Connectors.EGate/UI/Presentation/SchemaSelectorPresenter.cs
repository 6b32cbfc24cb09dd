/*
 * Lets the user pick an eGate data access connection and turns it into a SchemaExport.
 * RegisterView fills the view with the connections of the current connector. Connect starts
 * STCUtil's asynchronous schema export; on success a full export is chained, then GetSchemaExport
 * reads the result, the view is closed and Schema_Selected is raised. The connection and schema
 * name from the last Connect are kept in fields because the static STCUtil completion events reach
 * the presenter later, and each completion path detaches its handler again. A failed export shows
 * an error in the view instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Almevan.Connectors.Util;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    /// <summary>
    /// Handles the business parts of an ISchemaSelectorView: choice of the eGate data access connection whose schema
    /// is exported (stcregutil) and read.
    /// </summary>
    public class SchemaSelectorPresenter : PresenterBase
    {
        #region Members

        private ISchemaSelectorView _view = null;
        /// <summary>
        /// Set by each Connect and read when the full export finishes, to look up the SchemaExport.
        /// A second Connect before completion overwrites it.
        /// </summary>
        private String _schemaName = null;
        private DataAccessConnectionInformationModel _connection = null;
        /// <summary>
        /// Kept for the error title shown when an export fails.
        /// </summary>
        private ResourceManager _resourceManager = null;

        #endregion

        #region Events

        public event EventHandler<SchemaSelectorEventArgs> Schema_Selected;

        public event EventHandler<EventArgs> Cancelled;

        #endregion

        #region View

        /// <summary>
        /// Registers a view for this presenter.
        /// </summary>
        /// <param name="view">The view to be registered with this presenter.</param>
        /// <param name="resourceManager">The resource manager used by the view.</param>
        public void RegisterView(ISchemaSelectorView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                _view = view;
                _resourceManager = resourceManager;
                _view.OpenDataAccessConnectionEditor_Clicked += View_OpenDataAccessConnectionEditor_Clicked;
                _view.Connect_Clicked += View_Connect_Clicked;
                _view.Cancel_Clicked += View_Cancel_Clicked;
                _view.DataAccessConnections = GetDataAccessConnections(ApplicationContext.Instance.CommonSettings.DataAccessConnections);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        /// <summary>
        /// Unregisters the view of this presenter.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.OpenDataAccessConnectionEditor_Clicked -= View_OpenDataAccessConnectionEditor_Clicked;
                    _view.Connect_Clicked -= View_Connect_Clicked;
                    _view.Cancel_Clicked -= View_Cancel_Clicked;
                }
            }
            catch
            {
                // Nothing to catch
            }
        }

        #endregion

        #region Events handlers

        private void View_OpenDataAccessConnectionEditor_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The editor works on connections from a new CommonSettings built from the
                // application's settings. Its DataChanged event is hooked on the presenter that
                // ShowDataAccessConnectionEditor returns, so saved changes refresh the list here.
                var data = new DataAccessConnectionEditorModel(new CommonSettings(ApplicationContext.Instance.CommonSettings).DataAccessConnections, string.Empty, false);
                _view.ShowDataAccessConnectionEditor(data).DataAccessConnectionEditor_DataChanged += DataAccessConnectionEditorPresenter_DataAccessConnectionEditor_DataChanged;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_Connect_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Without a selected connection the click does nothing.
                if (_view.SelectedDataAccessConnection != null)
                {
                    var connection = new DataAccessConnectionInformationModel(_view.SelectedDataAccessConnection);
                    _schemaName = connection.SchemaName;
                    _connection = connection;
                    _view.ShowLoadingIcon();
                    // Removing the handler before adding it keeps at most one subscription from
                    // this presenter, even after repeated clicks.
                    STCUtil.ExportSchema_Finished -= STCUtil_ExportSchema_Finished;
                    STCUtil.ExportSchema_Finished += STCUtil_ExportSchema_Finished;
                    // On a false return the handler is detached and the loading icon hidden,
                    // leaving the view ready for another attempt.
                    if (!STCUtil.ExportSchemaAsync(connection.WorkingPath, connection.RegistryHost, connection.SchemaName, connection.Username, connection.Password))
                    {
                        STCUtil.ExportSchema_Finished -= STCUtil_ExportSchema_Finished;
                        _view.HideLoadingIcon();
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.CloseSchemaSelector();
                OnCancelled(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void STCUtil_ExportSchema_Finished(object sender, ExportSchemaEventArgs e)
        {
            // Detached first, so this handler runs once per Connect.
            STCUtil.ExportSchema_Finished -= STCUtil_ExportSchema_Finished;
            // The profile import reads the message structures of the full export (its runtime tree): run it before the schema is handed on
            if (e != null && e.Status == ExportSchemaStatus.Succeeded)
            {
                STCUtil.ExportFullSchema_Finished += STCUtil_ExportFullSchema_Finished;
                // When the full export starts, its own completion handler finishes the work.
                if (STCUtil.ExportFullSchemaAsync(_connection.WorkingPath, _connection.RegistryHost, _connection.SchemaName, _connection.Username, _connection.Password))
                {
                    return;
                }
                STCUtil.ExportFullSchema_Finished -= STCUtil_ExportFullSchema_Finished;
            }
            // Reached when the first export failed, when e is null, or when the full export could
            // not be started. The first export's arguments are passed on, so in the last case the
            // schema is still read and handed on.
            STCUtil_ExportFullSchema_Finished(sender, e);
        }

        private void STCUtil_ExportFullSchema_Finished(object sender, ExportSchemaEventArgs e)
        {
            STCUtil.ExportFullSchema_Finished -= STCUtil_ExportFullSchema_Finished;
            try
            {
                _view.HideLoadingIcon();
                // Both a null argument and any status other than Succeeded lead to the error. The
                // message is empty when e is null.
                if (e != null && e.Status == ExportSchemaStatus.Succeeded)
                {
                    var schemaExport = STCUtil.GetSchemaExport(_schemaName);
                    // The view is closed before Schema_Selected is raised, so subscribers receive
                    // the export after the selector is gone.
                    _view.CloseSchemaSelector();
                    OnSchema_Selected(this, new SchemaSelectorEventArgs(schemaExport));
                }
                else
                {
                    _view.ShowError(new ErrorMessage(ErrorType.Error, Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "ttlDataImporterConfigurationControl_GetChannelsError"), e == null ? string.Empty : e.Message));
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void DataAccessConnectionEditorPresenter_DataAccessConnectionEditor_DataChanged(object sender, DataAccessConnectionEditorDataChangedEventArgs e)
        {
            // Ignores change notifications that carry no editor data. Otherwise the list is
            // rebuilt from the edited connections with the same filter.
            if ((e != null) && (e.DataAccessConnectionEditorData != null))
            {
                _view.DataAccessConnections = GetDataAccessConnections(e.DataAccessConnectionEditorData.GetObjectFromModel());
            }
        }

        #endregion

        #region Events Triggers

        protected void OnSchema_Selected(object sender, SchemaSelectorEventArgs e)
        {
            if (Schema_Selected != null)
            {
                Schema_Selected(sender, e);
            }
        }

        protected void OnCancelled(object sender, EventArgs e)
        {
            if (Cancelled != null)
            {
                Cancelled(sender, e);
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Keeps the data access connections of the eGate connector.
        /// </summary>
        private static List<BaseDataAccessConnection> GetDataAccessConnections(List<DataAccessConnection> dataAccessConnections)
        {
            // With no current connector, type is null and every connection is kept; otherwise only
            // connections whose Type equals the connector's Name remain. A null list yields an
            // empty result, and each kept entry is converted with
            // DataAccessUtil.ConvertDataAccessConnection.
            string type = Context.Instance.Connector == null ? null : Context.Instance.Connector.Name;
            return (dataAccessConnections ?? new List<DataAccessConnection>())
                .Where(p => type == null || p.Type == type)
                .Select(DataAccessUtil.ConvertDataAccessConnection)
                .ToList();
        }

        #endregion
    }
}
