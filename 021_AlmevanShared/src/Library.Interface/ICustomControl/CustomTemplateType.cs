namespace Almevan.Shared
{
    public enum CustomTemplateType
    {
        NA,
        SpecificationDefinition,
        TableLibrary,
        Column,
        ConformanceProfile,
        HL7Profile,
        Profile,
        Specification
    }
}
