namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Specifies the action to take after failing to communicate with the remote database
    /// </summary>
    public enum ActionOnDbErrorType
    {
        /// <summary>
        /// Skips the message
        /// </summary>
        SkipMessage,
        /// <summary>
        /// Stop the channel
        /// </summary>
        StopChannel,
    }
}
