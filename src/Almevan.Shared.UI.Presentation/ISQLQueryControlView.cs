/*
 * Query control bound to a named database connection. The presenter supplies the connections and
 * query text and answers selection-action requests. It opens the connection editor or the query
 * builder, whose presenters are returned.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation
{
    public interface ISQLQueryControlView : IBaseView
    {
        event EventHandler<TextSelectionActionsNeededEventArgs> Query_Actions_Needed;
        event EventHandler<EventArgs> OpenDatabaseConnectionEditor_Clicked;
        event EventHandler<EventArgs> OpenQueryBuilder_Clicked;


        string DatabaseConnectionName { get; set; }
        string Query { get; set; }
        List<DatabaseConnection> DatabaseConnections { get; set; }

        /// <summary>
        /// Each Show method takes the child's model and returns the child presenter.
        /// </summary>
        DatabaseConnectionEditorPresenter ShowDatabaseConnectionEditor(DatabaseConnectionEditorModel data);
        QueryBuilderPresenter ShowQueryBuilder(QueryBuilderModel data);
    }
}
