/*
 * View contract listing data access connections with a settable selection, with events for
 * connect, cancel and opening a connection editor.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.EGate.UI.Presentation {
    public interface ISchemaSelectorView : IBaseView {

        event EventHandler<EventArgs> OpenDataAccessConnectionEditor_Clicked;
        event EventHandler<EventArgs> Connect_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;

        List<BaseDataAccessConnection> DataAccessConnections {
            get;
            set;
        }

        BaseDataAccessConnection SelectedDataAccessConnection {
            get;
            set;
        }

        void CloseSchemaSelector();

        /// <summary>
        /// Opens an editor from the given editor model and returns its
        /// DataAccessConnectionEditorPresenter for the caller to work with.
        /// </summary>
        DataAccessConnectionEditorPresenter ShowDataAccessConnectionEditor(DataAccessConnectionEditorModel data);

    }
}
