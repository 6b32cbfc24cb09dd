namespace Almevan.Shared.Xml
{
    /// <summary>
    ///     The type of <see cref="FindMessageElementResult" /> found.
    /// </summary>
    public enum FindMessageElementResultType
    {
        /// <summary>
        ///     A node was not found.
        /// </summary>
        NotFound = 0,

        /// <summary>
        ///     A valid node.
        /// </summary>
        Valid = 1,

        /// <summary>
        ///     The max_occurs value for the element has been reached.
        /// </summary>
        MaxOccursReached = 2
    }
}
