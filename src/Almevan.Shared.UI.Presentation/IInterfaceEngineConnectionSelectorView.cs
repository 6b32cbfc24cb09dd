/*
 * Dialog for choosing a data-access connection for an interface engine. The presenter sets the
 * model, title, engine type and connection list, and listens for data, selection and button
 * events. It closes the dialog or opens the connection editor, which returns its presenter.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation
{
    public interface IInterfaceEngineConnectionSelectorView : IBaseView
    {
        event EventHandler<EventArgs> InterfaceEngineSelector_DataChanged;
        event EventHandler<EventArgs> DataAccessConnection_SelectionChanged;
        event EventHandler<EventArgs> Ok_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;
        event EventHandler<EventArgs> Connections_Clicked;

        /// <summary>
        /// Set-only, so the presenter decides when OK is available and cannot read the state back.
        /// </summary>
        bool OkEnabled { set; }
        InterfaceEngineConnectionSelectorModel InterfaceEngineConnectionSelectorData { get; set; }
        /// <summary>
        /// Get-only: the view owns the selection, and DataAccessConnection_SelectionChanged signals
        /// when it changes.
        /// </summary>
        DataAccessConnection SelectedDataAccessConnection { get; }
        List<DataAccessConnection> DataAccessConnections { get; set; }
        string Title { get; set; }
        string EngineType { get; set; }


        DataAccessConnectionEditorPresenter ShowDataAccessConnectionEditor(DataAccessConnectionEditorModel data);

        void CloseInterfaceEngineConnectionSelector();
    }
}
