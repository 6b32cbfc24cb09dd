/*
 * View contract for configuring a web-service task around a WebServiceTaskDetailModel. It reports
 * user actions as events: editing network connections, refreshing or choosing SOAP actions, adding
 * and deleting headers and parameters, and browsing for a logs file path. The ActionsNeeded events
 * request context actions for the parameters grid and the request text. Three Show methods open
 * the connection editor, generator details and criteria editor, each returning its presenter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Test.Shared.Presentation
{
    public interface IWebServiceTaskDetailControlView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> WebServiceTaskDetail_PropertyChanged;

        event EventHandler<EventArgs> EditNetworkConnections_Clicked;

        event EventHandler<EventArgs> RefreshSOAPActions_Clicked;
        event EventHandler<Almevan.Shared.ObjectEventArgs> SoapAction_SelectedValueChanged;

        event EventHandler<EventArgs> AddHeader_Clicked;
        event EventHandler<EventArgs> DeleteHeaders_Clicked;
        /// <summary>
        /// Unlike DeleteHeaders_Clicked, this event carries the single header entry being removed.
        /// </summary>
        event EventHandler<Almevan.Shared.ObjectEventArgs<WebServiceHeaderEntryModel>> DeleteHeader_Clicked;

        event EventHandler<GridViewActionsNeededEventArgs> Parameters_Actions_Needed;

        event EventHandler<EventArgs> AddParameter_Clicked;
        event EventHandler<EventArgs> DeleteAllParameters_Clicked;

        event EventHandler<TextSelectionActionsNeededEventArgs> Request_Actions_Needed;

        event EventHandler<EventArgs> BrowseLogsFilePath_Clicked;

        WebServiceTaskDetailModel WebServiceTaskDetail { get; set; }

        /// <summary>
        /// Set-only lists supply the connection and SOAP action choices, which cannot be read back
        /// through this interface.
        /// </summary>
        List<NetworkConnection> NetworkConnections { set; }

        List<string> SOAPActions { set; }

        NetworkConnectionEditorPresenter ShowNetworkConnectionEditor(string selectedConnectionId);

        GeneratorsDetailPresenter ShowGeneratorsDetail(GeneratorsDetailModel data, GeneratorModel selectedGenerator, string title);

        TestCriteriaEditorPresenter ShowCriteriaEditor(TestCriteriaEditorModel data);
    }
}
