/*
 * Kinds of custom template, with NA as the default zero member.
 */
namespace Almevan.Shared
{
    public enum CustomTemplateType
    {
        NA,
        SpecificationDefinition,
        TableLibrary
    }
}
