namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Specifies the action to take after failing to parse a file
    /// </summary>
    public enum ActionOnParseErrorType
    {
        /// <summary>
        /// Skip the file
        /// </summary>
        SkipMessage,
        /// <summary>
        /// Stop the channel
        /// </summary>
        StopChannel,
    }
}
