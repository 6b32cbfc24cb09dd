using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7
{
    public interface IHL7MessageGeneratorConfiguration
    {
        /// <summary>
        /// Sets the number of messages to generate
        /// </summary>
        int GenerationNumber { get; set; }

        SpecificationDefinition SpecificationDefinition { get; set;}
        MessageGenerationOptions MessageGenerationOptions { get; set; }
        string FileEncoding { get; set; }

        /// <summary>
        /// Tells if the HL7 Message Generator tool could generate data on non-empty field.
        /// </summary>
        bool GenerateValueOnEmptyField { get; }
    }
}
