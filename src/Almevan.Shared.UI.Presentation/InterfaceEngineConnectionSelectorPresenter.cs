/*
 * Lets the user pick a data access connection for an interface engine and reports the choice. The
 * constructor takes the selector model. RegisterView wires the view's events, hands the model to
 * the view and fills the connection list from the application's common settings, filtered by the
 * model's engine type. Selection changes, engine data changes and connection edits re-run the rule
 * that enables OK only when a model and a selected connection exist. OK stores the selected
 * connection in the model, closes the view and raises InterfaceEngineConnection_Selected; Cancel
 * only closes the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Resources;

using Almevan.ServerAdapter;
using Almevan.Shared.Util;
using InformationMessage = Almevan.Shared.UI.Presentation.InformationMessage;

namespace Almevan.Shared.UI.Presentation
{
    public class InterfaceEngineConnectionSelectorPresenter : PresenterBase
    {
        #region Events

        /// <summary>
        /// Raised only on OK; cancelling raises nothing, so subscribers get no notification in that
        /// case.
        /// </summary>
        public event EventHandler<InterfaceEngineConnectionSelectorEventArgs> InterfaceEngineConnection_Selected;

        #endregion // Events
        #region Private members

        private IInterfaceEngineConnectionSelectorView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// The same object is given to the view in RegisterView, and later reads go through the
        /// view's InterfaceEngineConnectionSelectorData rather than this field.
        /// </summary>
        private InterfaceEngineConnectionSelectorModel _data;

        #endregion // Private members

        #region Public methods
        public InterfaceEngineConnectionSelectorPresenter(InterfaceEngineConnectionSelectorModel data)
        {
            this._data = data;
        }

        /// <summary>
        /// Register the Interface Engine and Connection Selector view
        /// </summary>
        /// <param name="view">The Interface Engine and Connection Selector view</param>
        public void RegisterView(IInterfaceEngineConnectionSelectorView view, ResourceManager resourceManager)
        {
            try
            {
                // The steps below run regardless of IsViewRegistered. An exception at any step
                // skips the remaining ones and is reported through ManageException.
                base.RegisterView((IBaseView)view, resourceManager);

                this._view = view;
                this._resourceManager = resourceManager;
                this._view.InterfaceEngineSelector_DataChanged += new EventHandler<EventArgs>(View_InterfaceEngineSelector_DataChanged);
                this._view.DataAccessConnection_SelectionChanged += new EventHandler<EventArgs>(View_DataAccessConnection_SelectionChanged);
                this._view.Ok_Clicked += new EventHandler<EventArgs>(View_Ok_Clicked);
                this._view.Cancel_Clicked += new EventHandler<EventArgs>(View_Cancel_Clicked);
                this._view.Connections_Clicked += new EventHandler<EventArgs>(View_Connections_Clicked);

                // Must be set before GetDataAccessConnections runs, because the filter reads the
                // engine type from the view's InterfaceEngineConnectionSelectorData. If that is
                // null, the returned list is empty.
                this._view.InterfaceEngineConnectionSelectorData = this._data;

                // Shown around the title, engine type, connection list and OK-state updates, and
                // hidden once they finish; an exception between the two skips HideLoadingIcon.
                this._view.ShowLoadingIcon();

                this._view.Title = this._data.Title;
                this._view.EngineType = this._data.EngineType;
                this._view.DataAccessConnections = GetDataAccessConnections(ApplicationContext.Instance.CommonSettings.DataAccessConnections);

                this.ProcessMenuVisibility();

                this._view.HideLoadingIcon();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }

        /// <summary>
        /// Unregister the Interface Engine and Connection Selector view
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (this._view != null)
                {
                    this._view.InterfaceEngineSelector_DataChanged -= new EventHandler<EventArgs>(View_InterfaceEngineSelector_DataChanged);
                    this._view.DataAccessConnection_SelectionChanged -= new EventHandler<EventArgs>(View_DataAccessConnection_SelectionChanged);
                    this._view.Ok_Clicked -= new EventHandler<EventArgs>(View_Ok_Clicked);
                    this._view.Cancel_Clicked -= new EventHandler<EventArgs>(View_Cancel_Clicked);
                    this._view.Connections_Clicked -= new EventHandler<EventArgs>(View_Connections_Clicked);
                }
            }
            catch { }
        }
       

        #endregion // Public methods

        #region View events

        //this.InterfaceEngineSelector.DataChanged: Notifies the element when an external Interface Engine is selected to update related elements.
        private void View_InterfaceEngineSelector_DataChanged(object sender, EventArgs e)
        {
            try
            {
                // Any engine data change re-evaluates whether OK can be enabled.
                this.ProcessMenuVisibility();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }

        /// <summary>
        /// Respond when the selection is changed for the DataAccessConnections grid
        /// </summary>
        private void View_DataAccessConnection_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                this.ProcessMenuVisibility();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }

        /// <summary>
        /// Respond when "Ok" button is already clicked
        /// </summary>
        private void View_Ok_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The selected connection is written into the model before the view closes, so the
                // event args built afterwards carry it.
                this._view.InterfaceEngineConnectionSelectorData.SelectedDataAccessConnection = this._view.SelectedDataAccessConnection;

                this._view.CloseInterfaceEngineConnectionSelector();
                // Raised after the view closes, with args wrapping the model read from the view.
                this.OnInterfaceEngineConnection_Selected(this, new InterfaceEngineConnectionSelectorEventArgs(this._view.InterfaceEngineConnectionSelectorData));
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }

        /// <summary>
        /// Respond when "Cancel" button is already clicked
        /// </summary>
        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Closes without raising InterfaceEngineConnection_Selected and without writing
                // the selection into the model.
                this._view.CloseInterfaceEngineConnectionSelector();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }

        /// <summary>
        /// Respond when "Connections" button is already clicked
        /// </summary>
        private void View_Connections_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The editor gets the connections of a new CommonSettings built from the
                // application's current settings, plus an empty string and false. DataChanged is
                // subscribed on the presenter that the view returns.
                DataAccessConnectionEditorModel data = new DataAccessConnectionEditorModel(new CommonSettings(ApplicationContext.Instance.CommonSettings).DataAccessConnections, string.Empty, false);
                this._view.ShowDataAccessConnectionEditor(data).DataAccessConnectionEditor_DataChanged += new EventHandler<DataAccessConnectionEditorDataChangedEventArgs>(DataAccessConnectionEditorPresenter_DataAccessConnectionEditor_DataChanged);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }

        #endregion // View events
        #region Events handling

        /// <summary>
        /// Respond when the data access connections are changed in the editor
        /// </summary>
        private void DataAccessConnectionEditorPresenter_DataAccessConnectionEditor_DataChanged(object sender, DataAccessConnectionEditorDataChangedEventArgs e)
        {
            // Null args or null editor data are ignored. Otherwise the edited connections replace
            // the list, filtered by engine type, and OK is re-evaluated against the view's current
            // selection.
            if ((e != null) && (e.DataAccessConnectionEditorData != null))
            {
                this._view.DataAccessConnections = GetDataAccessConnections(e.DataAccessConnectionEditorData.GetObjectFromModel());
                this.ProcessMenuVisibility();
            }
        }

        #endregion // Events handling
        #region Event raising

        private void OnInterfaceEngineConnection_Selected(object sender, InterfaceEngineConnectionSelectorEventArgs e)
        {
            if (this.InterfaceEngineConnection_Selected != null)
            {
                this.InterfaceEngineConnection_Selected(sender, e);
            }
        }

        #endregion // Event raising
        #region Private methods

        /// <summary>
        /// Manage the visibility of the view menu
        /// </summary>
        private void ProcessMenuVisibility()
        {
            // OK is enabled only when a model is on the view and a connection is selected. For
            // example, right after loading with nothing selected, OK stays off.
            this._view.OkEnabled = this._view.InterfaceEngineConnectionSelectorData != null &&
                                    this._view.SelectedDataAccessConnection != null;
        }

        /// <summary>
        /// Returns a new empty list when the input or the view's model is null. With a null or
        /// empty EngineType the input list itself is returned, not a copy. Otherwise it keeps only
        /// connections whose Type equals EngineType with ==; for example, types A, B, A with
        /// EngineType A give the two A entries.
        /// </summary>
        private List<DataAccessConnection> GetDataAccessConnections(List<DataAccessConnection> dataAccessConnections)
        {
            List<DataAccessConnection> connections = new List<DataAccessConnection>();
            if (dataAccessConnections != null && _view.InterfaceEngineConnectionSelectorData != null)
            {
                if (string.IsNullOrEmpty(this._view.InterfaceEngineConnectionSelectorData.EngineType))
                {
                    connections = dataAccessConnections;
                }
                else
                {
                    connections = (from DataAccessConnection conn in dataAccessConnections.Where(p => p.Type == _view.InterfaceEngineConnectionSelectorData.EngineType) select conn).ToList();
                }
            }
            return connections;
        }

        #endregion // Private methods
    }
}
