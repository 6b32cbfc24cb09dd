/*
 * Wraps a data access connection for two-way binding in an editor. Each setter writes through to a
 * private instance built from the connection given and raises PropertyChanged with the matching
 * name constant. A setter does nothing while IsReadOnly is set or when the value is unchanged. The
 * database connection name and the query are not fields of the connection but named parameters
 * stored in it, read and written through GetParameterValue and SetParameterValue. Callers take the
 * result out with GetObjectFromModel and can swap in another connection with SetObject.
 */
using System;
using System.ComponentModel;
using Almevan.Connectors.Util;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of one data access connection in the data access connection editor.
    /// A custom data access connection keeps its database connection name and query as parameters.
    /// </summary>
    public class DataAccessConnectionModel : INotifyPropertyChanged
    {
        #region Constants

        /// <summary>
        /// Names passed to PropertyChanged; each must match its property name exactly, or bound
        /// controls will not refresh.
        /// </summary>
        public const string PROPERTY_NAME = "Name";
        public const string PROPERTY_TYPE = "Type";
        public const string PROPERTY_DATABASE_CONNECTION_NAME = "DatabaseConnectionName";
        public const string PROPERTY_QUERY = "Query";
        public const string PROPERTY_IS_CUSTOM_DATA_ACCESS_CONNECTION = "IsCustomDataAccessConnection";
        public const string PROPERTY_IS_CONNECTOR_DATA_ACCESS_CONNECTION = "IsConnectorDataAccessConnection";

        /// <summary>
        /// Keys in the connection's parameter store; they are separate from the PROPERTY_ names
        /// above even where the text is the same.
        /// </summary>
        private const string PARAMETER_DATABASE_CONNECTION_NAME = "DatabaseConnectionName";
        private const string PARAMETER_QUERY = "Query";

        #endregion

        #region Variables

        private DataAccessConnection _dataAccessConnection;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DataAccessConnectionModel"/> class on a copy of the connection.
        /// </summary>
        /// <param name="dataAccessConnection">The data access connection.</param>
        /// <param name="isReadOnly">if set to <c>true</c> the connection cannot be changed.</param>
        public DataAccessConnectionModel(DataAccessConnection dataAccessConnection, bool isReadOnly)
        {
            // A null argument yields a fresh empty connection, so every getter can use the field
            // without a null check. Otherwise a new instance is built from the argument, and edits
            // never go through the caller's reference.
            _dataAccessConnection = dataAccessConnection != null ? new DataAccessConnection(dataAccessConnection) : new DataAccessConnection();
            IsReadOnly = isReadOnly;
        }

        #endregion

        #region Properties

        public bool IsReadOnly { get; set; }

        public string Name
        {
            get { return _dataAccessConnection.Name; }
            set
            {
                if (!IsReadOnly && value != _dataAccessConnection.Name)
                {
                    _dataAccessConnection.Name = value;
                    OnPropertyChanged(PROPERTY_NAME);
                }
            }
        }

        public string Type
        {
            get { return _dataAccessConnection.Type; }
            set
            {
                if (!IsReadOnly && value != _dataAccessConnection.Type)
                {
                    _dataAccessConnection.Type = value;
                    OnPropertyChanged(PROPERTY_TYPE);
                    // IsCustomDataAccessConnection and IsConnectorDataAccessConnection are
                    // computed from Type and have no setters. A Type change must announce them
                    // too, or bound controls keep showing the old kind.
                    OnPropertyChanged(PROPERTY_IS_CUSTOM_DATA_ACCESS_CONNECTION);
                    OnPropertyChanged(PROPERTY_IS_CONNECTOR_DATA_ACCESS_CONNECTION);
                }
            }
        }

        public string DatabaseConnectionName
        {
            get { return _dataAccessConnection.GetParameterValue(PARAMETER_DATABASE_CONNECTION_NAME); }
            set
            {
                // Compares with the current parameter value read through the getter, so setting
                // the value it already has leaves the connection untouched and raises no event.
                if (!IsReadOnly && value != DatabaseConnectionName)
                {
                    _dataAccessConnection.SetParameterValue(PARAMETER_DATABASE_CONNECTION_NAME, value, true, false);
                    OnPropertyChanged(PROPERTY_DATABASE_CONNECTION_NAME);
                }
            }
        }

        public string Query
        {
            get { return _dataAccessConnection.GetParameterValue(PARAMETER_QUERY); }
            set
            {
                if (!IsReadOnly && value != Query)
                {
                    _dataAccessConnection.SetParameterValue(PARAMETER_QUERY, value, true, false);
                    OnPropertyChanged(PROPERTY_QUERY);
                }
            }
        }

        public bool IsCustomDataAccessConnection
        {
            // Custom only when Type equals the provider name from DataAccessUtil exactly, by
            // ordinal, case-sensitive comparison; every other value counts as a connector
            // connection.
            get { return Type == DataAccessUtil.CustomDataAccessProviderName; }
        }

        public bool IsConnectorDataAccessConnection
        {
            get { return !IsCustomDataAccessConnection; }
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Replaces the edited connection with the one given (as a connector returned it).
        /// </summary>
        /// <param name="dataAccessConnection">The data access connection.</param>
        public void SetObject(DataAccessConnection dataAccessConnection)
        {
            if (!IsReadOnly && dataAccessConnection != null)
            {
                // Ignored for null or in read-only mode. The new connection is again held as a new
                // instance, so later edits do not reach the argument.
                _dataAccessConnection = new DataAccessConnection(dataAccessConnection);
                OnPropertyChanged(PROPERTY_NAME);
            }
        }

        /// <summary>
        /// Gets a copy of the data access connection as edited.
        /// </summary>
        public DataAccessConnection GetObjectFromModel()
        {
            // Returns a new instance on each call, so the caller can keep or change it without
            // affecting further editing in this model.
            return new DataAccessConnection(_dataAccessConnection);
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
