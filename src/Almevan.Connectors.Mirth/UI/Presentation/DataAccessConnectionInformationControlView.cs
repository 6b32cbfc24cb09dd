/*
 * Contract for a view that edits data access connection details and lists the available database
 * connections. It raises events when a property changes or the editor is requested, and opens a
 * database connection editor for a given model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public interface IDataAccessConnectionInformationControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> DataAccessConnectionInformation_PropertyChanged;
        event EventHandler<EventArgs> OpenDatabaseConnectionEditor_Clicked;

        DataAccessConnectionInformationModel DataAccessConnectionInformation { get; set; }
        List<Almevan.Shared.DatabaseConnection> DatabaseConnections { get; set; }

        DatabaseConnectionEditorPresenter ShowDatabaseConnectionEditor(DatabaseConnectionEditorModel data);
    }
}
