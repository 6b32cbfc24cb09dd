/*
 * Presentation layer for two configuration controls: one picks the database connection a
 * data-access connection uses, and the other picks a channel and a start/end date range for a data
 * importer. Model classes wrap a BaseDataAccessConnection and expose its parameters and arguments
 * as bindable properties that raise PropertyChanged only when a value actually changes. Each
 * presenter is attached to its view with RegisterView, receives a model through DisplayData, and
 * re-raises the view's property changes as its own Changed event carrying the view's current
 * model. The importer presenter fills the channel list by running a SQL query against the chosen
 * database connection and then re-selects the channel id stored before the reload.
 */
namespace Almevan.Connectors.Mirth3.UI.Presentation
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.ComponentModel;
    using System.Resources;
    using Almevan.Shared;
    using Almevan.Shared.Util;
    using Almevan.Shared.UI.Presentation;
    using Almevan.Connectors;
    using Almevan.Connectors.Shared.UI.Presentation;
    using Almevan.Connectors.Shared.UI.Presentation.Util;
    using Almevan.Connectors.Util;
    using ResourceUtil = Almevan.Connectors.Util.ResourceUtil;
    using DatabaseUtil = Almevan.Connectors.Util.DatabaseUtil;

    /// <summary>
    /// Process-wide holder for the active IConnector, reached through Instance; the protected
    /// constructor keeps other code from creating extra copies, though subclasses can still call
    /// it.
    /// </summary>
    public class Context
    {
        private static readonly object padlock = new object();
        private static Context _instance = null;

        protected Context()
        {
        }

        /// <summary>
        /// Double-checked lazy creation: the outer null test avoids taking the lock on every read,
        /// and the inner test under padlock stops two threads that both saw null from each creating
        /// a Context.
        /// </summary>
        public static Context Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (padlock)
                    {
                        if (_instance == null)
                        {
                            _instance = new Context();
                        }
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// Not set here; it stays null until some caller assigns it.
        /// </summary>
        public IConnector Connector { get; set; }
    }

    /// <summary>
    /// Plain id/name pair for one channel row; GetResults builds these from the first two columns
    /// of each query row.
    /// </summary>
    public class ChannelDefinition
    {
        public ChannelDefinition()
        {
        }

        public ChannelDefinition(string id, string name)
        {
            this.Id = id;
            this.Name = name;
        }

        public string Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Remembers the channel id that was stored before a channel reload, so RefreshChannels can
    /// restore or re-select it afterwards.
    /// </summary>
    public class DataImporterConfigurationSelection
    {
        public DataImporterConfigurationSelection()
        {
        }

        public DataImporterConfigurationSelection(string channelId)
        {
            this.ChannelId = channelId;
        }

        public string ChannelId { get; set; }
    }

    /// <summary>
    /// Carries the importer model out of
    /// DataImporterConfigurationControlPresenter.Configuration_Changed.
    /// </summary>
    public class DataImporterConfigurationEventArgs : EventArgs
    {
        public DataImporterConfigurationEventArgs()
        {
        }

        public DataImporterConfigurationEventArgs(DataImporterConfigurationModel dataImporterConfiguration)
        {
            this.DataImporterConfiguration = dataImporterConfiguration;
        }

        public DataImporterConfigurationModel DataImporterConfiguration { get; set; }
    }

    /// <summary>
    /// Carries the connection model out of
    /// DataAccessConnectionInformationControlPresenter.ConnectionInformation_Changed.
    /// </summary>
    public class DataAccessConnectionInformationEventArgs : EventArgs
    {
        public DataAccessConnectionInformationEventArgs()
        {
        }

        public DataAccessConnectionInformationEventArgs(DataAccessConnectionInformationModel dataAccessConnectionInformation)
        {
            this.DataAccessConnectionInformation = dataAccessConnectionInformation;
        }

        public DataAccessConnectionInformationModel DataAccessConnectionInformation { get; set; }
    }

    /// <summary>
    /// Bindable wrapper around one ChannelDefinition; it holds a reference, so edits made through
    /// this entry change that same ChannelDefinition instance.
    /// </summary>
    public class ChannelDefinitionEntryModel : INotifyPropertyChanged
    {
        public const string PROPERTY_ID = "Id";
        public const string PROPERTY_NAME = "Name";

        /// <summary>
        /// Null when the parameterless constructor is used; the getters then return empty strings.
        /// </summary>
        private ChannelDefinition _channelDefinition = null;

        public event PropertyChangedEventHandler PropertyChanged;

        public ChannelDefinitionEntryModel()
        {
        }

        public ChannelDefinitionEntryModel(ChannelDefinition channelDefinition)
        {
            this._channelDefinition = channelDefinition;
        }

        public string Id
        {
            get
            {
                if (this._channelDefinition == null)
                {
                    return string.Empty;
                }

                return this._channelDefinition.Id;
            }
            set
            {
                // Null is stored as an empty string, so setting null on an entry whose Id is
                // already empty raises no event.
                value = value == null ? string.Empty : value;
                if (value != this.Id)
                {
                    this._channelDefinition.Id = value;
                    this.OnPropertyChanged(PROPERTY_ID);
                }
            }
        }

        public string Name
        {
            get
            {
                if (this._channelDefinition == null)
                {
                    return string.Empty;
                }

                return this._channelDefinition.Name;
            }
            set
            {
                // Unlike Id, Name is compared and stored as given, so null is kept as null.
                if (value != this.Name)
                {
                    this._channelDefinition.Name = value;
                    this.OnPropertyChanged(PROPERTY_NAME);
                }
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Holds the channel entries shown in the channel list and turns the list's change
    /// notifications into a single Entries_Changed event.
    /// </summary>
    public class ChannelDefinitionModel
    {
        private CxBindingList<ChannelDefinitionEntryModel> _entries = null;

        public event EventHandler<EventArgs> Entries_Changed;

        public ChannelDefinitionModel()
        {
        }

        /// <summary>
        /// Each ChannelDefinition is wrapped in its own entry; a null list leaves Entries empty,
        /// and the first Add creates the list through the Entries getter.
        /// </summary>
        public ChannelDefinitionModel(List<ChannelDefinition> channelDefinitions)
        {
            if (channelDefinitions != null)
            {
                foreach (ChannelDefinition channelDefinition in channelDefinitions)
                {
                    this.Entries.Add(new ChannelDefinitionEntryModel(channelDefinition));
                }
            }
        }

        /// <summary>
        /// Detaches the ListChanged handler and empties the list when this model is finalized; only
        /// does work if Entries was ever read.
        /// </summary>
        ~ChannelDefinitionModel()
        {
            if (this._entries != null)
            {
                this._entries.ListChanged -= this.Entries_ListChanged;
                this._entries.Clear();
            }
        }

        /// <summary>
        /// Only additions, item changes, deletions and resets are forwarded; other change kinds,
        /// such as ItemMoved, raise nothing.
        /// </summary>
        private void Entries_ListChanged(object sender, ListChangedEventArgs e)
        {
            if ((e.ListChangedType == ListChangedType.ItemAdded) ||
                (e.ListChangedType == ListChangedType.ItemChanged) ||
                (e.ListChangedType == ListChangedType.ItemDeleted) ||
                (e.ListChangedType == ListChangedType.Reset))
            {
                this.OnEntries_Changed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Created on first access, and the ListChanged handler is attached at that moment, so
        /// every list this model hands out is already being watched.
        /// </summary>
        public CxBindingList<ChannelDefinitionEntryModel> Entries
        {
            get
            {
                if (this._entries == null)
                {
                    this._entries = new CxBindingList<ChannelDefinitionEntryModel>();
                    this._entries.ListChanged += this.Entries_ListChanged;
                }

                return this._entries;
            }
        }

        protected void OnEntries_Changed(object sender, EventArgs e)
        {
            if (this.Entries_Changed != null)
            {
                this.Entries_Changed(sender, e);
            }
        }
    }

    /// <summary>
    /// Importer settings stored as arguments of a BaseDataAccessConnection: the channel id, plus
    /// the start and end dates kept as text in FORMAT_DATE; the database connection name is read
    /// from its parameters.
    /// </summary>
    public class DataImporterConfigurationModel : INotifyPropertyChanged
    {
        public const string PROPERTY_DATABASE_CONNECTION_NAME = "DatabaseConnectionName";
        public const string PROPERTY_CHANNEL_ID = "ChannelId";
        public const string PROPERTY_START_DATE = "StartDate";
        public const string PROPERTY_END_DATE = "EndDate";
        /// <summary>
        /// Seconds precision: a DateTime with milliseconds is written without them, e.g.
        /// 10:15:30.750 is stored as "... 10:15:30".
        /// </summary>
        public const string FORMAT_DATE = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// Shared with whoever built the model; setters write straight into it, and
        /// GetObjectFromModel returns this same instance.
        /// </summary>
        private BaseDataAccessConnection _dataAccessConnection = null;

        public event PropertyChangedEventHandler PropertyChanged;

        public DataImporterConfigurationModel()
        {
        }

        public DataImporterConfigurationModel(BaseDataAccessConnection dataAccessConnection)
        {
            this._dataAccessConnection = dataAccessConnection;
        }

        /// <summary>
        /// Read-only here; the name is a connection parameter that
        /// DataAccessConnectionInformationModel edits.
        /// </summary>
        public string DatabaseConnectionName
        {
            get
            {
                if (this._dataAccessConnection == null)
                {
                    return string.Empty;
                }

                return this._dataAccessConnection.GetParameterValue(PROPERTY_DATABASE_CONNECTION_NAME);
            }
        }

        public string ChannelId
        {
            get
            {
                if (this._dataAccessConnection == null)
                {
                    return string.Empty;
                }

                return this._dataAccessConnection.GetArgumentValue(PROPERTY_CHANNEL_ID);
            }
            // Null becomes empty; with no connection the setter does nothing and raises no event.
            set
            {
                value = value == null ? string.Empty : value;
                if ((this._dataAccessConnection != null) && (value != this.ChannelId))
                {
                    // RefreshChannels sets this to null to clear the stored id, which lands here
                    // as an empty string.
                    this._dataAccessConnection.SetArgumentValue(PROPERTY_CHANNEL_ID, value, true, false);
                    this.OnPropertyChanged(PROPERTY_CHANNEL_ID);
                }
            }
        }

        /// <summary>
        /// Without a connection the value is DateUtil.Yesterday; otherwise the stored text is
        /// parsed with FORMAT_DATE, with DateUtil.Yesterday passed as the default argument.
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                if (this._dataAccessConnection == null)
                {
                    return DateUtil.Yesterday;
                }

                return BaseDataAccessConnectionUtil.GetDateTimeArgumentValue(this._dataAccessConnection, PROPERTY_START_DATE, FORMAT_DATE, DateUtil.Yesterday, true, false);
            }
            set
            {
                // The comparison uses the parsed stored value, so setting the same date again
                // writes nothing and raises no event.
                if ((this._dataAccessConnection != null) && (value != this.StartDate))
                {
                    this._dataAccessConnection.SetArgumentValue(PROPERTY_START_DATE, value.ToString(FORMAT_DATE), true, false);
                    this.OnPropertyChanged(PROPERTY_START_DATE);
                }
            }
        }

        /// <summary>
        /// Mirrors StartDate, with DateUtil.EndOfTheDay in place of DateUtil.Yesterday.
        /// </summary>
        public DateTime EndDate
        {
            get
            {
                if (this._dataAccessConnection == null)
                {
                    return DateUtil.EndOfTheDay;
                }

                return BaseDataAccessConnectionUtil.GetDateTimeArgumentValue(this._dataAccessConnection, PROPERTY_END_DATE, FORMAT_DATE, DateUtil.EndOfTheDay, true, false);
            }
            set
            {
                if ((this._dataAccessConnection != null) && (value != this.EndDate))
                {
                    this._dataAccessConnection.SetArgumentValue(PROPERTY_END_DATE, value.ToString(FORMAT_DATE), true, false);
                    this.OnPropertyChanged(PROPERTY_END_DATE);
                }
            }
        }

        /// <summary>
        /// Returns the wrapped connection itself, holding every change made through the setters;
        /// null if built without one.
        /// </summary>
        public BaseDataAccessConnection GetObjectFromModel()
        {
            return this._dataAccessConnection;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Bindable view of a data-access connection's identity (Id, Name, Type, read-only) and its
    /// editable database connection name, which is stored as a connection parameter.
    /// </summary>
    public class DataAccessConnectionInformationModel : INotifyPropertyChanged
    {
        public const string PROPERTY_ID = "Id";
        public const string PROPERTY_NAME = "Name";
        public const string PROPERTY_TYPE = "Type";
        public const string PROPERTY_DATABASE_CONNECTION_NAME = "DatabaseConnectionName";

        private BaseDataAccessConnection _dataAccessConnection = null;

        public event PropertyChangedEventHandler PropertyChanged;

        public DataAccessConnectionInformationModel()
        {
        }

        public DataAccessConnectionInformationModel(BaseDataAccessConnection dataAccessConnection)
        {
            this._dataAccessConnection = dataAccessConnection;
        }

        public string Id
        {
            get
            {
                if (this._dataAccessConnection == null)
                {
                    return string.Empty;
                }

                return this._dataAccessConnection.Id;
            }
        }

        public string Name
        {
            get
            {
                if (this._dataAccessConnection == null)
                {
                    return string.Empty;
                }

                return this._dataAccessConnection.Name;
            }
        }

        public string Type
        {
            get
            {
                if (this._dataAccessConnection == null)
                {
                    return string.Empty;
                }

                return this._dataAccessConnection.Type;
            }
        }

        public string DatabaseConnectionName
        {
            get
            {
                if (this._dataAccessConnection == null)
                {
                    return string.Empty;
                }

                return this._dataAccessConnection.GetParameterValue(PROPERTY_DATABASE_CONNECTION_NAME);
            }
            // Null becomes empty; the write happens only when a connection is present and the name
            // differs, e.g. changing "A" to "B" stores "B" and raises PropertyChanged for
            // DatabaseConnectionName.
            set
            {
                value = value == null ? string.Empty : value;
                if ((this._dataAccessConnection != null) && (value != this.DatabaseConnectionName))
                {
                    this._dataAccessConnection.SetParameterValue(PROPERTY_DATABASE_CONNECTION_NAME, value, true, false);
                    this.OnPropertyChanged(PROPERTY_DATABASE_CONNECTION_NAME);
                }
            }
        }

        /// <summary>
        /// Looks the current name up in the application's common settings; returns empty when the
        /// name is empty or no connection with that name is found.
        /// </summary>
        public string DataSourceOrServer
        {
            get
            {
                string databaseConnectionName = this.DatabaseConnectionName;
                if (!string.IsNullOrEmpty(databaseConnectionName))
                {
                    DatabaseConnection databaseConnection = ApplicationContext.Instance.CommonSettings.GetDatabaseConnectionByName(databaseConnectionName);
                    if (databaseConnection != null)
                    {
                        return databaseConnection.GetDataSourceOrServer();
                    }
                }

                return string.Empty;
            }
        }

        public BaseDataAccessConnection GetObjectFromModel()
        {
            return this._dataAccessConnection;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Drives the importer configuration control: it loads the channel list for the model's
    /// database connection, maps the selected channel back into the model's ChannelId, and reports
    /// model edits through Configuration_Changed.
    /// </summary>
    public class DataImporterConfigurationControlPresenter : PresenterBase
    {
        /// <summary>
        /// First column is the channel id and second the name; GetResults reads them by position,
        /// so the column order matters.
        /// </summary>
        private const string QUERY_CHANNELS = @"SELECT DC.LOCAL_CHANNEL_ID, C.NAME FROM CHANNEL AS C, D_CHANNELS AS DC WHERE C.ID = DC.CHANNEL_ID ORDER BY C.NAME";

        private IDataImporterConfigurationControlView _view = null;
        private ResourceManager _resourceManager = null;
        /// <summary>
        /// Set on each RefreshChannels call; holds the channel id read before the stored id is
        /// cleared.
        /// </summary>
        private DataImporterConfigurationSelection _initialSelection = null;

        public event EventHandler<DataImporterConfigurationEventArgs> Configuration_Changed;

        /// <summary>
        /// Must run before DisplayData, which uses _view; any exception during registration is
        /// reported as a warning rather than thrown.
        /// </summary>
        public void RegisterView(IDataImporterConfigurationControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                this._view = view;
                this._resourceManager = resourceManager;
                this._view.DataImporterConfiguration_PropertyChanged += this.View_DataImporterConfiguration_PropertyChanged;
                this._view.ChannelDefinition_SelectionChanged += this.View_ChannelDefinition_SelectionChanged;
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Warning, ex);
            }
        }

        /// <summary>
        /// Detaches both view handlers; safe to call before RegisterView, since a null view is
        /// skipped, and any exception is swallowed.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (this._view != null)
                {
                    this._view.DataImporterConfiguration_PropertyChanged -= this.View_DataImporterConfiguration_PropertyChanged;
                    this._view.ChannelDefinition_SelectionChanged -= this.View_ChannelDefinition_SelectionChanged;
                }
            }
            catch
            {
                // Nothing to catch
            }
        }

        /// <summary>
        /// Assigns the model first, because RefreshChannels reads the connection name and channel
        /// id from the view's model.
        /// </summary>
        public void DisplayData(DataImporterConfigurationModel data)
        {
            try
            {
                this._view.DataImporterConfiguration = data;
                this.RefreshChannels();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Warning, ex);
            }
        }

        /// <summary>
        /// Any property change reported by the view is forwarded with the view's current model, not
        /// with the sender.
        /// </summary>
        private void View_DataImporterConfiguration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                this.OnConfiguration_Changed(this, new DataImporterConfigurationEventArgs(this._view.DataImporterConfiguration));
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Warning, ex);
            }
        }

        /// <summary>
        /// Copies the chosen entry's Id into the model; a null selection is ignored and leaves
        /// ChannelId as it was.
        /// </summary>
        private void View_ChannelDefinition_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (this._view.SelectedChannelDefinition != null)
                {
                    this._view.DataImporterConfiguration.ChannelId = this._view.SelectedChannelDefinition.Id;
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Warning, ex);
            }
        }

        protected void OnConfiguration_Changed(object sender, DataImporterConfigurationEventArgs e)
        {
            if (this.Configuration_Changed != null)
            {
                this.Configuration_Changed(sender, e);
            }
        }

        /// <summary>
        /// Nothing happens when the view has no model. The stored channel id is saved, cleared in
        /// the model, and restored only by re-selecting the matching entry, which reaches ChannelId
        /// through View_ChannelDefinition_SelectionChanged if the view raises it.
        /// </summary>
        private void RefreshChannels()
        {
            if (this._view.DataImporterConfiguration != null)
            {
                this._initialSelection = new DataImporterConfigurationSelection(this._view.DataImporterConfiguration.ChannelId);
                // With the id cleared, a stored id that is not among the loaded channels stays
                // empty, since FirstOrDefault then selects null.
                this._view.DataImporterConfiguration.ChannelId = null;
                try
                {
                    this._view.ShowLoadingIcon();
                    // Runs the query on the connection named in the model; an empty list is still
                    // assigned to the view when the query returns no rows.
                    ChannelDefinitionModel channelDefinitions = new ChannelDefinitionModel(this.GetResults(this._view.DataImporterConfiguration.DatabaseConnectionName, QUERY_CHANNELS));
                    this._view.ChannelDefinitions = channelDefinitions;
                    if (!string.IsNullOrEmpty(this._initialSelection.ChannelId))
                    {
                        // Matches by exact string equality, e.g. saved id "7" selects the entry
                        // whose Id is "7"; no match sets the selection to null.
                        this._view.SelectedChannelDefinition = channelDefinitions.Entries.FirstOrDefault(p => (p.Id == this._initialSelection.ChannelId));
                    }

                    this._view.HideLoadingIcon();
                }
                catch (Exception ex)
                {
                    this._view.DataImporterConfiguration.ChannelId = this._initialSelection.ChannelId;
                    this._view.HideLoadingIcon();
                    string caption = ResourceUtil.GetResource(this._resourceManager, "ttlDataImporterConfigurationControl_GetChannelsError");
                    string errorMessage = ResourceUtil.GetResource(this._resourceManager, "lblDataImporterConfigurationControl_GetChannelsError");
                    this._view.ShowError(new ErrorMessage(ErrorType.Warning, caption, errorMessage, ex));
                }
            }
        }

        /// <summary>
        /// Turns the first table of the query result into ChannelDefinitions; a null DataSet or one
        /// with no tables gives an empty list.
        /// </summary>
        private List<ChannelDefinition> GetResults(string databaseConnectionName, string query)
        {
            List<ChannelDefinition> results = new List<ChannelDefinition>();
            using (DataSet dataSet = DatabaseUtil.ExecuteSelectQuery(databaseConnectionName, query))
            {
                if ((dataSet != null) && (dataSet.Tables.Count > 0))
                {
                    foreach (DataRow row in dataSet.Tables[0].Rows)
                    {
                        // A database null arrives as DBNull, whose text is empty, so such rows are
                        // dropped by the id check below; e.g. a row (DBNull, "X") adds nothing.
                        string id = ((row.ItemArray.Length != 0) && (row.ItemArray[0] != null)) ? row.ItemArray[0].ToString() : null;
                        // The name falls back to the id when there is no second column, e.g. a
                        // one-column row ("12") gives id "12" and name "12".
                        string name = ((row.ItemArray.Length > 1) && (row.ItemArray[1] != null)) ? row.ItemArray[1].ToString() : id;
                        if (!string.IsNullOrEmpty(id))
                        {
                            results.Add(new ChannelDefinition(id, name));
                        }
                    }
                }
            }

            return results;
        }
    }

    /// <summary>
    /// Drives the connection information control: it fills the view's database connection list from
    /// the common settings, opens the connection editor on request, and reports model edits through
    /// ConnectionInformation_Changed.
    /// </summary>
    public class DataAccessConnectionInformationControlPresenter : PresenterBase
    {
        private IDataAccessConnectionInformationControlView _view = null;
        private ResourceManager _resourceManager = null;

        public event EventHandler<DataAccessConnectionInformationEventArgs> ConnectionInformation_Changed;

        /// <summary>
        /// Also loads the list of database connections into the view from ApplicationContext; any
        /// exception is reported as a warning.
        /// </summary>
        public void RegisterView(IDataAccessConnectionInformationControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                this._view = view;
                this._resourceManager = resourceManager;
                this._view.DataAccessConnectionInformation_PropertyChanged += this.View_DataAccessConnectionInformation_PropertyChanged;
                this._view.OpenDatabaseConnectionEditor_Clicked += this.View_OpenDatabaseConnectionEditor_Clicked;
                this._view.DatabaseConnections = ApplicationContext.Instance.CommonSettings.DatabaseConnections;
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Warning, ex);
            }
        }

        /// <summary>
        /// Same contract as the importer presenter's UnregisterView: a null view is skipped and
        /// errors are swallowed.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (this._view != null)
                {
                    this._view.DataAccessConnectionInformation_PropertyChanged -= this.View_DataAccessConnectionInformation_PropertyChanged;
                    this._view.OpenDatabaseConnectionEditor_Clicked -= this.View_OpenDatabaseConnectionEditor_Clicked;
                }
            }
            catch
            {
                // Nothing to catch
            }
        }

        public void DisplayData(DataAccessConnectionInformationModel data)
        {
            try
            {
                this._view.DataAccessConnectionInformation = data;
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_DataAccessConnectionInformation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                this.OnConnectionInformation_Changed(this, new DataAccessConnectionInformationEventArgs(this._view.DataAccessConnectionInformation));
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Warning, ex);
            }
        }

        /// <summary>
        /// The editor gets a new CommonSettings built from the application settings plus the
        /// current connection name, and this presenter listens for its data changes on the editor
        /// presenter the view returns.
        /// </summary>
        private void View_OpenDatabaseConnectionEditor_Clicked(object sender, EventArgs e)
        {
            try
            {
                DatabaseConnectionEditorModel databaseConnectionEditorData = new DatabaseConnectionEditorModel(new CommonSettings(ApplicationContext.Instance.CommonSettings).DatabaseConnections, this._view.DataAccessConnectionInformation.DatabaseConnectionName, false);
                this._view.ShowDatabaseConnectionEditor(databaseConnectionEditorData).DatabaseConnectionEditor_DataChanged += this.DatabaseConnectionEditorPresenter_DatabaseConnectionEditor_DataChanged;
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Warning, ex);
            }
        }

        /// <summary>
        /// Reloads the view's connection list from the editor's result and applies the editor's
        /// current connection name to the model, whose setter raises PropertyChanged only if the
        /// name differs.
        /// </summary>
        private void DatabaseConnectionEditorPresenter_DatabaseConnectionEditor_DataChanged(object sender, DatabaseConnectionEditorDataChangedEventArgs e)
        {
            if ((e != null) && (e.DatabaseConnectionEditorData != null))
            {
                this._view.DatabaseConnections = e.DatabaseConnectionEditorData.GetObjectFromModel();
                this._view.DataAccessConnectionInformation.DatabaseConnectionName = e.DatabaseConnectionEditorData.CurrentDatabaseConnectionName;
            }
        }

        protected void OnConnectionInformation_Changed(object sender, DataAccessConnectionInformationEventArgs e)
        {
            if (this.ConnectionInformation_Changed != null)
            {
                this.ConnectionInformation_Changed(sender, e);
            }
        }
    }

    /// <summary>
    /// Contract the connection information control must meet: raise the two events, hold the model
    /// and the connection list, and open the editor while returning its presenter.
    /// </summary>
    public interface IDataAccessConnectionInformationControlView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> DataAccessConnectionInformation_PropertyChanged;
        event EventHandler<EventArgs> OpenDatabaseConnectionEditor_Clicked;

        DataAccessConnectionInformationModel DataAccessConnectionInformation { get; set; }

        List<DatabaseConnection> DatabaseConnections { get; set; }

        DatabaseConnectionEditorPresenter ShowDatabaseConnectionEditor(DatabaseConnectionEditorModel data);
    }

    /// <summary>
    /// Contract for the importer control: it holds the model, the channel list and the selection,
    /// and it shows the loading icon and errors through the base view.
    /// </summary>
    public interface IDataImporterConfigurationControlView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> DataImporterConfiguration_PropertyChanged;
        event EventHandler<EventArgs> ChannelDefinition_SelectionChanged;

        DataImporterConfigurationModel DataImporterConfiguration { get; set; }

        ChannelDefinitionModel ChannelDefinitions { get; set; }

        ChannelDefinitionEntryModel SelectedChannelDefinition { get; set; }
    }
}
