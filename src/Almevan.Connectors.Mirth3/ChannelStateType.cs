namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Represents the state of the channel.
    /// </summary>
    public enum ChannelStateType
    {
        /// <summary>
        /// The channel is turned on. Source and destination connectors are connected to the channel.
        /// </summary>
        Started = 0,
        /// <summary>
        /// The channel is turned off. The source and destination connectors are disconnected from the channel.
        /// </summary>
        Stopped = 1
    }
}
