/*
 * Defines the contract for choosing a data access connection to import from an interface engine.
 * The presenter fills the connection list, sets the selection and switches the Ok button and the
 * connector availability through write-only flags. It can also open the connection editor and the
 * HL7 reference selector.
 */
using Almevan.Shared;
using System;
using System.Collections.Generic;

namespace Almevan.AssetManagement.Shared.Presentation
{
    public interface IImportInterfaceEngineSelectorView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events

        /// <summary>
        /// Raised whenever the selector's input changes, so handlers can check again whether Ok may
        /// be enabled.
        /// </summary>
        event EventHandler<EventArgs> InterfaceEngineSelector_DataChanged;

        event EventHandler<EventArgs> Ok_Clicked;

        event EventHandler<EventArgs> Cancel_Clicked;

        event EventHandler<EventArgs> Connections_Clicked;

        event EventHandler<EventArgs> MoreInfoOnConnectors_Clicked;

        #endregion

        /// <summary>
        /// Write-only, so the view shows this state but never reports it back.
        /// </summary>
        bool OkEnabled { set; }

        ImportInterfaceEngineSelectorModel ImportInterfaceEngineSelectorData { get; set; }

        List<DataAccessConnection> DataAccessConnections { get; set; }

        DataAccessConnection SelectedDataAccessConnection { get; set; }

        bool DiagramConnectorsAvailable { set; }

        Almevan.Shared.UI.Presentation.DataAccessConnectionEditorPresenter ShowDataAccessConnectionEditor(Almevan.Shared.UI.Presentation.DataAccessConnectionEditorModel data);

        Almevan.Shared.HL7.UI.Presentation.HL7ReferenceSelectorPresenter ShowHL7ReferenceSelector(Almevan.Shared.HL7.UI.Presentation.LogReferenceSelectionModel data);
        
        void CloseExportInterfaceEngineSelector();
    }
}
