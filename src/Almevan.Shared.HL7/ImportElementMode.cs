namespace Almevan.Shared.HL7
{
    /// <summary>
    /// Method to import data
    /// </summary>
    public enum ImportElementMode
    {
        /// <summary>
        /// Replace all elements
        /// </summary>
        ReplaceAll,
        /// <summary>
        /// Keep all existing elements
        /// </summary>
        KeepAll,
        /// <summary>
        /// Import only missing element
        /// </summary>
        ImportMissing,
        /// <summary>
        /// Create the elements (nothing exists yet)
        /// </summary>
        Create,
        /// <summary>
        /// No import mode chosen
        /// </summary>
        Undefined
    }
}
