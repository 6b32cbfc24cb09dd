namespace Almevan.Shared.Xml
{
    /// <summary>
    ///     Element type to search for.
    /// </summary>
    public enum SearchElementType
    {
        /// <summary>
        ///     Specification schema.
        /// </summary>
        SpecificationSchema = 0,

        /// <summary>
        ///     Item.
        /// </summary>
        Item = 1,

        /// <summary>
        ///     Element name.
        /// </summary>
        ElementName = 2
    }
}
