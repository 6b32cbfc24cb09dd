/*
 * Links a data-access connection view to the application's shared database connections.
 * RegisterView stores the view, subscribes to its property-changed and editor-button events, and
 * loads the connection list from ApplicationContext; UnregisterView removes those two
 * subscriptions. Every property change in the view is raised again as
 * ConnectionInformation_Changed, carrying the view's current model. The editor button opens a
 * connection editor, and when that editor reports changed data, the view's list and chosen
 * connection name are replaced. Errors go to ManageException, except during unregistration, where
 * they are ignored.
 */
using System;
using System.ComponentModel;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Connectors.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    /// <summary>
    /// This class handles the business parts of an IDataAccessConnectionInformationControlView.
    /// </summary>
    public class DataAccessConnectionInformationControlPresenter : PresenterBase
    {
        public event EventHandler<DataAccessConnectionInformationEventArgs> ConnectionInformation_Changed;
        protected void OnConnectionInformation_Changed(Object sender, DataAccessConnectionInformationEventArgs e)
        {
            // With no subscribers the event field is null, so raising the event is skipped.
            if (ConnectionInformation_Changed != null)
            {
                ConnectionInformation_Changed(sender, e);
            }
        }

        private IDataAccessConnectionInformationControlView _view;
        private ResourceManager _resourceManager;

        public void RegisterView(IDataAccessConnectionInformationControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                _view = view;
                _resourceManager = resourceManager;

                _view.DataAccessConnectionInformation_PropertyChanged += View_DataAccessConnectionInformation_PropertyChanged;
                _view.OpenDatabaseConnectionEditor_Clicked += View_OpenDatabaseConnectionEditor_Clicked;

                // The connection list is taken once, at registration; after that it changes only
                // through the editor's DataChanged handler.
                _view.DatabaseConnections = ApplicationContext.Instance.CommonSettings.DatabaseConnections;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.DataAccessConnectionInformation_PropertyChanged -= View_DataAccessConnectionInformation_PropertyChanged;
                    _view.OpenDatabaseConnectionEditor_Clicked -= View_OpenDatabaseConnectionEditor_Clicked;
                }
            }
            catch { }
        }

        public void DisplayData(DataAccessConnectionInformationModel data)
        {
            try
            {
                // DisplayData must follow RegisterView, because it writes through _view.
                _view.DataAccessConnectionInformation = data;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        void View_DataAccessConnectionInformation_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Sends the view's whole current model rather than the changed property name, with
                // this presenter as the sender.
                OnConnectionInformation_Changed(this, new DataAccessConnectionInformationEventArgs(_view.DataAccessConnectionInformation));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Opens the database connection editor window when the OpenDatabaseConnectionEditor_Clicked event is raised by the view. 
        /// Also change the database connection list model when the data changed event is raised by the database connection editor presenter.
        /// </summary>        
        void View_OpenDatabaseConnectionEditor_Clicked(Object sender, EventArgs e)
        {
            try
            {
                // The editor gets the connections of a CommonSettings built from the application's
                // settings, and starts from the connection name the view currently holds.
                DatabaseConnectionEditorModel editorModel = new DatabaseConnectionEditorModel (
                    new CommonSettings (ApplicationContext.Instance.CommonSettings).DatabaseConnections, 
                    _view.DataAccessConnectionInformation.DatabaseConnectionName, 
                    false);

                var databaseConnectionEditorView = _view.ShowDatabaseConnectionEditor(editorModel);

                // A handler is attached to the editor view returned on each click, once per click.
                databaseConnectionEditorView.DatabaseConnectionEditor_DataChanged += DatabaseConnectionEditorPresenter_DatabaseConnectionEditor_DataChanged;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Updates the database connection list after the user has modified it in the database connection editor.
        /// </summary>
        private void DatabaseConnectionEditorPresenter_DatabaseConnectionEditor_DataChanged(Object sender, DatabaseConnectionEditorDataChangedEventArgs e)
        {
            // A missing event argument or missing editor data leaves the view unchanged.
            if (e != null && e.DatabaseConnectionEditorData != null)
            {
                _view.DatabaseConnections = e.DatabaseConnectionEditorData.GetObjectFromModel();
                // The view's chosen name follows the connection that is current in the editor.
                _view.DataAccessConnectionInformation.DatabaseConnectionName = e.DatabaseConnectionEditorData.CurrentDatabaseConnectionName;
            }
        }
    }
}
