using System.ComponentModel;
using Almevan.Shared;

namespace Almevan.Connectors.Ensemble.UI.Presentation
{
    /// <summary>
    /// Model of the Ensemble data access connection: the named database (ODBC) connection that reaches the Ensemble database.
    /// </summary>
    public class DataAccessConnectionInformationModel : INotifyPropertyChanged
    {
        #region Constants

        public const string PROPERTY_DATABASE_CONNECTION_NAME = "DatabaseConnectionName";

        #endregion

        #region Members

        private BaseDataAccessConnection _dataAccessConnection = null;

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors

        public DataAccessConnectionInformationModel(BaseDataAccessConnection dataAccessConnection)
        {
            _dataAccessConnection = dataAccessConnection;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the id of the data access connection.
        /// </summary>
        public string Id
        {
            get
            {
                return _dataAccessConnection == null ? string.Empty : _dataAccessConnection.Id;
            }
        }

        /// <summary>
        /// Gets the name of the data access connection.
        /// </summary>
        public string Name
        {
            get
            {
                return _dataAccessConnection == null ? string.Empty : _dataAccessConnection.Name;
            }
        }

        /// <summary>
        /// Gets or sets the name of the database connection (common settings) used to reach Ensemble.
        /// </summary>
        public string DatabaseConnectionName
        {
            get
            {
                return _dataAccessConnection == null ? string.Empty : _dataAccessConnection.GetParameterValue(PROPERTY_DATABASE_CONNECTION_NAME);
            }
            set
            {
                value = value == null ? string.Empty : value;
                if ((_dataAccessConnection != null) && (value != DatabaseConnectionName))
                {
                    _dataAccessConnection.SetParameterValue(PROPERTY_DATABASE_CONNECTION_NAME, value, true, false);
                    OnPropertyChanged(PROPERTY_DATABASE_CONNECTION_NAME);
                }
            }
        }

        /// <summary>
        /// Gets the data source or server of the database connection (the Ensemble host).
        /// </summary>
        public string DataSourceOrServer
        {
            get
            {
                string databaseConnectionName = DatabaseConnectionName;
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

        #endregion

        #region Methods

        public BaseDataAccessConnection GetObjectFromModel()
        {
            return _dataAccessConnection;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
