/*
 * Wraps a BaseDataAccessConnection so a view can bind to its eGate client settings. Each property
 * reads and writes one named connection parameter and raises PropertyChanged only when the stored
 * value actually changes. The same constant string is both the parameter key and the name reported
 * in PropertyChanged. With a null connection, every getter returns an empty string and every
 * setter does nothing, so no event is raised.
 */
using System;
using System.ComponentModel;
using Almevan.Shared;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    /// <summary>
    /// Model of the eGate data access connection: the eGate client working directory and the registry reached with it.
    /// </summary>
    public class DataAccessConnectionInformationModel : INotifyPropertyChanged
    {
        #region Constants

        /// <summary>
        /// Key of the working-directory parameter and the name reported in PropertyChanged; the
        /// data importer model reads the same key.
        /// </summary>
        public const string PROPERTY_WORKING_PATH = "WorkingPath";

        public const string PROPERTY_REGISTRY_HOST = "RegistryHost";

        public const string PROPERTY_SCHEMA_NAME = "SchemaName";

        public const string PROPERTY_USERNAME = "Username";

        public const string PROPERTY_PASSWORD = "Password";

        #endregion

        #region Members

        /// <summary>
        /// Held by reference and returned unchanged by GetObjectFromModel, so edits made through
        /// this model are made on the caller's connection.
        /// </summary>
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
        /// Gets or sets the eGate client working directory (where stcregutil and stcmsgutil are).
        /// </summary>
        public string WorkingPath
        {
            get
            {
                // Empty string when there is no connection; otherwise whatever the connection
                // returns for this key.
                return _dataAccessConnection == null ? string.Empty : _dataAccessConnection.GetParameterValue(PROPERTY_WORKING_PATH);
            }
            set
            {
                // Null becomes empty, so setting null when the getter already returns an empty
                // string compares equal and does nothing.
                value = value == null ? string.Empty : value;
                // Comparing against the getter means an unchanged value neither writes to the
                // connection nor raises PropertyChanged.
                if ((_dataAccessConnection != null) && (value != WorkingPath))
                {
                    // The write comes before the notification, so handlers that read WorkingPath
                    // see the new value.
                    _dataAccessConnection.SetParameterValue(PROPERTY_WORKING_PATH, value, true, false);
                    OnPropertyChanged(PROPERTY_WORKING_PATH);
                }
            }
        }

        /// <summary>
        /// Gets or sets the eGate registry host.
        /// </summary>
        public string RegistryHost
        {
            get
            {
                return _dataAccessConnection == null ? string.Empty : _dataAccessConnection.GetParameterValue(PROPERTY_REGISTRY_HOST);
            }
            set
            {
                value = value == null ? string.Empty : value;
                // Same rule as WorkingPath: a value equal to the current host is ignored.
                if ((_dataAccessConnection != null) && (value != RegistryHost))
                {
                    _dataAccessConnection.SetParameterValue(PROPERTY_REGISTRY_HOST, value, true, false);
                    OnPropertyChanged(PROPERTY_REGISTRY_HOST);
                }
            }
        }

        /// <summary>
        /// Gets or sets the eGate schema name.
        /// </summary>
        public string SchemaName
        {
            get
            {
                return _dataAccessConnection == null ? string.Empty : _dataAccessConnection.GetParameterValue(PROPERTY_SCHEMA_NAME);
            }
            set
            {
                value = value == null ? string.Empty : value;
                if ((_dataAccessConnection != null) && (value != SchemaName))
                {
                    _dataAccessConnection.SetParameterValue(PROPERTY_SCHEMA_NAME, value, true, false);
                    OnPropertyChanged(PROPERTY_SCHEMA_NAME);
                }
            }
        }

        /// <summary>
        /// Gets or sets the registry user name.
        /// </summary>
        public string Username
        {
            get
            {
                return _dataAccessConnection == null ? string.Empty : _dataAccessConnection.GetParameterValue(PROPERTY_USERNAME);
            }
            set
            {
                value = value == null ? string.Empty : value;
                if ((_dataAccessConnection != null) && (value != Username))
                {
                    _dataAccessConnection.SetParameterValue(PROPERTY_USERNAME, value, true, false);
                    OnPropertyChanged(PROPERTY_USERNAME);
                }
            }
        }

        /// <summary>
        /// Gets or sets the registry password.
        /// </summary>
        public string Password
        {
            get
            {
                return _dataAccessConnection == null ? string.Empty : _dataAccessConnection.GetParameterValue(PROPERTY_PASSWORD);
            }
            set
            {
                value = value == null ? string.Empty : value;
                if ((_dataAccessConnection != null) && (value != Password))
                {
                    // Unlike the other setters, the password passes true as the fourth argument to
                    // SetParameterValue.
                    _dataAccessConnection.SetParameterValue(PROPERTY_PASSWORD, value, true, true);
                    OnPropertyChanged(PROPERTY_PASSWORD);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the wrapped connection itself, or null if the model was built without one.
        /// </summary>
        public BaseDataAccessConnection GetObjectFromModel()
        {
            return _dataAccessConnection;
        }

        /// <summary>
        /// Raised after the connection is updated; the argument is one of the PROPERTY_ constants.
        /// </summary>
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
