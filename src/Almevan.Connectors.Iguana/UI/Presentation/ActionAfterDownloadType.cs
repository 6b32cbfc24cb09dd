namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Specifies the action to take after downloading a remote file
    /// </summary>
    public enum ActionAfterDownloadType
    {
        /// <summary>
        /// Delete the remote file
        /// </summary>
        Delete,
        /// <summary>
        /// Move the file to the specified remote directory
        /// </summary>
        Move
    }

}
