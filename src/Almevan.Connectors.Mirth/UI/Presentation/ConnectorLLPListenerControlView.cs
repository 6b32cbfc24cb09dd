/*
 * View contract whose only member is the LLPListener connector model.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public interface IConnectorLLPListenerControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        ConnectorLLPListenerModel Connector { get; set; }
    }
    
}
