/*
 * Connection list editor. It raises add, import, single and bulk delete, update-imported and quit
 * events. The presenter holds the model and the selected connection, toggles the update button,
 * and closes the editor or opens the import dialog.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public interface INetworkConnectionEditorView : IBaseView
    {
        event EventHandler<EventArgs> AddConnection_Clicked;
        event EventHandler<EventArgs> ImportConnection_Clicked;
        /// <summary>
        /// A single delete carries its item in ObjectEventArgs, while the bulk delete below carries
        /// no data.
        /// </summary>
        event EventHandler<ObjectEventArgs> DeleteConnection_Clicked;
        event EventHandler<EventArgs> DeleteConnections_Clicked;
        event EventHandler<EventArgs> UpdateImportedConnections_Clicked;
        event EventHandler<QuitClickedEventArgs> Quit_Clicked;

        NetworkConnectionEditorModel NetworkConnectionEditorModel { get; set; }
        NetworkConnectionModel SelectedConnection { get; set; }
        /// <summary>
        /// Set-only, so the view cannot report whether updating is allowed.
        /// </summary>
        bool UpdateImportedConnectionsEnabled { set; }

        void CloseNetworkConnectionEditor();

        ImportNetworkConnectionPresenter ShowImportNetworkConnection();
    }
}
