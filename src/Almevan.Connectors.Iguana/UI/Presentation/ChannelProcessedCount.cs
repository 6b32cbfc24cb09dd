/*
 * XML-bound holder for one string read from a "Summary" element.
 */
using System.Xml.Serialization;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public class ChannelProcessedCount
    {
        [XmlElement("Summary")]
        public string Summary { get; set; }
    }
}
