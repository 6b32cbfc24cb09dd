namespace Almevan.Connectors.HL7
{
    public enum BaseSpecificationFilterType
    {
        Message, Segment, DataType, Table
    }
}
