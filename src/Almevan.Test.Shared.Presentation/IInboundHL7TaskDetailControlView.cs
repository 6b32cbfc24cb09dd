/*
 * Inbound HL7 task view that exposes its model and a list of network connections. It raises paired
 * property-changing and property-changed events plus connection-editing and log-path browse
 * clicks, opens a network connection editor and hosts a message configuration control.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Test.Shared.Presentation
{
    public interface IInboundHL7TaskDetailControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events

        event EventHandler<System.ComponentModel.PropertyChangingEventArgs> InboundHL7TaskDetail_PropertyChanging;
        event EventHandler<System.ComponentModel.PropertyChangedEventArgs> InboundHL7TaskDetail_PropertyChanged;

        event EventHandler<EventArgs> EditNetworkConnections_Clicked;
        event EventHandler<EventArgs> BrowseLogsFilePath_Clicked;
        
        #endregion

        #region Properties

        InboundHL7TaskDetailModel InboundHL7TaskDetail { get; set; }

        /// <summary>
        /// Unlike the set-only lists of some other views, this list can be read back as well as
        /// set.
        /// </summary>
        List<Almevan.Shared.NetworkConnection> NetworkConnections { get; set; }
        #endregion

        #region Methods

        Almevan.Shared.UI.Presentation.NetworkConnectionEditorPresenter ShowNetworkConnectionEditor(string selectedConnectionId);

        MessageConfigurationControlPresenter ShowMessageConfigurationControl();

        void SetCustomResponseVisibility();

        #endregion
    }
}
