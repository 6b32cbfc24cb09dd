/*
 * View contract whose only member is the channel writer connector model.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public interface IConnectorChannelWriterControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        ConnectorChannelWriterModel Connector { get; set; }
    }
}
