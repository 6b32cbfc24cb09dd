using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Settings of an Iguana "To Channel" channel destination: the channels it passes messages to.
    /// </summary>
    public class ChannelDestinationToChannel
    {
        private List<ChannelEntry> _channels;

        /// <summary>
        /// Gets or sets the channels written to.
        /// </summary>
        public List<ChannelEntry> Channels
        {
            get { return _channels ?? (_channels = new List<ChannelEntry>()); }
            set { _channels = value; }
        }

        /// <summary>
        /// Gets the ids of the channels written to.
        /// </summary>
        [XmlIgnore]
        public List<string> ChannelIds
        {
            get { return Channels.Select(channel => channel.Id).ToList(); }
        }
    }
}
