/*
 * Import dialog for network connections. The presenter fills the data-access and connector
 * connection lists, tracks the selected connection, and handles connection, info, import and
 * cancel clicks. It closes the view through CloseImportNetworkConnection or opens the connection
 * editor.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation
{
    public interface IImportNetworkConnectionView : IBaseView
    {
        event EventHandler<EventArgs> Connections_Clicked;
        event EventHandler<EventArgs> MoreInfoOnConnectors_Clicked;
        event EventHandler<EventArgs> Connection_SelectionChanged;
        event EventHandler<EventArgs> Import_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;

        List<DataAccessConnection> DataAccessConnections { get; set; }
        DataAccessConnection SelectedDataAccessConnection { get; set; }
        List<ConnectorNetworkConnectionModel> ConnectorNetworkConnections { get; set; }

        void CloseImportNetworkConnection();

        /// <summary>
        /// Takes the editor model as input and returns the child presenter, so the caller can keep
        /// working with the editor it opened.
        /// </summary>
        DataAccessConnectionEditorPresenter ShowDataAccessConnectionEditor(DataAccessConnectionEditorModel data);
    }
}
