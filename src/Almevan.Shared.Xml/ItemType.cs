namespace Almevan.Shared.Xml
{
    /// <summary>
    ///     The item type.
    /// </summary>
    public enum ItemType
    {
        /// <summary>
        ///     Item.
        /// </summary>
        Item = 0,

        /// <summary>
        ///     DataType.
        /// </summary>
        DataType = 1,

        /// <summary>
        ///     Vocabulary.
        /// </summary>
        Vocabulary = 2
    }
}
