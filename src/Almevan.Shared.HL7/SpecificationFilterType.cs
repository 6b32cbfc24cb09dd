/*
 * What a specification filter targets: message, segment, data type or table.
 */
namespace Almevan.Shared.HL7
{
    public enum SpecificationFilterType
    {
        Message,
        Segment,
        DataType,
        Table
    }
}
