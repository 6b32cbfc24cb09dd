/*
 * Edits a database connection through bound properties, most of which are single keys of its
 * connection string rather than fields of their own. Each key setter goes through SetValue, which
 * parses the current connection string with DbConnectionStringBuilder, sets or removes one key and
 * writes the rebuilt string back. The key used for the data source and the catalog depends on
 * DatabaseType, as do the Is...Visible flags that tell the editor which inputs to show. OnChanged
 * raises both PropertyChanged and DataChanged for every change. It sends an empty property name
 * when a change may affect all properties.
 */
using System;
using System.ComponentModel;
using System.Data.Common;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of one database connection in the database connection editor: its name, its type and the values of its
    /// connection string, under the keys the database connector reads for that type.
    /// </summary>
    public class DatabaseConnectionModel : INotifyPropertyChanged
    {
        #region Constants

        /// <summary>
        /// DbConnectionStringBuilder matches keys case-insensitively, so a key written as "server"
        /// or "data source" in a typed string is found under these names.
        /// </summary>
        private const string KEY_DATA_SOURCE = "Data Source";
        private const string KEY_SERVER = "Server";
        private const string KEY_PORT = "Port";
        private const string KEY_INITIAL_CATALOG = "Initial Catalog";
        private const string KEY_DATABASE = "Database";
        private const string KEY_USER_ID = "User Id";
        private const string KEY_PASSWORD = "Password";
        private const string KEY_DRIVER = "Driver";
        private const string KEY_REQUIRE_SSL = "Require SSL";

        #endregion

        #region Variables

        private readonly DatabaseConnection _databaseConnection;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseConnectionModel"/> class on a copy of the connection.
        /// </summary>
        /// <param name="databaseConnection">The database connection.</param>
        /// <param name="isReadOnly">if set to <c>true</c> the connection cannot be changed.</param>
        public DatabaseConnectionModel(DatabaseConnection databaseConnection, bool isReadOnly)
        {
            // A null argument gives an empty new connection, so getters never meet a null field.
            // The edited instance is separate from the caller's, and changes leave only through
            // GetObjectFromModel.
            _databaseConnection = databaseConnection != null ? new DatabaseConnection(databaseConnection) : new DatabaseConnection();
            IsReadOnly = isReadOnly;
        }

        #endregion

        #region Properties

        public bool IsReadOnly { get; set; }

        public string Name
        {
            get { return _databaseConnection.Name; }
            set
            {
                if (!IsReadOnly && value != _databaseConnection.Name)
                {
                    _databaseConnection.Name = value;
                    OnChanged("Name");
                }
            }
        }

        public DatabaseType DatabaseType
        {
            get { return _databaseConnection.DatabaseType; }
            set
            {
                if (!IsReadOnly && value != _databaseConnection.DatabaseType)
                {
                    _databaseConnection.DatabaseType = value;
                    OnChanged("DatabaseType");
                    // The empty name tells bindings that all properties may have changed: the data
                    // source and catalog keys, their labels and every visibility flag follow
                    // DatabaseType. Values stored under the old keys stay in the connection
                    // string. For example, after a switch from MsSQL to MySQL, DataSource reads
                    // Server instead of Data Source.
                    OnChanged(string.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets the server (or, for an ODBC data source name, the name of the data source).
        /// </summary>
        public string DataSource
        {
            get { return GetValue(DataSourceKey); }
            set { SetValue(DataSourceKey, value, "DataSource"); }
        }

        public string Port
        {
            get { return GetValue(KEY_PORT); }
            set { SetValue(KEY_PORT, value, "Port"); }
        }

        public string InitialCatalog
        {
            get { return GetValue(InitialCatalogKey); }
            set { SetValue(InitialCatalogKey, value, "InitialCatalog"); }
        }

        public string UserId
        {
            get { return GetValue(KEY_USER_ID); }
            set { SetValue(KEY_USER_ID, value, "UserId"); }
        }

        public string Password
        {
            get { return GetValue(KEY_PASSWORD); }
            set { SetValue(KEY_PASSWORD, value, "Password"); }
        }

        public string Driver
        {
            get { return GetValue(KEY_DRIVER); }
            set { SetValue(KEY_DRIVER, value, "Driver"); }
        }

        public bool RequireSSL
        {
            get { return _databaseConnection.GetBool(KEY_REQUIRE_SSL); }
            // Clearing the option passes null, which SetValue turns into removing the key, so
            // false is stored as an absent key rather than as False.
            set { SetValue(KEY_REQUIRE_SSL, value ? bool.TrueString : null, "RequireSSL"); }
        }

        /// <summary>
        /// Gets or sets the whole connection string (given as is for an OLE DB connection).
        /// </summary>
        public string ConnectionString
        {
            get { return _databaseConnection.ConnectionString; }
            set
            {
                if (!IsReadOnly && value != _databaseConnection.ConnectionString)
                {
                    _databaseConnection.ConnectionString = value;
                    // A raw string can change any key, so every property is announced through the
                    // empty name.
                    OnChanged(string.Empty);
                }
            }
        }

        public string DataSourceLabel
        {
            get { return DataSourceKey; }
        }

        public string InitialCatalogLabel
        {
            get { return InitialCatalogKey; }
        }

        public bool IsConnectionStringVisible
        {
            // OLE DB is edited only as a raw connection string and ODBC DSN only through the data
            // source name; the separate field flags below leave both types out.
            get { return DatabaseType == DatabaseType.OleDb; }
        }

        public bool IsDSNVisible
        {
            get { return DatabaseType == DatabaseType.OdbcDSN; }
        }

        public bool IsDriverVisible
        {
            get { return DatabaseType == DatabaseType.Odbc; }
        }

        public bool IsDriverEnabled
        {
            get { return !IsReadOnly; }
        }

        public bool IsDataSourceVisible
        {
            get { return DatabaseType != DatabaseType.OleDb && DatabaseType != DatabaseType.OdbcDSN; }
        }

        public bool IsPortVisible
        {
            get { return DatabaseType == DatabaseType.MySQL || DatabaseType == DatabaseType.Odbc || DatabaseType == DatabaseType.PostgreSQL; }
        }

        public bool IsPortEnabled
        {
            get { return IsPortVisible; }
        }

        public bool IsInitialCatalogVisible
        {
            get { return IsPortVisible || DatabaseType == DatabaseType.MsSQL; }
        }

        public bool IsInitalCatalogEnabled
        {
            get { return IsInitialCatalogVisible; }
        }

        public bool IsUserIdVisible
        {
            get { return IsDataSourceVisible; }
        }

        public bool IsPasswordVisible
        {
            get { return IsDataSourceVisible; }
        }

        public bool IsRequireSSLVisible
        {
            get { return DatabaseType == DatabaseType.MsSQL || DatabaseType == DatabaseType.MySQL || DatabaseType == DatabaseType.PostgreSQL; }
        }

        private string DataSourceKey
        {
            // MySQL and ODBC store the host under Server, every other type under Data Source;
            // DataSourceLabel shows this same key text to the user.
            get { return DatabaseType == DatabaseType.MySQL || DatabaseType == DatabaseType.Odbc ? KEY_SERVER : KEY_DATA_SOURCE; }
        }

        private string InitialCatalogKey
        {
            // Only MsSQL uses Initial Catalog; all other types use Database.
            get { return DatabaseType == DatabaseType.MsSQL ? KEY_INITIAL_CATALOG : KEY_DATABASE; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised together with PropertyChanged for each change, for listeners that need no
        /// property name.
        /// </summary>
        public event EventHandler<EventArgs> DataChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Gets a copy of the database connection as edited.
        /// </summary>
        public DatabaseConnection GetObjectFromModel()
        {
            return new DatabaseConnection(_databaseConnection);
        }

        private string GetValue(string key)
        {
            return _databaseConnection.GetValue(key);
        }

        /// <summary>
        /// Sets a key of the connection string (an empty value removes it).
        /// </summary>
        private void SetValue(string key, string value, string propertyName)
        {
            // Returning before the parse keeps a read-only or unchanged edit from rewriting the
            // stored string, which a rebuild through the builder can reformat.
            if (IsReadOnly || value == GetValue(key))
            {
                return;
            }

            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            try
            {
                builder.ConnectionString = _databaseConnection.ConnectionString ?? string.Empty;
            }
            catch (ArgumentException)
            {
                // A connection string the builder cannot parse is dropped, so the result holds
                // only the key set here. For example, a malformed string followed by setting
                // DataSource to db1 leaves a string with only that one key.
                builder.Clear();
            }

            if (string.IsNullOrEmpty(value))
            {
                // An empty or null value removes the key instead of writing an empty entry, so
                // cleared fields leave nothing in the string.
                builder.Remove(key);
            }
            else
            {
                builder[key] = value;
            }

            _databaseConnection.ConnectionString = builder.ConnectionString;
            OnChanged(propertyName);
            // ConnectionString is announced as well because the whole string was rebuilt.
            OnChanged("ConnectionString");
        }

        private void OnChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            if (DataChanged != null)
            {
                DataChanged(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
