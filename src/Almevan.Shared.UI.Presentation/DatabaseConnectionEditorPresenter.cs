using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Resources;
using Almevan.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Presenter which manage the database connection editor.
    /// </summary>
    public class DatabaseConnectionEditorPresenter : PresenterBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">The data.</param>
        public DatabaseConnectionEditorPresenter(DatabaseConnectionEditorModel data) : base()
        {
            _data = data;
        }
        #endregion Constructor

        #region Fields
        IDatabaseConnectionEditorView _view;

        // Resource
        ResourceManager _resourceManager;

        // Data
        DatabaseConnectionEditorModel _data;
        #endregion Fields

        #region Events

        public event System.EventHandler<DatabaseConnectionEditorDataChangedEventArgs> DatabaseConnectionEditor_DataChanged;
        public event System.EventHandler<System.EventArgs> Closed;
        #endregion Events

        #region Public Methods
        public void RegisterView(IDatabaseConnectionEditorView view, System.Resources.ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                // Set the references
                _view = view;
                _resourceManager = resourceManager;

                // Set the event handlers
                _view.DatabaseConnection_SelectedIndexChanged += View_DatabaseConnection_SelectedIndexChanged;
                _view.DatabaseType_SelectedIndexChanged += View_DatabaseType_SelectedIndexChanged;
                _view.New_Clicked += View_New_Clicked;
                _view.Delete_Clicked += View_Delete_Clicked;
                _view.Test_Clicked += View_Test_Clicked;
                _view.Ok_Clicked += View_Ok_Clicked;
                _view.Cancel_Clicked += View_Cancel_Clicked;
                _view.Form_Closed += View_Form_Closed;

                _view.InitializeDisplay();
                DisplayData();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Unregisters the view.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.DatabaseConnection_SelectedIndexChanged -= View_DatabaseConnection_SelectedIndexChanged;
                    _view.DatabaseType_SelectedIndexChanged -= View_DatabaseType_SelectedIndexChanged;
                    _view.New_Clicked -= View_New_Clicked;
                    _view.Delete_Clicked -= View_Delete_Clicked;
                    _view.Test_Clicked -= View_Test_Clicked;
                    _view.Ok_Clicked -= View_Ok_Clicked;
                    _view.Cancel_Clicked -= View_Cancel_Clicked;
                    _view.Form_Closed -= View_Form_Closed;
                }
            }
            catch
            { }
        }
        #endregion Public Methods

        #region Private Methods

        #region Event handlers
        /// <summary>
        /// Handles the DatabaseConnection_SelectedIndexChanged event of the View control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void View_DatabaseConnection_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ProcessMenuVisibility();
                ProcessTabDetailVisibility();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Handles the DatabaseType_SelectedIndexChanged event of the View control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void View_DatabaseType_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the New_Clicked event of the View control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void View_New_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Add a new database connection
                if (_view.DatabaseConnectionEditorData != null)
                {
                    DatabaseConnectionModel newDatabaseConnection = new DatabaseConnectionModel(new DatabaseConnection(GetNewDatabaseConnectionName(), DatabaseType.MsSQL, string.Empty), _view.DatabaseConnectionEditorData.IsReadOnly);
                    _view.DatabaseConnectionEditorData.DatabaseConnections.Add(newDatabaseConnection);
                    if (_view.DatabaseConnectionEditorData.DatabaseConnections.Count == 1)
                        _view.SelectedDatabaseConnectionIndex = -1;
                    _view.SelectedDatabaseConnectionIndex = _view.DatabaseConnectionEditorData.DatabaseConnections.Count - 1;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Handles the Delete_Clicked event of the View control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void View_Delete_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.DatabaseConnectionEditorData != null && _view.SelectedDatabaseConnection != null)
                {
                    int index = _view.DatabaseConnectionEditorData.DatabaseConnections.IndexOf(_view.SelectedDatabaseConnection);
                    _view.DatabaseConnectionEditorData.DatabaseConnections.Remove(_view.SelectedDatabaseConnection);
                    _view.SelectedDatabaseConnectionIndex = -1;
                    _view.SelectedDatabaseConnectionIndex = _view.DatabaseConnectionEditorData.DatabaseConnections.Count > index ? index : index - 1;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Handles the Test_Clicked event of the View control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void View_Test_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.SelectedDatabaseConnection != null)
                {
                    // Initialize
                    Almevan.Shared.Util.DbConnector connector = new Almevan.Shared.Util.DbConnector();
                    Exception exception = null;
                    DbConnection connection = null;

                    // Show the information
                    string waitMessage = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "msgTryDatabaseConnection");
                    _view.ShowWaitIcon(waitMessage);

                    try
                    {
                        connection = connector.ConnectToDatabase(_view.SelectedDatabaseConnection.GetObjectFromModel());
                    }
                    catch (Exception ex)
                    {
                        if (ex != null && ex.InnerException != null && ex.InnerException is DbException)
                            exception = ex.InnerException;
                        else
                            exception = ex;
                    }

                    // Hide the information
                    _view.HideWaitIcon();

                    // Show the result
                    if (connection != null)
                    {
                        string result_Title = ResourceUtil.GetResource(_resourceManager, "ttlTestDatabaseConnectionSucceeded");
                        string result_Message = ResourceUtil.GetResource(_resourceManager, "lblTestDatabaseConnectionSucceeded");
                        _view.ShowInformation(new InformationMessage(result_Title, result_Message));
                    }
                    else
                    {
                        ManageException("Test database connection failed");
                        string result_Title = ResourceUtil.GetResource(_resourceManager, "ttlTestDatabaseConnectionFailed");
                        string result_Message = String.Format(ResourceUtil.GetResource(_resourceManager, "lblTestDatabaseConnectionFailed"), exception.Message);
                        _view.ShowError(new ErrorMessage(ErrorType.Error, result_Title, result_Message, exception));
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Handles the Ok_Clicked event of the View control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void View_Ok_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.DatabaseConnectionEditorData != null && _view.DatabaseConnectionEditorData.DatabaseConnections != null)
                {
                    // Verify the names
                    var groupedElements = _view.DatabaseConnectionEditorData.DatabaseConnections.ToLookup(p => p.Name, p => p).Where(d => d.Count() > 1).FirstOrDefault();
                    if (groupedElements != null)
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlDatabaseConnectionEditorDuplicatedDatabaseConnectionNameError");
                        string message = String.Format(ResourceUtil.GetResource(_resourceManager, "lblDatabaseConnectionEditorDuplicatedDatabaseConnectionNameError"), groupedElements.Key);
                        _view.ShowError(new ErrorMessage(ErrorType.Warning, title, message, null));
                        return;
                    }

                    // Save the selected item
                    if (_view.SelectedDatabaseConnection != null)
                        _view.DatabaseConnectionEditorData.CurrentDatabaseConnectionName = _view.SelectedDatabaseConnection.Name;

                    // Save the data
                    Shared.ApplicationContext.Instance.CommonSettings.DatabaseConnections = _view.DatabaseConnectionEditorData.GetObjectFromModel();
                    Shared.ApplicationContext.Instance.SaveCommonSettings();

                    // Fire the data changed event
                    OnDatabaseConnectionEditor_DataChanged(this, new DatabaseConnectionEditorDataChangedEventArgs(_view.DatabaseConnectionEditorData));
                }

                // Close the form
                _view.CloseDatabaseConnectionEditor();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Handles the Cancel_Clicked event of the View control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Close the form
                _view.CloseDatabaseConnectionEditor();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Handles the Form_Closed event of the View control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void View_Form_Closed(object sender, EventArgs e)
        {
            OnClosed(e);
        }

        /// <summary>
        /// Raises the <see cref="E:DatabaseConnectionEditor_DataChanged" /> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DatabaseConnectionEditorDataChangedEventArgs"/> instance containing the event data.</param>
        private void OnDatabaseConnectionEditor_DataChanged(object sender, DatabaseConnectionEditorDataChangedEventArgs e)
        {
            if (this.DatabaseConnectionEditor_DataChanged != null)
                DatabaseConnectionEditor_DataChanged(sender, e);
        }

        /// <summary>
        /// Raises the <see cref="E:Closed" /> event.
        /// </summary>
        /// <param name="e">The System.EventArgs instance containing the event data.</param>
        private void OnClosed(EventArgs e)
        {
            if (Closed != null)
                Closed(this, e);
        }

        /// <summary>
        /// Displays the data.
        /// </summary>
        private void DisplayData()
        {
            try
            {
                _view.DatabaseConnectionEditorData = _data;
                SelectDatabaseConnection();
                ProcessMenuVisibility();
                ProcessTabDetailVisibility();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Gets the name of the new database connection.
        /// </summary>
        /// <returns>The new name</returns>
        private string GetNewDatabaseConnectionName()
        {
            // Initialize
            string result = ResourceUtil.GetResource(Shared.Resources.Resource.ResourceManager, "namNewDatabaseConnectionName");
            int index = 1;

            // Find the index to insert into the name
            if (_view.DatabaseConnectionEditorData.DatabaseConnections != null)
            {
                while (_view.DatabaseConnectionEditorData.DatabaseConnections.Where(e => e.Name.Equals(result + (index == 1 ? String.Empty : index.ToString()))).Any())
                    index++;
            }

            // Generate the value
            return result + (index == 1 ? String.Empty : index.ToString());
        }

        /// <summary>
        /// Selects the database connection.
        /// </summary>
        private void SelectDatabaseConnection()
        {
            try
            {
                // Initialize
                _view.SelectedDatabaseConnectionIndex = -1;

                // Find the database connection
                if (_view.DatabaseConnectionEditorData != null && _view.DatabaseConnectionEditorData.DatabaseConnections != null
                    && !string.IsNullOrEmpty(_view.DatabaseConnectionEditorData.CurrentDatabaseConnectionName))
                {
                    DatabaseConnectionModel currentConnection = _view.DatabaseConnectionEditorData.DatabaseConnections.Where(databaseConnection => databaseConnection.Name == _view.DatabaseConnectionEditorData.CurrentDatabaseConnectionName).FirstOrDefault();
                    if (currentConnection != null)
                    {
                        _view.SelectedDatabaseConnectionIndex = _view.DatabaseConnectionEditorData.DatabaseConnections.IndexOf(currentConnection);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Processes the menu visibility.
        /// </summary>
        private void ProcessMenuVisibility()
        {
            try
            {
                // Initialize
                _view.NewEnabled = false;
                _view.DeleteEnabled = false;
                _view.TestEnabled = false;

                if (_view.DatabaseConnectionEditorData != null && !_view.DatabaseConnectionEditorData.IsReadOnly)
                {
                    _view.NewEnabled = true;

                    if (_view.SelectedDatabaseConnectionIndex >= 0
                        && _view.DatabaseConnectionEditorData != null && _view.DatabaseConnectionEditorData.DatabaseConnections != null
                        && _view.DatabaseConnectionEditorData.DatabaseConnections.Count > _view.SelectedDatabaseConnectionIndex)
                    {
                        _view.DeleteEnabled = true;
                        _view.TestEnabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Processes the tab detail visibility.
        /// </summary>
        private void ProcessTabDetailVisibility()
        {
            try
            {
                // Initialize
                DatabaseConnectionModel selectedDatabaseConnection = null;

                if (_view.SelectedDatabaseConnectionIndex >= 0
                    && _view.DatabaseConnectionEditorData != null && _view.DatabaseConnectionEditorData.DatabaseConnections != null
                    && _view.DatabaseConnectionEditorData.DatabaseConnections.Count > _view.SelectedDatabaseConnectionIndex)
                {
                    selectedDatabaseConnection = _view.DatabaseConnectionEditorData.DatabaseConnections[_view.SelectedDatabaseConnectionIndex];
                }

                _view.SelectedDatabaseConnection = selectedDatabaseConnection;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }
        #endregion Private Methods
        #endregion Event handlers
    }
}
