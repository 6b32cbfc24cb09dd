/*
 * Carries the settings for generating messages: a generation number and the specification document
 * and definition to use, with the number's property name kept as a constant.
 */
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class MessageGeneratorModel
    {
        #region Fields (1)

        public const string GENERATION_NUMBER_PROPERTY = "GenerationNumber";

        #endregion Fields

        #region Properties (3)

        public int GenerationNumber { get; set; }

        public LibraryDocument SpecificationDocument { get; set; }

        public SpecificationDefinition SpecificationDefinition { get; set; }
        #endregion Properties
    }
}
