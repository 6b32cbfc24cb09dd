/*
 * Chooses which elements a message template generates: required, all, or all mandatory.
 */
namespace Almevan.Shared.HL7.MessageTemplateConfiguration
{
    public enum ElementsToGenerate
    {
        Required,
        All,
        AllMandatory
    }
}
