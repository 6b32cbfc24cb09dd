/*
 * The outcome of an import: the imported specification, which is null when the parameterless
 * constructor is used.
 */
namespace Almevan.Connectors.HL7 
{
    public class SpecificationDefinitionImporterResult
    {
        public SpecificationDefinitionImporterResult()
        {
        }

        public SpecificationDefinitionImporterResult(BaseSpecificationDefinition specificationDefinition)
        {
            SpecificationDefinition = specificationDefinition;
        }

        public BaseSpecificationDefinition SpecificationDefinition { get; set; }
    }
}
