/*
 * Package formats: NA as the default, specification definition, and its XML variant.
 */
namespace Almevan.Shared
{
    public enum PackageType
    {
        NA,
        SpecificationDefinition,
        SpecificationDefinitionXml,
    }
}
