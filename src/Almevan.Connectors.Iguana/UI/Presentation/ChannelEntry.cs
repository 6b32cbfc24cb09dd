/*
 * Plain data holder pairing a string Id with a string Name.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public class ChannelEntry
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
