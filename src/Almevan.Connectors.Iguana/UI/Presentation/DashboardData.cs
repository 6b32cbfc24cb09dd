/*
 * Maps a dashboard XML response to channel counts and a channel list; every count stays a string,
 * so callers must parse it themselves.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public class DashboardData
    {
        [XmlElement(ElementName = "TotalCountOfChannel")]
        public string TotalCountOfChannel { get; set; }

        [XmlElement(ElementName = "CountOfChannel")]
        public string CountOfChannel { get; set; }

        [XmlElement(ElementName = "FirstChannelIndex")]
        public string FirstChannelIndex { get; set; }

        [XmlElement(ElementName = "TotalCountOfRemaining")]
        public string TotalCountOfRemaining { get; set; }

        /// <summary>
        /// With XmlElement on a List, XmlSerializer treats each repeated "Channels" element as one
        /// list item, with no wrapping element around them.
        /// </summary>
        [XmlElement(ElementName = "Channels")]
        public List<ChannelDefinition> Channels { get; set; }
    }
}
