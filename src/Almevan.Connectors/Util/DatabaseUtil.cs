using System;
using System.Data;
using System.Data.Common;

using Almevan.Connectors.Resources;


namespace Almevan.Connectors.Util
{
    /// <summary>
    /// Exposes useful function to interact to database
    /// </summary>
    public class DatabaseUtil
    {
        #region Event
        public static event EventHandler<ExecuteSelectQueryEventArgs> ExecuteSelectQuery_Required;
        public static event EventHandler<EventArgs> CloseDbConnections_Required;
        #endregion

        #region Execute Select Query
        /// <summary>
        /// Execute Select query and return results as DataSet
        /// </summary>
        /// <param name="databaseConnectionName">DB connection name</param>
        /// <param name="query">SELECT query to use</param>
        /// <returns>Query result as DataSet</returns>
        public static DataSet ExecuteSelectQuery(string databaseConnectionName, string query)
        {
            ExecuteSelectQueryEventArgs param = new ExecuteSelectQueryEventArgs(ExecuteSelectQueryType.DataSet, databaseConnectionName, query);
            DatabaseUtil.OnExecuteSelectQuery_Required(null, param);

            return param.Result;
        }

        /// <summary>
        /// Execute Select query and return results as DataReader
        /// </summary>
        /// <param name="databaseConnectionName">DB connection name</param>
        /// <param name="query">SELECT query to use</param>
        /// <returns>Query result as DataReader</returns>
        public static DbDataReader ExecuteSelectQueryWithReader(string databaseConnectionName, string query)
        {
            ExecuteSelectQueryEventArgs param = new ExecuteSelectQueryEventArgs(ExecuteSelectQueryType.DataReader, databaseConnectionName, query);
            DatabaseUtil.OnExecuteSelectQuery_Required(null, param);

            return param.DataReader;
        }
        #endregion

        #region Close DB Connections
        /// <summary>
        /// Close all opened DB connections
        /// </summary>
        public static void CloseDbConnections()
        {
            DatabaseUtil.OnCloseDbConnections_Required(null, EventArgs.Empty);
        }
        #endregion

        #region Connectors Events
        protected static void OnExecuteSelectQuery_Required(object sender, ExecuteSelectQueryEventArgs e)
        {
            if (DatabaseUtil.ExecuteSelectQuery_Required != null)
            {
                DatabaseUtil.ExecuteSelectQuery_Required(sender, e);
            }
            else
            {
                ConnectorUtil.LogMessage(LogType.Error, "No event handler on 'ExecuteSelectQuery_Required' event");
                throw new DatabaseUtilException(ResourceUtil.GetResource(Resource.ResourceManager, "lblDatabaseUtil_NoProviderToExecuteQuery"));
            }
        }

        protected static void OnCloseDbConnections_Required(object sender, EventArgs e)
        {
            if (DatabaseUtil.CloseDbConnections_Required != null)
            {
                DatabaseUtil.CloseDbConnections_Required(sender, e);
            }
            else
            {
                ConnectorUtil.LogMessage(LogType.Error, "No event handler on 'CloseDbConnection_Required' event");
                throw new DatabaseUtilException(ResourceUtil.GetResource(Resource.ResourceManager, "lblDatabaseUtil_NoProviderToCloseDbConnections"));
            }
        }
        #endregion
    }
}
