/*
 * View contract whose only member is the file reader connector model.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public interface IConnectorFileReaderControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        ConnectorFileReaderModel Connector { get; set; }
    }
}
