/*
 * Four ways to fill a table-coded value: empty, profile default, the table id or a random value.
 */
namespace Almevan.Shared.HL7.MessageTemplateConfiguration
{
    public enum TableGeneratorType
    {
        Empty,
        ProfileDefaultValue,
        TableId,
        RandomValue
    }
}
