// Stand-in for ActiveDatabaseSoftware.ActiveQueryBuilder.BaseMetadataProvider (Active Query Builder, a commercial library not served by a package registry):
// reads the names of the tables and views of a database through its connection.
namespace ActiveDatabaseSoftware.ActiveQueryBuilder
{
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;

    /// <summary>
    /// Reads the metadata (table and view names) of a database.
    /// </summary>
    public abstract class BaseMetadataProvider
    {
        #region Properties

        /// <summary>
        /// Gets or sets the connection to the database.
        /// </summary>
        public IDbConnection Connection { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Reads the names of the tables and views of the database, opening the connection if it is closed.
        /// </summary>
        /// <returns>The names, schema-qualified where the database gives a schema.</returns>
        public virtual List<string> LoadObjectNames()
        {
            List<string> names = new List<string>();
            DbConnection connection = this.Connection as DbConnection;
            if (connection == null)
            {
                return names;
            }

            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }

            foreach (DataRow row in connection.GetSchema("Tables").Rows)
            {
                string name = GetValue(row, "TABLE_NAME");
                if (string.IsNullOrEmpty(name))
                {
                    continue;
                }

                string schema = GetValue(row, "TABLE_SCHEMA") ?? GetValue(row, "OWNER");
                names.Add(string.IsNullOrEmpty(schema) ? name : schema + "." + name);
            }

            names.Sort();
            return names;
        }

        /// <summary>
        /// Gets a column of a schema row by a case-insensitive name.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="column">The column name.</param>
        /// <returns>The value, or null when the column is absent.</returns>
        private static string GetValue(DataRow row, string column)
        {
            foreach (DataColumn dataColumn in row.Table.Columns)
            {
                if (string.Equals(dataColumn.ColumnName, column, System.StringComparison.OrdinalIgnoreCase))
                {
                    return row[dataColumn] as string;
                }
            }

            return null;
        }

        #endregion Methods
    }
}
