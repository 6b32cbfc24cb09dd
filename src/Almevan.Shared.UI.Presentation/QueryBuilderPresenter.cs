/*
 * Connects a query-builder view to a model that holds a database connection and SQL text.
 * RegisterView subscribes to the view's events, gets the result-grid presenter from the view, and
 * then loads the model into the view's query builder, choosing metadata and syntax providers by
 * database type. When the user edits the SQL, the text is copied into the builder. Execute runs
 * the stored SQL and shows the rows in the result grid. Ok publishes the SQL through
 * SQLQuery_Changed and closes the view, while Cancel only closes it. RegisterView must succeed
 * before any view event is handled, because every handler uses _view.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Resources;
using ActiveDatabaseSoftware.ActiveQueryBuilder;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    public class QueryBuilderPresenter : PresenterBase
    {
        #region ATTRIBUTES
        /// <summary>
        /// Set only when the base registration succeeds, so it stays null if RegisterView was
        /// refused.
        /// </summary>
        private IQueryBuilderView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Model supplied at construction; it is read once, by InstantiateConnection during
        /// registration.
        /// </summary>
        private QueryBuilderModel _data;
        /// <summary>
        /// Comes from the view at registration; View_Execute_Clicked uses it to show query results.
        /// </summary>
        private DataSetControlPresenter _dataSetPresenter; 
        #endregion

        #region EVENTS
        /// <summary>
        /// Raised only from View_Ok_Clicked, carrying the SQL text held at that moment.
        /// </summary>
        public event EventHandler<QueryBuilderEventArgs> SQLQuery_Changed;
        #endregion

        #region CONSTRUCTORS
        public QueryBuilderPresenter(QueryBuilderModel data)
        {
            _data = data;
        } 
        #endregion

        #region METHODS
        public void RegisterView(IQueryBuilderView view, ResourceManager resourceManager)
        {
            try
            {
                // The base call decides IsViewRegistered; if it comes back false, nothing is
                // stored or subscribed.
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.QueryBuilder_DataChanged += new EventHandler<EventArgs>(View_QueryBuilder_DataChanged);
                    _view.SQLQuery_Changed += new EventHandler<EventArgs>(View_SQLQuery_Changed);
                    _view.Execute_Clicked += new EventHandler<EventArgs>(View_Execute_Clicked);
                    _view.Ok_Clicked += new EventHandler<EventArgs>(View_Ok_Clicked);
                    _view.Cancel_Clicked += new EventHandler<EventArgs>(View_Cancel_Clicked);

                    // Fetched before any Execute click can arrive, since the Execute handler calls
                    // this presenter without a null check.
                    _dataSetPresenter = _view.ShowDataSetControl();

                    // Loading runs last so that _view and _resourceManager are already set;
                    // InstantiateConnection reads both.
                    DisplayData();
                }
            }
            catch (Exception exp) { ManageException(ErrorType.SystemLightUnexpected, exp); }
        }

        public void UnregisterView()
        {
            try
            {
                // Removing a freshly created delegate works because delegates compare equal by
                // target and method. _view itself is not cleared.
                if (_view != null)
                {
                    _view.QueryBuilder_DataChanged -= new EventHandler<EventArgs>(View_QueryBuilder_DataChanged);
                    _view.SQLQuery_Changed -= new EventHandler<EventArgs>(View_SQLQuery_Changed);
                    _view.Execute_Clicked -= new EventHandler<EventArgs>(View_Execute_Clicked);
                    _view.Ok_Clicked -= new EventHandler<EventArgs>(View_Ok_Clicked);
                    _view.Cancel_Clicked -= new EventHandler<EventArgs>(View_Cancel_Clicked);
                   
                }
            }
            catch { }
        }
        #endregion

        #region EVENT HANDLERS
        private void View_QueryBuilder_DataChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Copies edited text into the model side of the view and then into the builder.
        /// </summary>
        private void View_SQLQuery_Changed(object sender, EventArgs e)
        {
            try
            {
                if (_view.QueryBuilderData != null &&
                    _view.QueryBuilderData.QueryBuilder != null)
                {
                    // The raw text is stored before parsing, so Execute and Ok still see what the
                    // user typed even if the builder rejects it.
                    _view.QueryBuilderData.ActualSQLQuery = _view.SQLQuery;

                    // Assigning SQL the builder cannot parse throws; that error is swallowed so
                    // editing can continue.
                    try
                    {
                        _view.QueryBuilderData.QueryBuilder.SQL = _view.SQLQuery;
                    }
                    catch { }
                }
            }
            catch (Exception exp) { ManageException(ErrorType.SystemLightUnexpected, exp); }
        }

        private void View_Execute_Clicked(object sender, EventArgs e)
        {
            try
            {
                // A null or empty query does nothing: no connection is opened and the grid is left
                // unchanged.
                if (string.IsNullOrEmpty(_view.QueryBuilderData.ActualSQLQuery) == false)
                {
                    DataSet queryResult = null;
                    try
                    {
                        // A new connector is built from the stored connection for each click, and
                        // the query runs on the connection it returns.
                        queryResult = DatabaseUtil.ExecuteSelectQueries(new DbConnector(_view.QueryBuilderData.DatabaseConnection).ConnectToDatabase(), _view.QueryBuilderData.ActualSQLQuery);
                    }
                    catch (Exception ex)
                    {
                        // Connection and query failures are logged and shown as a user error
                        // titled from the resource manager, carrying the exception message; the
                        // method then returns without touching the grid.
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlQueryBuilderExecuteQueryError");
                        ErrorUtil.LogError(ex);
                        _view.ShowError(new ErrorMessage(ErrorType.User, title, ex.Message, null));
                        return;
                    }

                    // The raw DataSet is wrapped in the CxDataSet form that the grid presenter
                    // accepts.
                    CxDataSet queryResultSet = new CxDataSet(queryResult);

                    _dataSetPresenter.DisplayData(queryResultSet);
                    _view.SelectDataSetTab(); 
                }
            }
            catch (Exception exp) { ManageException(ErrorType.SystemLightUnexpected, exp); }
        }

        private void View_Ok_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The published SQL is ActualSQLQuery, which may be null if nothing was loaded or
                // typed.
                QueryBuilderEventArgs queryEventArg = new QueryBuilderEventArgs(_view.QueryBuilderData.ActualSQLQuery);

                OnSQLQuery_Changed(sender, queryEventArg);

                // The view closes only after every subscriber has returned; if one throws, the
                // close is skipped and the exception goes to ManageException.
                _view.CloseQueryBuilder();
            }
            catch (Exception exp) { ManageException(ErrorType.SystemLightUnexpected, exp); }
        }

        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.CloseQueryBuilder();
            }
            catch (Exception exp) { ManageException(ErrorType.SystemLightUnexpected, exp); }
        }

        protected void OnSQLQuery_Changed(object sender, QueryBuilderEventArgs e)
        {
            // The check avoids a NullReferenceException when nobody has subscribed.
            if (this.SQLQuery_Changed != null)
            {
                SQLQuery_Changed(sender, e);
            }
        }
        #endregion

        #region PRIVATE METHODS
        private void DisplayData()
        {
            try
            {
                InstantiateConnection(_data);
            }
            catch (Exception exp) { ManageException(ErrorType.SystemLightUnexpected, exp); }
        }

        /// <summary>
        /// Copies the model's connection and SQL into the view, opens the connection, attaches
        /// database-specific providers, loads the SQL, and reloads metadata.
        /// </summary>
        private void InstantiateConnection(QueryBuilderModel data)
        {
            try
            {
                _view.QueryBuilderData.DatabaseConnection = data.DatabaseConnection;
                _view.QueryBuilderData.ActualSQLQuery = data.ActualSQLQuery;

                // Without a connection, no providers are attached, but the metadata is still
                // cleared and refreshed below.
                if (data.DatabaseConnection != null)
                {
                    DbConnector dbConnector = new DbConnector();

                    IDbConnection dbConnection = null;
                    try
                    {
                        // A SqlException is logged here and rethrown, so it also reaches the outer
                        // SqlException handler and is shown to the user.
                        dbConnection = dbConnector.ConnectToDatabase(data.DatabaseConnection);
                    }
                    catch (SqlException sqlEx)
                    {
                        ErrorUtil.LogError(sqlEx);
                        throw;
                    }

                    // For example, PostgreSQL gets the PostgreSQL metadata and syntax providers.
                    // Odbc and every unlisted type use UniversalSyntaxProvider, and unlisted types
                    // also use the OLEDB metadata provider.
                    switch (data.DatabaseConnection.DatabaseType)
                    {
                        case DatabaseType.MsSQL:
                            MSSQLMetadataProvider mssqlMetadataProvider = new MSSQLMetadataProvider();
                            mssqlMetadataProvider.Connection = dbConnection;
                            _view.QueryBuilderData.QueryBuilder.MetadataProvider = mssqlMetadataProvider;
                            _view.QueryBuilderData.QueryBuilder.SyntaxProvider = new MSSQLSyntaxProvider();

                            break;

                        case DatabaseType.Oracle:
                            OracleMetadataProvider oracleMetadataProvider = new OracleMetadataProvider();
                            oracleMetadataProvider.Connection = dbConnection;
                            _view.QueryBuilderData.QueryBuilder.MetadataProvider = oracleMetadataProvider;
                            _view.QueryBuilderData.QueryBuilder.SyntaxProvider = new OracleSyntaxProvider();

                            break;

                        case DatabaseType.Odbc:
                            ODBCMetadataProvider odbcMetadataProvider = new ODBCMetadataProvider();
                            odbcMetadataProvider.Connection = dbConnection;
                            _view.QueryBuilderData.QueryBuilder.MetadataProvider = odbcMetadataProvider;
                            _view.QueryBuilderData.QueryBuilder.SyntaxProvider = new UniversalSyntaxProvider();
                            break;

                        case DatabaseType.PostgreSQL:
                            PostgreSQLMetadataProvider postgreSQLMetadataProvider = new PostgreSQLMetadataProvider();
                            postgreSQLMetadataProvider.Connection = dbConnection;
                            _view.QueryBuilderData.QueryBuilder.MetadataProvider = postgreSQLMetadataProvider;
                            _view.QueryBuilderData.QueryBuilder.SyntaxProvider = new PostgreSQLSyntaxProvider();

                            break;

                        case DatabaseType.MySQL:
                            MySQLMetadataProvider mySQLMetadataProvider = new MySQLMetadataProvider();
                            mySQLMetadataProvider.Connection = dbConnection;
                            _view.QueryBuilderData.QueryBuilder.MetadataProvider = mySQLMetadataProvider;
                            _view.QueryBuilderData.QueryBuilder.SyntaxProvider = new MySQLSyntaxProvider();

                            break;

                        default:
                            OLEDBMetadataProvider oledbMetadataProvider = new OLEDBMetadataProvider();
                            oledbMetadataProvider.Connection = dbConnection;
                            _view.QueryBuilderData.QueryBuilder.MetadataProvider = oledbMetadataProvider;
                            _view.QueryBuilderData.QueryBuilder.SyntaxProvider = new UniversalSyntaxProvider();

                            break;
                    }
                }

                // The SQL is loaded after the providers are attached, so the builder parses it
                // with the syntax provider chosen above.
                if (string.IsNullOrEmpty(data.ActualSQLQuery) == false)
                {
                    // A parse failure is ignored. If the failure comes at the builder assignment,
                    // the view still shows the text.
                    try
                    {
                        _view.SQLQuery = data.ActualSQLQuery;
                        _view.QueryBuilderData.QueryBuilder.SQL = _view.SQLQuery;
                    }
                    catch { }
                }

                // The container is cleared first so that RefreshMetadata loads fresh entries from
                // the current provider instead of keeping earlier ones.
                _view.QueryBuilderData.QueryBuilder.MetadataContainer.Clear();
                _view.QueryBuilderData.QueryBuilder.RefreshMetadata();
            }
            catch (SqlException sqlEx)
            {
                ErrorUtil.LogError(sqlEx);

                // SqlExceptions become a user-facing message with a localized title; any other
                // exception goes to ManageException.
                string title = ResourceUtil.GetResource(_resourceManager, "ttlQueryBuilderInstantiateConnectionError");

                _view.ShowError(new ErrorMessage(ErrorType.User, title, sqlEx.Message, null));
            }
            catch (Exception exp) { ManageException(ErrorType.SystemLightUnexpected, exp); }
        }
        #endregion
    }
}
