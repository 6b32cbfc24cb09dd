using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Settings of an Iguana "From Channel" channel source: the channels whose messages it takes.
    /// </summary>
    public class ChannelSourceFromChannel
    {
        private List<ChannelEntry> _channels;

        /// <summary>
        /// Gets or sets the channels read from.
        /// </summary>
        public List<ChannelEntry> Channels
        {
            get { return _channels ?? (_channels = new List<ChannelEntry>()); }
            set { _channels = value; }
        }

        /// <summary>
        /// Gets the ids of the channels read from.
        /// </summary>
        [XmlIgnore]
        public List<string> ChannelIds
        {
            get { return Channels.Select(channel => channel.Id).ToList(); }
        }
    }
}
