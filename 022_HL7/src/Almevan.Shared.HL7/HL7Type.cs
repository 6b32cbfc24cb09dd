namespace Almevan.Shared.HL7
{
    /// <summary>
    /// Represents a HL7 element type.
    /// </summary>
    public enum HL7Type
    {
        /// <summary>
        /// Message type.
        /// </summary>
        Message,
        /// <summary>
        /// Segment type.
        /// </summary>
        Segment,
        /// <summary>
        /// SegmentGroup type.
        /// </summary>
        SegmentGroup,
        /// <summary>
        /// Field type.
        /// </summary>
        Field,
        /// <summary>
        /// Component type.
        /// </summary>
        Component,
        /// <summary>
        /// SubComponent type.
        /// </summary>
        SubComponent,
        /// <summary>
        /// Table type.
        /// </summary>
        Table,
        /// <summary>
        /// TableEntry type.
        /// </summary>
        TableEntry,
        /// <summary>
        /// DataType type.
        /// </summary>
        DataType,
        /// <summary>
        /// DataTypeComponent type.
        /// </summary>
        DataTypeComponent
    }
}
