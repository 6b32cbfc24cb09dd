namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Row of the channel list of the Iguana data importer: one channel of the Iguana server.
    /// </summary>
    public class ChannelDefinitionEntryModel
    {
        #region Fields

        private ChannelDefinition _channelDefinition;

        #endregion

        #region Constructors

        public ChannelDefinitionEntryModel(ChannelDefinition channelDefinition)
        {
            _channelDefinition = channelDefinition ?? new ChannelDefinition();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the channel guid.
        /// </summary>
        public string Guid
        {
            get { return _channelDefinition.Guid; }
        }

        /// <summary>
        /// Gets the channel name.
        /// </summary>
        public string Name
        {
            get { return _channelDefinition.Name; }
        }

        #endregion
    }
}
