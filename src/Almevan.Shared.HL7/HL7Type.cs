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
        DataTypeComponent,
        /// <summary>
        /// Segment type (image key of the segment nodes).
        /// </summary>
        SEGMENT,
        /// <summary>
        /// Field type (image key of the field nodes).
        /// </summary>
        FIELD,
        /// <summary>
        /// Component type (image key of the component nodes).
        /// </summary>
        COMPONENT,
        /// <summary>
        /// SubComponent type (image key of the sub-component nodes).
        /// </summary>
        SUBCOMPONENT
    }
}
