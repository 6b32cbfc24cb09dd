/*
 * Names the two ends of a channel: its source or its destination.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public enum ChannelEndPointType
    {
        Source,
        Destination,
    }
}
