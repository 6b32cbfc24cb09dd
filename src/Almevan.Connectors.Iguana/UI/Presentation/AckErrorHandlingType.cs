namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Specifies the action to take after failing to verify an acknowledgment
    /// </summary>
    public enum AckErrorHandlingType
    {
        /// <summary>
        /// Stop the channel
        /// </summary>
        StopChannel,
        /// <summary>
        /// Skip the message
        /// </summary>
        SkipMessage,
    }
}
