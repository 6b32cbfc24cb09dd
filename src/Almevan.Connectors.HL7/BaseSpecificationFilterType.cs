namespace Almevan.Connectors.HL7
{
    public enum BaseSpecificationFilterType
    {
        Message, Segment, DataType, Table, Entity, Field, Simple, SpecificationSource,
        // The connectors' names for the message and table filters.
        MessageStructId = Message, TableValue = Table, Validation_Table = Table
    }
}
