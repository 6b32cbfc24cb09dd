/*
 * Five ways to fill a string value, from empty through the element's name or position to a random
 * value.
 */
namespace Almevan.Shared.HL7.MessageTemplateConfiguration
{
    public enum StringGeneratorType
    {
        Empty,
        ProfileDefaultValue,
        ElementName,
        ElementPosition,
        RandomValue
    }
}
