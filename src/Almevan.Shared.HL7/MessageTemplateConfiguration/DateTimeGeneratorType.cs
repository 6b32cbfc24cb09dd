/*
 * Ways to fill a date/time value: leave it empty, use the profile default or use a random value.
 */
namespace Almevan.Shared.HL7.MessageTemplateConfiguration
{
    public enum DateTimeGeneratorType
    {
        Empty,
        ProfileDefaultValue,
        RandomValue
    }
}
