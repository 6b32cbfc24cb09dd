/*
 * Defines the contract for the export dialog. The user picks a data access connection and a
 * dataflow, can open the connection editor, and then exports or cancels. The presenter turns the
 * export button on or off through the write-only ExportEnabled flag.
 */
using Almevan.Shared;
using System;
using System.Collections.Generic;

namespace Almevan.AssetManagement.Shared.Presentation
{
    public interface IExportInterfaceSelectorView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events

        event EventHandler<EventArgs> DataAccessConnection_SelectionChanged;

        event EventHandler<EventArgs> Export_Clicked;

        event EventHandler<EventArgs> Cancel_Clicked;

        event EventHandler<EventArgs> Connections_Clicked;

        #endregion

        bool ExportEnabled { set; }

        ExportInterfaceSelectorModel ExportInterfaceSelectorData { get; set; }

        /// <summary>
        /// Get-only, unlike the settable connection list, so the presenter fills the list and reads
        /// back what the user picked.
        /// </summary>
        DataAccessConnection SelectedDataAccessConnection { get; }

        List<DataAccessConnection> DataAccessConnections { get; set; }

        Dataflow SelectedDataflow { get; set; }

        List<Dataflow> Dataflows { get; set; }

        Almevan.Shared.UI.Presentation.DataAccessConnectionEditorPresenter ShowDataAccessConnectionEditor(Almevan.Shared.UI.Presentation.DataAccessConnectionEditorModel data);

        void CloseExportInterfaceSelector();
    }
}
