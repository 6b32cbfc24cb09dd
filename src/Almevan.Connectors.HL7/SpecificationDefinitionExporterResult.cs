/*
 * The result of an export, which carries no data.
 */
namespace Almevan.Connectors.HL7 
{
    public class SpecificationDefinitionExporterResult
    {
        public SpecificationDefinitionExporterResult()
        {
        }
    }
}
