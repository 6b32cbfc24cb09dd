namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Represents the status of the connector.
    /// </summary>
    public enum ConnectorStatusType
    {
        /// <summary>
        /// The connector is connected to the channel and processes messages.
        /// </summary>
        Enabled = 0,
        /// <summary>
        /// The connector is disconnected from the channel and does not process messages.
        /// </summary>
        Disabled = 1
    }
}
