/*
 * Runs a SQL query against a database connection and keeps the first-column values of its result,
 * caching them process-wide keyed by connection name and query text. QueryIdentifier is the cache
 * key; QueryValues holds the value list and the static cache. GetOrExecuteQuery checks the cache
 * before calling ExecuteQuery and stores whatever comes back, empty lists included, until
 * ResetLoadedEntries discards the cache.
 */
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;

namespace Almevan.Shared
{
    public class QueryIdentifier
    {
        #region Construcor
        public QueryIdentifier()
        {
            
        }

        public QueryIdentifier(string databaseConnectionName, string query)
        {
            DatabaseConnectionName = databaseConnectionName;
            Query = query;
        }
        #endregion

        #region Properties
        public string DatabaseConnectionName { get; set; }
        public string Query { get; set; }
        #endregion

        #region Methods
        public override bool Equals(object obj)
        {
            return Equals(obj as QueryIdentifier);
        }

        /// <summary>
        /// A null and an empty name or query count as different here.
        /// </summary>
        public bool Equals(QueryIdentifier other)
        {
            if (other == null)
            {
                return false;
            }
            return DatabaseConnectionName == other.DatabaseConnectionName && Query == other.Query;
        }

        public override int GetHashCode()
        {
            // Null and empty parts both hash to 0, which stays consistent with Equals; swapping
            // name and query gives the same hash, but Equals still tells them apart.
            return (!string.IsNullOrEmpty(DatabaseConnectionName) ? DatabaseConnectionName.GetHashCode() : 0) ^
                   (!string.IsNullOrEmpty(Query) ? Query.GetHashCode() : 0);
        }
        #endregion
    }

    public class QueryValues
    {
        #region Static
        private static readonly object padlock = new object();

        private static Dictionary<QueryIdentifier, QueryValues> _loadedEntries;
        public static Dictionary<QueryIdentifier, QueryValues> LoadedEntries
        {
            get
            {
                // The lock is only taken while the dictionary has not yet been created.
                if (_loadedEntries == null)
                {
                    lock (padlock)
                    {
                        if (_loadedEntries == null)
                        {
                            _loadedEntries = new Dictionary<QueryIdentifier, QueryValues>();
                        }
                    }
                }
                return _loadedEntries;
            }
        }
        #endregion

        #region Construcor
        public QueryValues()
        {
            
        }

        public QueryValues(List<string> values) : this()
        {
            Values = values;
        }
        #endregion

        #region Properties
        public List<string> Values { get; set; }
        #endregion

        #region Static Methods
        public static QueryValues ExecuteQuery(DatabaseConnection databaseConnection, string query)
        {
            List<string> values = new List<string>();
            if (databaseConnection != null && !string.IsNullOrEmpty(query))
            {
                DbConnector dbConnector = new DbConnector();
                System.Data.Common.DbConnection connection = null;
                DataSet results = null;
                try
                {
                    // A connection is opened per call and closed in finally even when the query
                    // throws; exceptions are not caught and reach the caller.
                    connection = dbConnector.ConnectToDatabase(databaseConnection);
                    results = DatabaseUtil.ExecuteSelectQueries(connection, query);
                    if (results != null && results.Tables.Count > 0)
                    {
                        foreach (DataRow row in results.Tables[0].Rows)
                        {
                            // Only the first table's first column is kept; a missing or null cell
                            // becomes an empty string, and DBNull also turns into an empty string
                            // through ToString.
                            values.Add(row.ItemArray.Length > 0 && row.ItemArray[0] != null ? row.ItemArray[0].ToString() : string.Empty);
                        }
                        return new QueryValues(values);
                    }
                }
                finally
                {
                    if (connection != null)
                    {
                        dbConnector.CloseConnection(connection);
                    }
                }
            }
            // A null connection, an empty query or a result with no tables all yield an empty list
            // rather than null.
            return new QueryValues(values);
        }

        /// <summary>
        /// Synchronized locks on the QueryValues type, so these static methods run one at a time
        /// across threads and a slow query holds up every other caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static QueryValues GetOrExecuteQuery(DatabaseConnection databaseConnection, string query)
        {
            QueryValues queryValues = null;
            if (databaseConnection != null && !string.IsNullOrEmpty(query))
            {
                // The key uses the connection's Name, so two connections with the same name share
                // cached results.
                QueryIdentifier queryIdentifier = new QueryIdentifier(databaseConnection.Name, query);

                if (LoadedEntries.ContainsKey(queryIdentifier))
                {
                    queryValues = LoadedEntries[queryIdentifier];
                }
                else
                {
                    // If ExecuteQuery throws, nothing is stored and the next call runs the query
                    // again.
                    queryValues = ExecuteQuery(databaseConnection, query);
                    LoadedEntries[queryIdentifier] = queryValues;
                }
            }
            // Null when the connection is null or the query is empty, unlike ExecuteQuery.
            return queryValues;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static bool IsQueryLoaded(string databaseConnectionName, string query)
        {
            return LoadedEntries.ContainsKey(new QueryIdentifier(databaseConnectionName, query));
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void ResetLoadedEntries()
        {
            // The next access to LoadedEntries builds a fresh empty dictionary.
            _loadedEntries = null;
        }
        #endregion
    }
}
