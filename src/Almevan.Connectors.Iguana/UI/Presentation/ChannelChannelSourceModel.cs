/*
 * Wraps a ChannelSource for the channel-to-channel source screen, exposes the channels it reads
 * from as a bindable list, and returns the same object from GetObjectFromModel. ChannelEntries
 * copies Id and Name from FromChannel.Channels on first read and caches the result. This class
 * carries later changes on neither side across to the other.
 */
using System.Collections.Generic;

using Almevan.Shared;


namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public class ChannelChannelSourceModel : ChannelChannelModel
    {
        #region Declarations

        /// <summary>
        /// The set starts empty and is public and static, so all instances return this one set from
        /// Properties, and adding to it changes the answer for every one of them.
        /// </summary>
        public static HashSet<ChannelPropertyType> PROPERTIES = new HashSet<ChannelPropertyType>()
        {
        };

        private ChannelSource _channel;
        private CxBindingList<ChannelEntry> _channelEntries;
        private List<Channel> _availableChannels;

        #endregion

        #region Constructors

        public ChannelChannelSourceModel()
        {
            _channel = new ChannelSource();
        }

        public ChannelChannelSourceModel(ChannelSource channel)
        {
            _channel = (channel != null) ? channel : new ChannelSource();
        }

        #endregion

        #region Public Properties

        public override CxBindingList<ChannelEntry> ChannelEntries
        {
            get
            {
                if (_channelEntries == null)
                {
                    _channelEntries = new CxBindingList<ChannelEntry>();

                    foreach (var channelEntry in _channel.FromChannel.Channels)
                    {
                        _channelEntries.Add(new ChannelEntry
                        {
                            Id = channelEntry.Id,
                            Name = channelEntry.Name
                        });
                    }
                }

                return _channelEntries;
            }
        }

        public override List<Channel> AvailableChannels
        {
            get
            {
                // The list is created empty on first read and never filled in this class. Callers
                // get the same instance each time, so whatever they add to it stays.
                if (_availableChannels == null)
                {
                    _availableChannels = new List<Channel>();
                }

                return _availableChannels;
            }
        }

        public override HashSet<ChannelPropertyType> Properties
        {
            get
            {
                return PROPERTIES;
            }
        }

        #endregion

        #region Overridden Methods

        public override object GetObjectFromModel()
        {
            return _channel;
        }

        #endregion
    }
}
