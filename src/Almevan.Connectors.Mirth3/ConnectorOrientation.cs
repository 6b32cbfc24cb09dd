namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Represents the orientation of the connector.
    /// </summary>
    public enum ConnectorOrientation
    {
        /// <summary>
        /// Source.
        /// </summary>
        /// <remarks>
        /// A source connector dictates the communication protocol for message input, triggers message processing, performs initial data processing, 
        /// and preprocesses the message content and perform initial data processing after receiving a new message.
        /// </remarks>
        In = 0,
        /// <summary>
        /// Destination.
        /// </summary>
        /// <remarks>
        /// A destination connector process messages, pass data to other systems and other Mirth 3 channels 
        /// and perform other channel duties as defined by an administrator.
        /// </remarks>
        Out = 1
    }
}
