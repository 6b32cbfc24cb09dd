/*
 * Step scope kinds, where ConnectorMap is listed first and so is the zero default.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public enum StepScopeType
    {
        ConnectorMap,
        ChannelMap,        
        GlobalChannelMap,
        GlobalMap,
        ResponseMap
    }
}
