/*
 * Declares the contract for a view of a channel's destination connectors. It raises events when
 * the connector selection changes and when the filter or transformer task is clicked, and it holds
 * the channel and the selected connector. Its Show methods display a sub-control and return that
 * control's presenter.
 */
using System;
using Shared = Almevan.Shared;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public interface IChannelDestinationsControlView : Almevan.Shared.UI.Presentation.IBaseView 
    {
        event EventHandler<Almevan.Shared.ObjectEventArgs> ConnectorsSelectionChanged;
        event EventHandler FilterTaskClick;
        event EventHandler TransformerTaskClick;

        ChannelModel Channel { get; set; }
        ConnectorBaseModel SelectedConnector { get; set; }

        ConnectorFileWriterControlPresenter ShowConnectorFileWriterControl();
        ConnectorChannelWriterControlPresenter ShowConnectorChannelWriterControl();
        FilterControlPresenter ShowFilterControl(string title);
        TransformerControlPresenter ShowTransformerControl(string title);
    }
}
