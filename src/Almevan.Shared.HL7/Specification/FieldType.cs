namespace Almevan.Shared.HL7.Specification
{
    public enum FieldType
    {
        Field,
        Component,
        SubComponent,
        DataType,
        SubField,
        SegmentField,
        ReferencedField,
        /// <summary>
        /// These aliases share values 0, 1 and 2 with Field, Component and SubComponent, so each
        /// pair compares equal.
        /// </summary>
        MAIN_FIELD = Field,
        REGULAR_FIELD = Component,
        SUB_FIELD = SubComponent
    }
}
