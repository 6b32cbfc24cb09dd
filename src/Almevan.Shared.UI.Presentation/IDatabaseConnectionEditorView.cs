/*
 * Describes the database connection editor. It raises selection-change events for the connection
 * and the database type, and events for new, delete, test, OK, cancel and form-closed. The editor
 * model, the selected connection and its index can be read and set. Write-only flags enable the
 * New, Delete and Test buttons.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public interface IDatabaseConnectionEditorView : IBaseView
    {
        event EventHandler<EventArgs> DatabaseConnection_SelectedIndexChanged;
        event EventHandler<EventArgs> DatabaseType_SelectedIndexChanged;

        event EventHandler<EventArgs> New_Clicked;
        event EventHandler<EventArgs> Delete_Clicked;
        event EventHandler<EventArgs> Test_Clicked;
        event EventHandler<EventArgs> Ok_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;

        event EventHandler<EventArgs> Form_Closed;

        bool NewEnabled { set; }
        bool DeleteEnabled { set; }
        bool TestEnabled { set; }

        DatabaseConnectionEditorModel DatabaseConnectionEditorData { get; set; }

        int SelectedDatabaseConnectionIndex { get; set; }
        DatabaseConnectionModel SelectedDatabaseConnection { get; set; }

        void InitializeDisplay();
        void CloseDatabaseConnectionEditor();
    }
}
