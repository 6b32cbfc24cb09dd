using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// SQL helpers for the generators and the SQL query tasks.
    /// </summary>
    public static class SqlUtil
    {
        #region Public methods

        /// <summary>
        /// Replaces a generator name by NULL in a SQL content, with the quotes around it when it is quoted.
        /// </summary>
        public static string ReplaceElementWithNull(string content, string elementName)
        {
            if (string.IsNullOrEmpty(content) || string.IsNullOrEmpty(elementName))
            {
                return content;
            }
            string escapedName = Regex.Escape(elementName);
            content = Regex.Replace(content, "'" + escapedName + "'", "NULL");
            content = Regex.Replace(content, "\"" + escapedName + "\"", "NULL");
            return content.Replace(elementName, "NULL");
        }

        /// <summary>
        /// Returns the column names of the result of a query on the named database connection (of the common settings).
        /// </summary>
        public static List<string> GetColumnNames(string databaseConnectionName, string query)
        {
            List<string> result = new List<string>();
            DatabaseConnection databaseConnection = ApplicationContext.Instance.CommonSettings.GetDatabaseConnectionByName(databaseConnectionName);
            if (databaseConnection == null || string.IsNullOrEmpty(query))
            {
                return result;
            }

            DbConnector dbConnector = new DbConnector();
            DbConnection connection = null;
            try
            {
                connection = dbConnector.ConnectToDatabase(databaseConnection);
                DataSet dataSet = DatabaseUtil.ExecuteSelectQueries(connection, query);
                if (dataSet != null && dataSet.Tables.Count > 0)
                {
                    foreach (DataColumn column in dataSet.Tables[0].Columns)
                    {
                        result.Add(column.ColumnName);
                    }
                }
            }
            finally
            {
                if (connection != null)
                {
                    dbConnector.CloseConnection(connection);
                }
            }
            return result;
        }

        #endregion
    }
}
