using System;
using ActiveDatabaseSoftware.ActiveQueryBuilder;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the query builder: the database connection, the query builder control and the SQL query built.
    /// </summary>
    public class QueryBuilderModel
    {
        #region Variables

        private string _actualSQLQuery;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryBuilderModel"/> class.
        /// </summary>
        public QueryBuilderModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryBuilderModel"/> class.
        /// </summary>
        /// <param name="databaseConnection">The database connection to query.</param>
        /// <param name="actualSQLQuery">The SQL query to start from.</param>
        public QueryBuilderModel(DatabaseConnection databaseConnection, string actualSQLQuery)
        {
            DatabaseConnection = databaseConnection;
            _actualSQLQuery = actualSQLQuery;
        }

        #endregion

        #region Properties

        public QueryBuilder QueryBuilder { get; set; }

        public DatabaseConnection DatabaseConnection { get; set; }

        public string ActualSQLQuery
        {
            get { return _actualSQLQuery; }
            set
            {
                if (value != _actualSQLQuery)
                {
                    _actualSQLQuery = value;
                    OnDataChanged(EventArgs.Empty);
                }
            }
        }

        #endregion

        #region Events

        public event EventHandler<EventArgs> DataChanged;

        #endregion

        #region Methods

        private void OnDataChanged(EventArgs e)
        {
            if (DataChanged != null)
            {
                DataChanged(this, e);
            }
        }

        #endregion
    }
}
