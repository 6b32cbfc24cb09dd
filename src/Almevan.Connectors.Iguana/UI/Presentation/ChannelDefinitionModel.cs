using System.Collections.Generic;
using Almevan.Shared;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Channel list of the Iguana data importer: the channels of the Iguana server.
    /// </summary>
    public class ChannelDefinitionModel
    {
        #region Fields

        private CxBindingList<ChannelDefinitionEntryModel> _entries;

        #endregion

        #region Constructors

        public ChannelDefinitionModel(List<ChannelDefinition> channelDefinitions)
        {
            if (channelDefinitions != null)
            {
                foreach (ChannelDefinition channelDefinition in channelDefinitions)
                {
                    Entries.Add(new ChannelDefinitionEntryModel(channelDefinition));
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the rows of the channel list.
        /// </summary>
        public CxBindingList<ChannelDefinitionEntryModel> Entries
        {
            get { return _entries ?? (_entries = new CxBindingList<ChannelDefinitionEntryModel>()); }
        }

        #endregion
    }
}
