/*
 * Describes the data access connection editor, which also implements IDataAccessConnectionEditor
 * from the connectors library. It raises events for property and selection changes, new, delete,
 * OK, cancel and form close. It also raises events for opening the database connection editor or
 * the query builder, and each of those Show methods returns the opened dialog's presenter. It
 * holds the editor model, two selected connection models of the same type, and the list of
 * database connections.
 */
using Almevan.Connectors;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    public interface IDataAccessConnectionEditorView : IBaseView, IDataAccessConnectionEditor
    {
        event EventHandler<PropertyChangedEventArgs> DataAccessConnection_PropertyChanged;
        event EventHandler<EventArgs> DataAccessConnection_SelectionChanged;

        event EventHandler<EventArgs> New_Clicked;
        event EventHandler<EventArgs> Delete_Clicked;
        event EventHandler<EventArgs> Ok_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;
        event EventHandler<EventArgs> OpenDatabaseConnectionEditor_Clicked;
        event EventHandler<EventArgs> OpenQueryBuilder_Clicked;

        event EventHandler<EventArgs> Form_Closed;

        /// <summary>
        /// Write-only enable flags for the New and Delete buttons; their state cannot be read back.
        /// </summary>
        bool NewEnabled { set; }
        bool DeleteEnabled { set; }

        DataAccessConnectionEditorModel DataAccessConnectionEditorData { get; set; }

        DataAccessConnectionModel SelectedDataAccessConnection { get; set; }
        DataAccessConnectionModel SelectedDataAccessConnectionInformation { get; set; }

        List<DatabaseConnection> DatabaseConnections { get; set; }

        void InitializeDisplay();
        DatabaseConnectionEditorPresenter ShowDatabaseConnectionEditor(DatabaseConnectionEditorModel data);
        QueryBuilderPresenter ShowQueryBuilder(QueryBuilderModel data);
        void CloseDataAccessConnectionEditor();
    }
}
