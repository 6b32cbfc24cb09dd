/*
 * Runs a text query against a database connection looked up by name, in response to an
 * ExecuteSelectQueryEventArgs request. In DataSet mode the results are read in full and the
 * connection is closed before returning. In DataReader mode the open reader is handed back on the
 * event args, and its connection stays open in a shared static list. That list stays open until
 * CloseDbConnections closes and clears it.
 */
using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.Connectors.Util.Resources;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Almevan.Connectors.Util
{
    public class DatabaseQuerier
    {
        /// <summary>
        /// Connections kept open for DataReader results, shared by all callers and created on first
        /// use through DbConnections.
        /// </summary>
        private static List<DbConnection> _dbConnections;
        private static List<DbConnection> DbConnections
        {
            get
            {
                if (_dbConnections == null)
                {
                    _dbConnections = new List<DbConnection>();
                }

                return _dbConnections;
            }
        }

        /// <summary>
        /// A null e returns without doing anything. Otherwise the connection name is checked first,
        /// then the query, then the named connection is looked up; each failure throws a message
        /// from the resources.
        /// </summary>
        public static void ExecuteQuery(object sender, ExecuteSelectQueryEventArgs e)
        {
            if (e != null)
            {
                DatabaseConnection databaseConnection = null;
                DbConnector dbConnector = null;
                DbConnection dbConnection = null;

                if (string.IsNullOrEmpty(e.DatabaseConnectionName))
                {
                    throw new Exception(ResourceUtil.GetResource(Resource.ResourceManager, "lblInterfaceEngineUtil_NoDatabaseConnectionNameProvided"));
                }
                else if (string.IsNullOrEmpty(e.Query))
                {
                    throw new Exception(ResourceUtil.GetResource(Resource.ResourceManager, "lblInterfaceEngineUtil_NoQueryProvided"));
                }
                else
                {
                    databaseConnection =
                        ApplicationContext.Instance.CommonSettings.GetDatabaseConnectionByName(e.DatabaseConnectionName);

                    if (databaseConnection == null)
                    {
                        throw new Exception(string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblInterfaceEngineUtil_DatabaseConnectionNotFound"), e.DatabaseConnectionName));
                    }
                }

                dbConnector = new DbConnector(databaseConnection);

                try
                {
                    dbConnection = dbConnector.ConnectToDatabase();

                    // A Type other than DataSet or DataReader opens the connection and sets no
                    // result, and that connection is never closed here.
                    if (e.Type == ExecuteSelectQueryType.DataSet)
                    {
                        e.Result = Almevan.Shared.Util.DatabaseUtil.ExecuteSelectQueries(dbConnection, e.Query);
                    }
                    else if (e.Type == ExecuteSelectQueryType.DataReader)
                    {
                        DbCommand dbCommand;

                        // The connection is recorded before the command runs, so it is still
                        // tracked for CloseDbConnections even if ExecuteReader throws.
                        DbConnections.Add(dbConnection);

                        dbCommand = dbConnection.CreateCommand();
                        dbCommand.CommandType = System.Data.CommandType.Text;
                        dbCommand.CommandText = e.Query;

                        e.DataReader = dbCommand.ExecuteReader();
                    }
                }
                catch (Exception ex)
                {
                    ErrorUtil.LogError(ex);
                    // The exception is logged, then rethrown with its original stack.
                    throw;
                }
                finally
                {
                    // Errors while closing are swallowed so they cannot replace an exception
                    // already in flight or a successful result.
                    try
                    {
                        // DataReader connections are left open here because the caller still reads
                        // from the returned reader.
                        if (dbConnection != null && e.Type == ExecuteSelectQueryType.DataSet)
                        {
                            dbConnector.CloseConnection(dbConnection);
                        }
                    }
                    catch
                    { }
                }
            }
        }

        /// <summary>
        /// Closes every tracked connection, ignoring failures so one bad connection does not stop
        /// the rest, then empties the list.
        /// </summary>
        public static void CloseDbConnections(object sender, EventArgs e)
        {
            foreach(DbConnection connection in DbConnections)
            {
                try
                {
                    connection.Close();
                }
                catch
                { }
            }

            DbConnections.Clear();
        }
    }
}
