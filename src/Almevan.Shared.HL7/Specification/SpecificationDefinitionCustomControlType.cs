/*
 * Selects the level custom controls belong to: the whole specification definition, a message, a
 * field or a table.
 */
namespace Almevan.Shared.HL7.Specification
{
    public enum SpecificationDefinitionCustomControlType
    {
        SpecificationDefinitionCustomControls,
        MessageCustomControls,
        FieldCustomControls,
        TableCustomControls
    }
}
