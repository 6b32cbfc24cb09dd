/*
 * Mediates between a SQL query view and the application's shared settings, so the user can pick a
 * database connection, edit connections and build a query. RegisterView must run first: it stores
 * the view and resource manager, hooks the view's three events and fills the connection list, and
 * UnregisterView removes those hooks. Clicking the connection editor opens an editor whose changes
 * refresh the view's list. Clicking the query builder first test-opens the chosen connection, then
 * shows a builder whose first non-empty query is copied back into the view. Query action requests
 * from the view are re-raised to this presenter's own subscribers.
 */
namespace Almevan.Shared.UI.Presentation
{
    using System;
    using System.Resources;
    using Almevan.Shared.Util;

    public class SQLQueryControlPresenter : PresenterBase
    {
        private ISQLQueryControlView _view;

        private ResourceManager _resourceManager;

        /// <summary>
        /// Raised with this presenter as sender whenever the view asks for actions on its query
        /// text; the view's event args are passed through unchanged.
        /// </summary>
        public event EventHandler<TextSelectionActionsNeededEventArgs> Query_Actions_Needed;

        public void RegisterView(ISQLQueryControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                // Fields are set and events hooked only when the base registration succeeded;
                // otherwise this call leaves _view unassigned.
                if (this.IsViewRegistered)
                {
                    this._view = view;
                    this._resourceManager = resourceManager;

                    this._view.OpenDatabaseConnectionEditor_Clicked += this.View_OpenDatabaseConnectionEditor_Clicked;
                    this._view.OpenQueryBuilder_Clicked += this.View_OpenQueryBuilder_Clicked;
                    this._view.Query_Actions_Needed += this.View_Query_Actions_Needed;

                    // The view's connection list starts from the shared application settings.
                    this._view.DatabaseConnections = ApplicationContext.Instance.CommonSettings.DatabaseConnections;
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.ApplicationError, ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
                // A null view means no successful registration, and the call then does nothing;
                // any exception while detaching is discarded.
                if (this._view != null)
                {
                    this._view.OpenDatabaseConnectionEditor_Clicked -= this.View_OpenDatabaseConnectionEditor_Clicked;
                    this._view.OpenQueryBuilder_Clicked -= this.View_OpenQueryBuilder_Clicked;
                    this._view.Query_Actions_Needed -= this.View_Query_Actions_Needed;
                }
            }
            catch
            {
            }
        }

        public void DisplayData(string databaseConnectionName, string sqlQuery)
        {
            try
            {
                // A null argument keeps the view's current value, so DisplayData(null, "SELECT 1")
                // changes only the query and leaves the selected connection as it is.
                this._view.DatabaseConnectionName = databaseConnectionName ?? this._view.DatabaseConnectionName;
                this._view.Query = sqlQuery ?? this._view.Query;
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.ApplicationError, ex);
            }
        }

        /// <summary>
        /// Manages the OpenDatabaseConnectionEditor_Clicked events
        /// </summary>
        /// <param name="sender">The view raising the event</param>
        /// <param name="e">The event arguments</param>
        private void View_OpenDatabaseConnectionEditor_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The editor model gets its connections from a new CommonSettings built from the
                // shared one rather than from the shared instance directly, and it starts on the
                // view's currently selected name.
                var databaseConnectionsFromModel = new CommonSettings(ApplicationContext.Instance.CommonSettings).DatabaseConnections;
                var model = new DatabaseConnectionEditorModel(databaseConnectionsFromModel, this._view.DatabaseConnectionName, false);

