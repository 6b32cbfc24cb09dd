/*
 * Defines what a view must offer for editing data access connection settings: it holds the model
 * and the list of database connections, reports model property changes and editor-button clicks
 * through events, and opens the database connection editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.Ensemble.UI.Presentation
{
    public interface IDataAccessConnectionInformationControlView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> DataAccessConnectionInformation_PropertyChanged;
        event EventHandler<EventArgs> OpenDatabaseConnectionEditor_Clicked;

        DataAccessConnectionInformationModel DataAccessConnectionInformation { get; set; }
        List<DatabaseConnection> DatabaseConnections { get; set; }
        /// <summary>
        /// Takes the editor's starting data and returns the presenter that drives the editor it
        /// opened.
        /// </summary>
        DatabaseConnectionEditorPresenter ShowDatabaseConnectionEditor(DatabaseConnectionEditorModel data);
    }
}
