using System;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    /// <summary>
    /// A publisher message of the eGate registry: the IQueue, the publisher and the message (event type) it publishes.
    /// </summary>
    public class PublisherMessageEntryModel
    {
        #region Constructors

        public PublisherMessageEntryModel(RegistryPublisherMessage publisherMessage)
        {
            IQLogicalName = publisherMessage.IQLogicalName;
            PublisherLogicalName = publisherMessage.PublisherLogicalName;
            MessageLogicalName = publisherMessage.MessageLogicalName;
        }

        #endregion

        #region Properties

        public String IQLogicalName { get; private set; }

        public String PublisherLogicalName { get; private set; }

        public String MessageLogicalName { get; private set; }

        #endregion
    }
}
