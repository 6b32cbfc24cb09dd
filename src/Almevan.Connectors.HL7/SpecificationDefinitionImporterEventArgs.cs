/*
 * Event data for a finished import, holding its result; the parameterless constructor leaves
 * Result null.
 */
namespace Almevan.Connectors.HL7 
{
    public class SpecificationDefinitionImporterEventArgs : System.EventArgs
    {
        public SpecificationDefinitionImporterEventArgs()
        {
        }

        public SpecificationDefinitionImporterEventArgs(SpecificationDefinitionImporterResult result)
        {
            Result = result;
        }


        public SpecificationDefinitionImporterResult Result { get; set; }
    }
}
