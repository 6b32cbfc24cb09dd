namespace Almevan.Shared.Xml
{
    /// <summary>
    ///     The specification schema entity type.
    /// </summary>
    public enum SpecificationSchemaEntityType
    {
        /// <summary>
        ///     Attribute group reference.
        /// </summary>
        AttributeGroupReference = 0,

        /// <summary>
        ///     Attribute.
        /// </summary>
        Attribute = 1,

        /// <summary>
        ///     Group reference.
        /// </summary>
        ElementGroupReference = 2,

        /// <summary>
        ///     Choice.
        /// </summary>
        Choice = 3,

        /// <summary>
        ///     Sequence.
        /// </summary>
        Sequence = 4,

        /// <summary>
        ///     Element.
        /// </summary>
        Element = 5
    }
}
