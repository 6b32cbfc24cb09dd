/*
 * Opens an ADO.NET connection to one of several database products. It picks the provider from a
 * DatabaseConnection's DatabaseType and builds that provider's connection string from the
 * individual named values the DatabaseConnection holds. A DbConnector can store a
 * DatabaseConnection through a constructor or InitializeDbConnector, which the parameterless
 * ConnectToDatabase then uses, or it can take one directly through the overload. Connections are
 * returned already opened, and CloseConnection closes a connection, logging any exception instead
 * of letting it reach the caller.
 */
using Almevan.Shared.Resources;
using MySql.Data.MySqlClient;
using Npgsql;
using System;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Data.SqlClient;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// Represents a connection object to a database product.
    /// </summary>
    public class DbConnector
    {
        /// <summary>
        /// Initializes a new instance of the DbConnector object.
        /// </summary>
        public DbConnector() { }

        /// <summary>
        /// Initializes a new instance of the DbConnector object.
        /// </summary>
        public DbConnector(DatabaseConnection databaseConnection)
        {
            // Only stores the argument; nothing is validated until ConnectToDatabase runs, so a
            // null or incomplete DatabaseConnection is accepted here.
            this.InitializeDbConnector(databaseConnection);
        }

        /// <summary>
        /// Initializes a new instance of the DbConnector object.
        /// </summary>
        public DbConnector(DbConnector dbc)
        {
            // Takes the DatabaseConnection held by the other connector; a null dbc throws
            // NullReferenceException at this point.
            this.InitializeDbConnector(dbc.DatabaseConnection);
        }

        #region Properties

        /// <summary>
        /// Used to get and set the value of the DatabaseConnection object that 
        /// encapsulates all of the properties of a Database Connection from the 
        /// database.connections file.
        /// </summary>
        public DatabaseConnection DatabaseConnection { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Initializes the data member values of the DbConnector class.
        /// </summary>
        /// <param name="databaseConnection">The database object whose 
        /// information is utilized to initialize the data members of the
        /// DbConnector instance.</param>
        public void InitializeDbConnector(DatabaseConnection databaseConnection)
        {
            // No checks are made, so null is accepted and only rejected later by ConnectToDatabase
            // with an ArgumentException.
            this.DatabaseConnection = databaseConnection;
        }

        /// <summary>
        /// Creates a connection to the underlying ADO.Net provider associated with 
        /// the DatabaseType object.
        /// </summary>
        /// <returns>
        /// A DbConnection object, which represents a connection to the data 
        /// source.
        /// </returns>
        public DbConnection ConnectToDatabase()
        {
            // After the parameterless constructor with no InitializeDbConnector call, the property
            // is null and the overload throws ArgumentException.
            return this.ConnectToDatabase(this.DatabaseConnection);
        }

        /// <summary>
        /// Creates a connection to the underlying ADO.Net provider associated with 
        /// the DatabaseConnection object.
        /// </summary>
        /// <param name="databaseConnection">
        /// The database object whose information is utilized to establish the 
        /// connection.
        /// </param>
        /// <returns>
        /// A DbConnection object, which represents a connection to the data 
        /// source.
        /// </returns>
        public DbConnection ConnectToDatabase(DatabaseConnection databaseConnection)
        {
            DbConnection connection = null;
            DbConnectionStringBuilder connectionStringBuilder = null;

            // A null argument is rejected before any provider object is created.
            if (databaseConnection == null)
            {
                throw new ArgumentException(ResourceUtil.GetResource(Resource.ResourceManager, "lblDbConnector_ConnectToDatabase_DatabaseConnectionNullError"));
            }

            // ConnectionString must be non-empty for every type, yet only the OleDb branch uses it
            // directly; the other branches build their strings from the named values, so here it
            // acts only as a gate.
            if (string.IsNullOrEmpty(databaseConnection.ConnectionString))
            {
                throw new ArgumentException(ResourceUtil.GetResource(Resource.ResourceManager, "lblDbConnector_ConnectToDatabase_ConnectionStringEmptyError"));
            }

            // A DatabaseType without a case leaves connection null, so the method returns null
            // without opening anything or throwing.
            switch (databaseConnection.DatabaseType)
            {
                case DatabaseType.MsSQL:
                    connectionStringBuilder = new SqlConnectionStringBuilder();

                    // The MsSQL, Oracle, PostgreSQL and OdbcDSN branches require a Data Source and
                    // throw a plain Exception, not an ArgumentException, when it is empty.
                    string dataSource = databaseConnection.GetValue("Data Source");
                    if (string.IsNullOrEmpty(dataSource))
                    {
                        throw new Exception(ResourceUtil.GetResource(Resource.ResourceManager, "lblDbConnector_ConnectToDatabase_DataSourceEmptyError"));
                    }
                    ((SqlConnectionStringBuilder)connectionStringBuilder).DataSource = dataSource;
                    ((SqlConnectionStringBuilder)connectionStringBuilder).UserID = databaseConnection.GetValue("User Id");
                    ((SqlConnectionStringBuilder)connectionStringBuilder).Password = databaseConnection.GetValue("Password");
                    ((SqlConnectionStringBuilder)connectionStringBuilder).InitialCatalog = databaseConnection.GetValue("Initial Catalog");

                    // Encrypt is set only when Require SSL is true; otherwise the builder keeps
                    // its default.
                    if (databaseConnection.GetBool("Require SSL"))
                    {
                        ((SqlConnectionStringBuilder)connectionStringBuilder).Encrypt = true;
                    }

                    connection = new SqlConnection(connectionStringBuilder.ConnectionString);
                    break;

                case DatabaseType.Oracle:
                    // The Oracle branch sets no initial catalog or SSL option, only the data
                    // source and credentials.
                    connectionStringBuilder = new OracleConnectionStringBuilder();

                    dataSource = databaseConnection.GetValue("Data Source");
                    if (string.IsNullOrEmpty(dataSource))
                    {
                        throw new Exception(ResourceUtil.GetResource(Resource.ResourceManager, "lblDbConnector_ConnectToDatabase_DataSourceEmptyError"));
                    }
                    ((OracleConnectionStringBuilder)connectionStringBuilder).DataSource = dataSource;
                    ((OracleConnectionStringBuilder)connectionStringBuilder).UserID = databaseConnection.GetValue("User Id");
                    ((OracleConnectionStringBuilder)connectionStringBuilder).Password = databaseConnection.GetValue("Password");

                    connection = new OracleConnection(connectionStringBuilder.ConnectionString);
                    break;

                case DatabaseType.MySQL:
                    connectionStringBuilder = new MySqlConnectionStringBuilder();

                    ((MySqlConnectionStringBuilder)connectionStringBuilder).Server = databaseConnection.GetValue("Server");
                    // Port goes in by keyword through the base builder's Add method, while Server,
                    // Database and the credentials use typed properties; Server is not checked for
                    // emptiness here.
                    connectionStringBuilder.Add("Port", databaseConnection.GetValue("Port"));
                    ((MySqlConnectionStringBuilder)connectionStringBuilder).Database = databaseConnection.GetValue("Database");
                    ((MySqlConnectionStringBuilder)connectionStringBuilder).UserID = databaseConnection.GetValue("User Id");
                    ((MySqlConnectionStringBuilder)connectionStringBuilder).Password = databaseConnection.GetValue("Password");

                    // SSL is requested only when Require SSL is true, in which case the mode is
                    // Required.
                    if (databaseConnection.GetBool("Require SSL"))
                    {
                        ((MySqlConnectionStringBuilder)connectionStringBuilder).SslMode = MySqlSslMode.Required;
                    }

                    connection = new MySqlConnection(connectionStringBuilder.ConnectionString);
                    break;

                case DatabaseType.Odbc:
                    // Driver-based ODBC has no required value; Server, Port and Database keep
                    // their names, while User Id and Password are written under the keywords UID
                    // and PWD, so the driver receives whatever the DatabaseConnection holds.
                    connectionStringBuilder = new OdbcConnectionStringBuilder();

                    ((OdbcConnectionStringBuilder)connectionStringBuilder).Driver = databaseConnection.GetValue("Driver");
                    ((OdbcConnectionStringBuilder)connectionStringBuilder).Add("Server", databaseConnection.GetValue("Server"));
                    ((OdbcConnectionStringBuilder)connectionStringBuilder).Add("Port", databaseConnection.GetValue("Port"));
                    ((OdbcConnectionStringBuilder)connectionStringBuilder).Add("Database", databaseConnection.GetValue("Database"));
                    ((OdbcConnectionStringBuilder)connectionStringBuilder).Add("UID", databaseConnection.GetValue("User Id"));
                    ((OdbcConnectionStringBuilder)connectionStringBuilder).Add("PWD", databaseConnection.GetValue("Password"));

                    connection = new OdbcConnection(connectionStringBuilder.ConnectionString);
                    break;

                case DatabaseType.PostgreSQL:
                    connectionStringBuilder = new NpgsqlConnectionStringBuilder();

                    // PostgreSQL reads the same Data Source key as the other branches but assigns
                    // it to Host.
                    dataSource = databaseConnection.GetValue("Data Source");
                    if (string.IsNullOrEmpty(dataSource))
                    {
                        throw new Exception(ResourceUtil.GetResource(Resource.ResourceManager, "lblDbConnector_ConnectToDatabase_DataSourceEmptyError"));
                    }
                    ((NpgsqlConnectionStringBuilder)connectionStringBuilder).Host = dataSource;
                    // These values are added by keyword instead of typed properties, so the Npgsql
                    // builder interprets each keyword and its value.
                    connectionStringBuilder.Add("Port", databaseConnection.GetValue("Port"));
                    connectionStringBuilder.Add("Database", databaseConnection.GetValue("Database"));
                    connectionStringBuilder.Add("User Id", databaseConnection.GetValue("User Id"));
                    connectionStringBuilder.Add("Password", databaseConnection.GetValue("Password"));

                    // SslMode is set to Require only when Require SSL is true.
                    if (databaseConnection.GetBool("Require SSL"))
                    {
                        ((NpgsqlConnectionStringBuilder)connectionStringBuilder).SslMode = SslMode.Require;
                    }

                    connection = new NpgsqlConnection(connectionStringBuilder.ConnectionString);
                    break;

                case DatabaseType.OdbcDSN:
                    connectionStringBuilder = new OdbcConnectionStringBuilder();

                    // For a DSN connection the Data Source value is used as the DSN name, and no
                    // other values are passed.
                    dataSource = databaseConnection.GetValue("Data Source");
                    if (string.IsNullOrEmpty(dataSource))
                    {
                        throw new Exception(ResourceUtil.GetResource(Resource.ResourceManager, "lblDbConnector_ConnectToDatabase_DataSourceEmptyError"));
                    }
                    ((OdbcConnectionStringBuilder)connectionStringBuilder).Dsn = dataSource;

                    connection = new OdbcConnection(connectionStringBuilder.ConnectionString);
                    break;

                case DatabaseType.OleDb:
                    // OleDb skips the builder entirely and opens with the raw ConnectionString
                    // checked above.
                    connection = new OleDbConnection(databaseConnection.ConnectionString);
                    break;
            }

            // This null check matters only for an unhandled DatabaseType; every matched branch has
            // assigned a connection.
            if (connection != null)
            {
                // The connection is opened before it is returned, so an unreachable server or bad
                // credentials raise the provider's exception from this call.
                connection.Open();
            }

            return connection;
        }

        /// <summary>
        /// Closes a connection returned by ConnectToDatabase. Any exception, including the
        /// NullReferenceException from a null argument, is caught and logged rather than rethrown.
        /// </summary>
        public void CloseConnection(DbConnection connection)
        {
            try
            {
                connection.Close();
            }
            catch (Exception exception)
            {
                // Because the error is swallowed after logging, the caller cannot tell that
                // closing failed.
                ErrorUtil.LogError(exception);
            }
        }

        #endregion
    }
}
