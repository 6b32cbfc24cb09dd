/*
 * Declares the contract for a view of a channel's source connector. It signals changes to the
 * connector-type selection and clicks on the filter or transformer task, and it exposes the
 * channel. It shows reader, listener, filter or transformer controls and returns their presenters.
 */
using System;
using Shared = Almevan.Shared;
namespace Almevan.Connectors.Mirth.UI.Presentation
{
   public interface IChannelSourceControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
       event EventHandler<Almevan.Shared.ObjectEventArgs> ConnectorTypeSelectionChanged;
       event EventHandler FilterTaskClick;
       event EventHandler TransformerTaskClick;

       ChannelModel Channel { get; set; }
       
       ConnectorFileReaderControlPresenter ShowConnectorFileReaderControl();
       ConnectorLLPListenerControlPresenter ShowConnectorLLPListenerControl();
       FilterControlPresenter ShowFilterControl(string title);
       TransformerControlPresenter ShowTransformerControl(string title);
    }
}
