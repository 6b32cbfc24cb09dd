/*
 * Distinguishes three kinds of entity within a channel status table.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public enum ChannelStatusTableEntityType
    {
        Tr,
        Th,
        Td
    }
}
