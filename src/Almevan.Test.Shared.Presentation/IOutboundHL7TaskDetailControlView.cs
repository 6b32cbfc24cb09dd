/*
 * Declares a view for outbound HL7 task details. Its events report clicks, property changes and
 * requests for free-text actions. Its properties hold the task model and the network connections.
 * Its Show methods open editors, selectors and message lists, and most of them return the
 * presenter of the control they open.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.Xml.UI.Presentation;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Test.Shared.Presentation
{
    public interface IOutboundHL7TaskDetailControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events

        event EventHandler<System.ComponentModel.PropertyChangedEventArgs> OutboundHL7TaskDetail_PropertyChanged;

        event EventHandler<EventArgs> EditNetworkConnections_Clicked;
        event EventHandler<EventArgs> GenerateMessage_Clicked;
        event EventHandler<EventArgs> Edit_Clicked;
        event EventHandler<EventArgs> BrowseLogsFilePath_Clicked;
        /// <summary>
        /// This event carries ActionsNeededEventArgs rather than plain EventArgs, so the handler
        /// receives that argument type.
        /// </summary>
        event EventHandler<Almevan.Shared.ActionsNeededEventArgs> FreeTextActions_Needed;
        event EventHandler<EventArgs> BrowseProfile_Clicked;

        #endregion

        #region Properties

        OutboundHL7TaskDetailModel OutboundHL7TaskDetail { get; set; }

        List<Almevan.Shared.NetworkConnection> NetworkConnections { get; set; }

        #endregion

        #region Methods

        HL7MessageEditorPresenter ShowHL7MessageEditor(HL7MessageEditorModel data);

        Almevan.Shared.HL7.UI.Presentation.SelectMessagePresenter ShowSelectMessage(string selectedSpecificationId);

        GeneratorsDetailPresenter ShowGeneratorsDetail(GeneratorsDetailModel data, Almevan.Shared.UI.Presentation.GeneratorModel selectedGenerator, string title);

        Almevan.Shared.UI.Presentation.NetworkConnectionEditorPresenter ShowNetworkConnectionEditor(string selectedConnectionId);

        /// <summary>
        /// There are three forms of message list: ER7 and XML each return their own presenter type,
        /// while the free-text variant returns nothing.
        /// </summary>
        Almevan.Shared.HL7.UI.Presentation.LogMessageListControlPresenter ShowMessageListEr7();
        Almevan.Shared.Xml.UI.Presentation.MessageListControlPresenter ShowMessageListXml();
        /// <summary>
        /// This method returns no presenter, so the caller has nothing to drive after the control
        /// is shown.
        /// </summary>
        void ShowMessageFreeText();


        /// <summary>
        /// Like ShowMessageListXml, this method takes no arguments, and the caller works with the
        /// control through the returned presenter.
        /// </summary>
        Almevan.Shared.Xml.UI.Presentation.MessageEditorControlPresenter ShowMessageEditorXml();
    
        TestCriteriaEditorPresenter ShowCriteriaEditor(TestCriteriaEditorModel data);


        #endregion
    }
}
