// Stand-in for ActiveDatabaseSoftware.ActiveQueryBuilder..PlainTextSQLBuilder (Active Query Builder, a commercial library not served by a package registry):
// gives the SQL text of the query held by its query builder.
namespace ActiveDatabaseSoftware.ActiveQueryBuilder
{
    using System.ComponentModel;

    /// <summary>
    /// Builds the plain SQL text of the query of a <see cref="QueryBuilder"/>.
    /// </summary>
    public class PlainTextSQLBuilder : Component
    {
        #region Properties

        /// <summary>
        /// Gets or sets the query builder whose query is written.
        /// </summary>
        public QueryBuilder QueryBuilder { get; set; }

        /// <summary>
        /// Gets the SQL text of the query (empty without a query builder).
        /// </summary>
        public string SQL
        {
            get { return this.QueryBuilder != null ? this.QueryBuilder.SQL : string.Empty; }
        }

        #endregion Properties
    }
}
