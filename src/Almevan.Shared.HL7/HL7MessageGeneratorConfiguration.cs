/*
 * Carries settings for message generation: a generation number that starts at 1, a specification,
 * generation options and a file encoding.
 */
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7
{
  public class HL7MessageGeneratorConfiguration : IHL7MessageGeneratorConfiguration
  {
    #region Constructors (1)

    public HL7MessageGeneratorConfiguration()
    {
      GenerationNumber = 1;      
    }

    #endregion Constructors

    #region Properties (3)

    public int GenerationNumber { get; set; }

    public SpecificationDefinition SpecificationDefinition { get; set; }

    public MessageGenerationOptions MessageGenerationOptions { get; set; }

    #endregion Properties

    #region Properties

    public string FileEncoding { get; set; }

    public bool GenerateValueOnEmptyField
    {
      get
      {
        // MessageGenerationOptions must be assigned before this is read, since the constructor
        // leaves it null and this getter dereferences it.
        return MessageGenerationOptions.GenerateValueOnEmptyFieldEnabled();
      }
    }

    #endregion
  }
}
