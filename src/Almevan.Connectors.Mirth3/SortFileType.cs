namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Represents how to sort the files.
    /// </summary>
    public enum SortFileType
    {
        /// <summary>
        /// The date order.
        /// </summary>
        Date = 0,
        /// <summary>
        /// The alphabetical order.
        /// </summary>
        Name = 1,
        /// <summary>
        /// The file size order.
        /// </summary>
        Size = 2
    }
}
