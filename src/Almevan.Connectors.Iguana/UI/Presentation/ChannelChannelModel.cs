/*
 * Shared base for the channel-to-channel source and destination models. It works out the direction
 * by testing the runtime type, so a class derived from either concrete model inherits that answer.
 * The channel list and the available channels are left to each subclass.
 */
using System.Collections.Generic;

using Almevan.Shared;


namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public abstract class ChannelChannelModel : ChannelBaseModel
    {
        #region Public Properties

        public override bool IsSourceChannel
        {
            get
            {
                return (this is ChannelChannelSourceModel);
            }
        }

        public override bool IsDestinationChannel
        {
            get
            {
                return (this is ChannelChannelDestinationModel);
            }
        }

        public abstract CxBindingList<ChannelEntry> ChannelEntries
        {
            get;
        }

        public abstract List<Channel> AvailableChannels
        {
            get;
        }

        #endregion
    }
}