                var presenter = this._view.ShowDatabaseConnectionEditor(model);
                // Both handlers stay attached until the editor raises Closed, whose handler
                // detaches them again.
                presenter.DatabaseConnectionEditor_DataChanged += this.DatabaseConnectionEditorPresenter_DatabaseConnectionEditor_DataChanged;
                presenter.Closed += this.DatabaseConnectionEditorPresenter_Closed;
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.ApplicationError, ex);
            }
        }

        /// <summary>
        /// Manages the View_OpenQueryBuilder_Clicked events
        /// </summary>
        /// <param name="sender">The view raising the event</param>
        /// <param name="e">The event arguments</param>
        private void View_OpenQueryBuilder_Clicked(object sender, EventArgs e)
        {
            try
            {
                // When the lookup returns null for the view's name, a new DatabaseConnection is
                // used so the builder can still be tried.
                var databaseConnection = ApplicationContext.Instance.CommonSettings.GetDatabaseConnectionByName(this._view.DatabaseConnectionName) ?? new DatabaseConnection();
                if (databaseConnection != null)
                {
                    try
                    {
                        this._view.ShowLoadingIcon();

                        // Opening and immediately closing a connection acts as a reachability
                        // test: if it throws, the builder is never shown and the inner catch
                        // reports the problem instead.
                        var dbConnector = new DbConnector(databaseConnection);
                        var connection = dbConnector.ConnectToDatabase();
                        if (connection != null)
                        {
                            connection.Close();
                        }

                        var model = new QueryBuilderModel(databaseConnection, this._view.Query);
                        var queryBuilderPresenter = this._view.ShowQueryBuilder(model);
                        queryBuilderPresenter.SQLQuery_Changed += this.QueryBuilderPresenter_SQLQuery_Changed;

                        // The icon is hidden both here and in the catch, so it is not left showing
                        // after a failed connection.
                        this._view.HideLoadingIcon();
                    }
                    catch (Exception ex)
                    {
                        this._view.HideLoadingIcon();
                        var ttl = ResourceUtil.GetResource(this._resourceManager, "ttlSQLQueryControl_UnableToConnectDatabase");
                        // An ArgumentException's own message is shown to the user, any other
                        // failure uses the generic resource text, and every failure is logged.
                        var lbl = ex is ArgumentException ? ex.Message : ResourceUtil.GetResource(this._resourceManager, "lblSQLQueryControl_UnableToConnectDatabase");

                        ErrorUtil.LogError(ex);
                        this._view.ShowWarning(new WarningMessage(ttl, lbl));
                    }
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.ApplicationError, ex);
            }
        }

        /// <summary>
        /// Manages the View_Query_Actions_Needed events
        /// </summary>
        /// <param name="sender">The view raising the event</param>
        /// <param name="e">The event arguments</param>
        private void View_Query_Actions_Needed(object sender, TextSelectionActionsNeededEventArgs e)
        {
            try
            {
                this.OnQuery_Actions_Needed(e);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.ApplicationError, ex);
            }
        }

        /// <summary>
        /// Manages the DatabaseConnectionEditor_DataChanged events
        /// </summary>
        /// <param name="sender">The presenter raising the event</param>
        /// <param name="e">The event arguments</param>
        private void DatabaseConnectionEditorPresenter_DatabaseConnectionEditor_DataChanged(object sender, DatabaseConnectionEditorDataChangedEventArgs e)
        {
            try
            {
                // Null args or null editor data leave the view untouched.
                if (e != null && e.DatabaseConnectionEditorData != null)
                {
                    // The selected name is read before the list is replaced and written back
                    // afterwards, so the user's selection survives the refresh; the new list comes
                    // from the editor data's GetObjectFromModel.
                    var databaseConnectionName = this._view.DatabaseConnectionName;
                    this._view.DatabaseConnections = e.DatabaseConnectionEditorData.GetObjectFromModel();
                    this._view.DatabaseConnectionName = databaseConnectionName;
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.ApplicationError, ex);
            }
        }

        /// <summary>
        /// Unsubscribes events when closed
        /// </summary>
        /// <param name="sender">The presenter raising the event</param>
        /// <param name="e">The event arguments</param>
        private void DatabaseConnectionEditorPresenter_Closed(object sender, EventArgs e)
        {
            try
            {
                // Detaching through the sender lets one handler serve every editor opened from the
                // view; a sender of another type leaves the handlers attached.
                var presenter = sender as DatabaseConnectionEditorPresenter;
                if (presenter != null)
                {
                    presenter.DatabaseConnectionEditor_DataChanged -= this.DatabaseConnectionEditorPresenter_DatabaseConnectionEditor_DataChanged;
                    presenter.Closed -= this.DatabaseConnectionEditorPresenter_Closed;
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.ApplicationError, ex);
            }
        }

        /// <summary>
        /// Manages the SQLQuery_Changed events
        /// </summary>
        /// <param name="sender">The presenter raising the event</param>
        /// <param name="e">The event arguments</param>
        private void QueryBuilderPresenter_SQLQuery_Changed(object sender, QueryBuilderEventArgs e)
        {
            try
            {
                var presenter = sender as QueryBuilderPresenter;
                if (presenter != null)
                {
                    // The handler detaches itself on the first change event, so each opened
                    // builder updates the view at most once.
                    presenter.SQLQuery_Changed -= this.QueryBuilderPresenter_SQLQuery_Changed;
                }

                // A null or empty query from the builder is ignored and the view keeps its current
                // text.
                if (e != null && !string.IsNullOrEmpty(e.SQLQuery))
                {
                    this._view.Query = e.SQLQuery;
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.ApplicationError, ex);
            }
        }

        /// <summary>
        /// Raises the Query_Actions_Needed event
        /// </summary>
        /// <param name="e">The event argument</param>
        protected void OnQuery_Actions_Needed(TextSelectionActionsNeededEventArgs e)
        {
            // Nothing is raised when there are no subscribers; the sender passed on is this
            // presenter, not the view.
            if (this.Query_Actions_Needed != null)
            {
                this.Query_Actions_Needed(this, e);
            }
        }
    }
}
