namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Specifies the action to take after processing a local file
    /// </summary>
    public enum ActionAfterProcessType
    {
        /// <summary>
        /// Delete the source file
        /// </summary>
        Delete,
        /// <summary>
        /// Move the source file to the specified local directory
        /// </summary>
        Move
    }
}
