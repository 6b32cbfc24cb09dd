/*
 * Declares a view for outbound HL7 file task details. It raises click and property-change events,
 * exposes the task model and a list of network connections, and opens editors that return their
 * presenters.
 */
using System;
using System.Collections.Generic;

using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.Xml.UI.Presentation;

namespace Almevan.Test.Shared.Presentation
{
    public interface IOutboundHL7FileTaskDetailControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events

        event EventHandler<System.ComponentModel.PropertyChangedEventArgs> OutboundHL7FileTaskDetail_PropertyChanged;

        event EventHandler<EventArgs> EditNetworkConnections_Clicked;
        event EventHandler<EventArgs> BrowseLogsFilePath_Clicked;
        event EventHandler<EventArgs> Browse_Clicked;
        event EventHandler<EventArgs> EditFile_Clicked;
        
        #endregion

        #region Properties

        OutboundHL7FileTaskDetailModel OutboundHL7FileTaskDetail { get; set; }

        /// <summary>
        /// The caller assigns the whole list of connections that the view offers.
        /// </summary>
        List<Almevan.Shared.NetworkConnection> NetworkConnections { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// The view receives the currently selected connection id.
        /// </summary>
        Almevan.Shared.UI.Presentation.NetworkConnectionEditorPresenter ShowNetworkConnectionEditor(string selectedConnectionId);

        HL7MessageEditorPresenter ShowHL7MessageEditor(HL7MessageEditorModel data);

        /// <summary>
        /// Unlike ShowHL7MessageEditor, this method takes no model, so the caller fills the editor
        /// through the returned presenter.
        /// </summary>
        Almevan.Shared.Xml.UI.Presentation.MessageEditorControlPresenter ShowXMLMessageEditor();

        #endregion
    }
}
