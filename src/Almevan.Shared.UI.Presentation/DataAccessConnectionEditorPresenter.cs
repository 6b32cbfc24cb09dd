using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Almevan.Connectors;
using Almevan.Connectors.Util;
using ResourceUtil = Almevan.Shared.Util.ResourceUtil;
using Almevan.Server.Interface;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    public class DataAccessConnectionEditorPresenter : PresenterBase
    {
        #region Members

        /// <summary>
        /// Contains the View that manage.
        /// </summary>
        private IDataAccessConnectionEditorView _view;

        /// <summary>
        /// Contains the resource manager of the view.
        /// </summary>
        private System.Resources.ResourceManager _resourceManager;

        /// <summary>
        /// Contains the data of the view.
        /// </summary>
        private DataAccessConnectionEditorModel _data;

        #endregion

        #region Events

        public event EventHandler<DataAccessConnectionEditorDataChangedEventArgs> DataAccessConnectionEditor_DataChanged;

        public event EventHandler<EventArgs> Closed;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor from <see cref="DataAccessConnectionEditorPresenter"/>.
        /// </summary>
        /// <param name="data">Contains the data of the view.</param>
        public DataAccessConnectionEditorPresenter(DataAccessConnectionEditorModel data)
        {
            this._data = data;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Registers the view to the presenter.
        /// </summary>
        /// <param name="view">Contains the view.</param>
        /// <param name="resourceManager">Contains the resource manager of the view.</param>
        public void RegisterView(IDataAccessConnectionEditorView view, System.Resources.ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                this._view = view;
                this._resourceManager = resourceManager;

                this._view.DataAccessConnection_PropertyChanged += this.View_DataAccessConnection_PropertyChanged;
                this._view.DataAccessConnection_SelectionChanged += this.View_DataAccessConnection_SelectionChanged;
                this._view.New_Clicked += this.View_New_Clicked;
                this._view.Delete_Clicked += this.View_Delete_Clicked;
                this._view.Ok_Clicked += this.View_Ok_Clicked;
                this._view.Cancel_Clicked += this.View_Cancel_Clicked;
                this._view.OpenDatabaseConnectionEditor_Clicked += this.View_OpenDatabaseConnectionEditor_Clicked;
                this._view.OpenQueryBuilder_Clicked += this.View_OpenQueryBuilder_Clicked;
                this._view.Form_Closed += this.View_Form_Closed;

                this._view.InitializeDisplay();
                this._view.DatabaseConnections = ApplicationContext.Instance.CommonSettings.DatabaseConnections;

                this.DisplayData();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Unregisters from view.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (this._view != null)
                {
                    this._view.DataAccessConnection_PropertyChanged -= this.View_DataAccessConnection_PropertyChanged;
                    this._view.DataAccessConnection_SelectionChanged -= this.View_DataAccessConnection_SelectionChanged;
                    this._view.New_Clicked -= this.View_New_Clicked;
                    this._view.Delete_Clicked -= this.View_Delete_Clicked;
                    this._view.Ok_Clicked -= this.View_Ok_Clicked;
                    this._view.Cancel_Clicked -= this.View_Cancel_Clicked;
                    this._view.OpenDatabaseConnectionEditor_Clicked -= this.View_OpenDatabaseConnectionEditor_Clicked;
                    this._view.OpenQueryBuilder_Clicked -= this.View_OpenQueryBuilder_Clicked;
                    this._view.Form_Closed -= this.View_Form_Closed;
                }

                // Always unregister DataAccessUtil.ShowDataAccessConnectionInformation_DataChanged because it's a static event that can't be removed automatically
                // Otherwise, it will cause troubles such as missing form closing event or other weird situation because of wrong earlier instances used
                DataAccessUtil.ShowDataAccessConnectionInformation_DataChanged -= this.DataAccessUtil_ShowDataAccessConnectionInformation_DataChanged;
            }
            catch
            {
            }
        }

        #endregion

        #region Handlers

        /// <summary>
        /// Handles the PropertyChanged event of the _dataGridViewProperty control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void View_DataAccessConnection_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (e != null && e.PropertyName == "Type")
                {
                    if (this._view.SelectedDataAccessConnectionInformation != null)
                    {
                        this._view.SelectedDataAccessConnectionInformation.SetObject(DataAccessUtil.GetDataAccessConnection(this._view.TopForm, this._view.SelectedDataAccessConnectionInformation.GetObjectFromModel(), this._view.SelectedDataAccessConnectionInformation.Type));
                        this.ProcessMenuVisibility();
                        this.ProcessTabDetailVisibility();
                    }
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Handles the SelectionChanged event of the _dataGridViewProperty control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_DataAccessConnection_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                this.ProcessMenuVisibility();
                this.ProcessTabDetailVisibility();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Handles the Click event of the toolstrip new button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_New_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (this._view.DataAccessConnectionEditorData != null)
                {
                    DataAccessConnectionModel dataAccessConnection = new DataAccessConnectionModel(new DataAccessConnection(this.GetNewDataAccessConnectionName(), DataAccessUtil.CustomDataAccessProviderName), this._view.DataAccessConnectionEditorData.IsReadOnly);
                    this._view.DataAccessConnectionEditorData.Entries.Add(dataAccessConnection);
                    this._view.SelectedDataAccessConnection = dataAccessConnection;
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Handles the Click event of the toolstrip delete button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_Delete_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (this._view.DataAccessConnectionEditorData != null
                    && this._view.SelectedDataAccessConnectionInformation != null)
                {
                    this._view.DataAccessConnectionEditorData.Entries.IndexOf(this._view.SelectedDataAccessConnectionInformation);

                    this._view.DataAccessConnectionEditorData.Entries.Remove(this._view.SelectedDataAccessConnectionInformation);
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Handles the Click event of the ok button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_Ok_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (this._view.DataAccessConnectionEditorData != null)
                {
                    var duplicatedDataAccessConnectionName = this._view.DataAccessConnectionEditorData.Entries.ToLookup(p => p.Name, p => p)
                        .FirstOrDefault(p => p.Count() > 1);

                    if (duplicatedDataAccessConnectionName != null)
                    {
                        string title = ResourceUtil.GetResource(this._resourceManager, "ttlDataAccessConnectionEditor_DuplicatedDataAccessConnectionNameError");
                        string message = string.Format(ResourceUtil.GetResource(this._resourceManager, "lblDataAccessConnectionEditor_DuplicatedDataAccessConnectionNameError"), duplicatedDataAccessConnectionName.Key);
                        this._view.ShowError(new ErrorMessage(ErrorType.Validation, title, message, null));
                        return;
                    }
                    else
                    {
                        // Need to retrieve it before refreshing the object
                        if (this._view.SelectedDataAccessConnectionInformation != null)
                        {
                            this._view.DataAccessConnectionEditorData.CurrentDataAccessConnectionName = this._view.SelectedDataAccessConnectionInformation.Name;
                        }

                        ApplicationContext.Instance.CommonSettings.DataAccessConnections = this._view.DataAccessConnectionEditorData.GetObjectFromModel();
                        ApplicationContext.Instance.SaveCommonSettings();

                        this.OnDataAccessConnectionEditor_DataChanged(this, new DataAccessConnectionEditorDataChangedEventArgs(this._view.DataAccessConnectionEditorData));
                    }
                }

                this._view.CloseDataAccessConnectionEditor();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Handles the Click event of the cancel button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                this._view.CloseDataAccessConnectionEditor();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Handles the Click event of the open database connection editor button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_OpenDatabaseConnectionEditor_Clicked(object sender, EventArgs e)
        {
            try
            {
                DatabaseConnectionEditorModel model = new DatabaseConnectionEditorModel(new CommonSettings(ApplicationContext.Instance.CommonSettings).DatabaseConnections, this._view.SelectedDataAccessConnectionInformation.DatabaseConnectionName, false);
                this._view.ShowDatabaseConnectionEditor(model).DatabaseConnectionEditor_DataChanged += this.DatabaseConnectionEditorPresenter_DatabaseConnectionEditor_DataChanged;
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Handles the Click event of the open query builder button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_OpenQueryBuilder_Clicked(object sender, EventArgs e)
        {
            try
            {
                DatabaseConnection databaseConnection = ApplicationContext.Instance.CommonSettings.GetDatabaseConnectionByName(this._view.SelectedDataAccessConnectionInformation.DatabaseConnectionName) ?? new DatabaseConnection();
                
                try
                {
                    this._view.ShowLoadingIcon();
                    var con = new DbConnector(databaseConnection).ConnectToDatabase();
                    con?.Close();

                    QueryBuilderModel model = new QueryBuilderModel(databaseConnection, this._view.SelectedDataAccessConnectionInformation.Query);
                    this._view.ShowQueryBuilder(model).SQLQuery_Changed += this.QueryBuilderPresenter_SQLQuery_Changed;
                    this._view.HideLoadingIcon();
                }
                catch(Exception exc)
                {
                    this._view.HideLoadingIcon();
                    string title = ResourceUtil.GetResource(this._resourceManager, "ttlDataAccessConnectionEditor_UnableToConnectDatabase");
                    string message = exc is ArgumentException ? exc.Message : ResourceUtil.GetResource(this._resourceManager, "lblDataAccessConnectionEditor_UnableToConnectDatabase");
                    
                    ErrorUtil.LogError(exc);
                    this._view.ShowWarning(new WarningMessage(title, message));
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Handles the Closed event of the form.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_Form_Closed(object sender, EventArgs e)
        {
            this.OnClosed(sender, e);
        }

        /// <summary>
        /// Handles the DataChanged event of the database connection editor.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Almevan.Shared.UI.Presentation.DatabaseConnectionEditorDataChangedEventArgs"/> instance containing the event data.</param>
        private void DatabaseConnectionEditorPresenter_DatabaseConnectionEditor_DataChanged(object sender, DatabaseConnectionEditorDataChangedEventArgs e)
        {
            if (e != null && e.DatabaseConnectionEditorData != null)
            {
                // The name first: the box, bound again with the new list, shows the database the connection now holds
                this._view.SelectedDataAccessConnectionInformation.DatabaseConnectionName = e.DatabaseConnectionEditorData.CurrentDatabaseConnectionName;
                this._view.DatabaseConnections = e.DatabaseConnectionEditorData.GetObjectFromModel();
            }
        }

        /// <summary>
        /// Handles the SQLQuery_Changed event of the query builder.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Almevan.Shared.UI.Presentation.QueryBuilderEventArgs"/> instance containing the event data.</param>
        private void QueryBuilderPresenter_SQLQuery_Changed(object sender, QueryBuilderEventArgs e)
        {
            if (e != null && !string.IsNullOrEmpty(e.SQLQuery))
            {
                this._view.SelectedDataAccessConnectionInformation.Query = e.SQLQuery;
            }
        }

        /// <summary>
        /// Handles the DataChanged event of the data access connection information.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DataAccessConnectionInformationEventArgs"/> instance containing the event data.</param>
        private void DataAccessUtil_ShowDataAccessConnectionInformation_DataChanged(object sender, DataAccessConnectionInformationEventArgs e)
        {
            if (e != null && e.DataAccessConnection != null)
            {
                this._view.SelectedDataAccessConnectionInformation.SetObject(e.DataAccessConnection);
            }
        }

        private void OnDataAccessConnectionEditor_DataChanged(object sender, DataAccessConnectionEditorDataChangedEventArgs e)
        {
            if (this.DataAccessConnectionEditor_DataChanged != null)
            {
                this.DataAccessConnectionEditor_DataChanged.Invoke(sender, e);
            }
        }

        private void OnClosed(object sender, EventArgs e)
        {
            if (this.Closed != null)
            {
                this.Closed.Invoke(sender, e);
            }
        }

        #endregion

        #region Sub Methods

        /// <summary>
        /// Displays the current data on the view.
        /// </summary>
        private void DisplayData()
        {
            try
            {
                _view.DataAccessConnectionEditorData = this._data;
                this.SelectDataAccessConnection();
                this.ProcessMenuVisibility();
                this.ProcessTabDetailVisibility();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Gets a new data access connection name.
        /// </summary>
        /// <returns>The new data access connection name.</returns>
        private string GetNewDataAccessConnectionName()
        {
            string newDataSourceName = ResourceUtil.GetResource(Almevan.Shared.Resources.Resource.ResourceManager, "namNewDataAccessConnectionName");
            int counter = 1;

            while (this._view.DataAccessConnectionEditorData.Entries.Any(p => p.Name == newDataSourceName + (counter == 1 ? string.Empty : counter.ToString())))
            {
                counter++;
            }

            return newDataSourceName + (counter == 1 ? string.Empty : counter.ToString());
        }

        /// <summary>
        /// Selects the data business rule.
        /// </summary>
        private void SelectDataAccessConnection()
        {
            try
            {
                if (this._view.DataAccessConnectionEditorData != null && this._view.DataAccessConnectionEditorData.Entries != null)
                {
                    if (!string.IsNullOrEmpty(this._view.DataAccessConnectionEditorData.CurrentDataAccessConnectionName))
                    {
                        var selectedDataAccessConnection = this._view.DataAccessConnectionEditorData.Entries.Where(dataSource => dataSource.Name == this._view.DataAccessConnectionEditorData.CurrentDataAccessConnectionName).FirstOrDefault();

                        if (selectedDataAccessConnection != null)
                        {
                            this._view.SelectedDataAccessConnection = selectedDataAccessConnection;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Processes the menu visibility.
        /// </summary>
        private void ProcessMenuVisibility()
        {
            try
            {
                _view.NewEnabled = false;
                _view.DeleteEnabled = false;
                
                if (_view.DataAccessConnectionEditorData != null && !_view.DataAccessConnectionEditorData.IsReadOnly)
                {
                    _view.NewEnabled = true;

                    if (_view.SelectedDataAccessConnection != null)
                    {
                        _view.DeleteEnabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Processes the tab detail visibility.
        /// </summary>
        private void ProcessTabDetailVisibility()
        {
            try
            {
                // The database connections made meanwhile (e.g. through a connector's own Connections link) are listed too
                _view.DatabaseConnections = ApplicationContext.Instance.CommonSettings.DatabaseConnections;
                _view.SelectedDataAccessConnectionInformation = _view.SelectedDataAccessConnection;

                if (_view.SelectedDataAccessConnectionInformation != null && _view.SelectedDataAccessConnectionInformation.Type != DataAccessUtil.CustomDataAccessProviderName)
                {
                    DataAccessUtil.ShowDataAccessConnectionInformation_DataChanged -= this.DataAccessUtil_ShowDataAccessConnectionInformation_DataChanged;
                    DataAccessUtil.ShowDataAccessConnectionInformation_DataChanged += this.DataAccessUtil_ShowDataAccessConnectionInformation_DataChanged;
                    DataAccessUtil.ShowDataAccessConnectionInformation(this._view.TopForm, _view.SelectedDataAccessConnectionInformation.GetObjectFromModel(), _view);
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        #endregion
    }
}
