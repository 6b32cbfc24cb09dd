namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Specifies in which order the field definitions will be generated
    /// </summary>
    public enum DataInsertionOrderType
    {
        /// <summary>
        /// Grammar order
        /// </summary>
        GrammarOrder,
        /// <summary>
        /// Alphabetical order
        /// </summary>
        AlphabeticalOrder,
    }
}
