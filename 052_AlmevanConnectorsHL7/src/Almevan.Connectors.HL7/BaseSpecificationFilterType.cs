namespace Almevan.Connectors.HL7
{
    public enum BaseSpecificationFilterType
    {
        Message, Segment, DataType, Table, Entity, Field, MessageStructId, Simple, SpecificationSource, TableValue, Validation_Table
    }
}
