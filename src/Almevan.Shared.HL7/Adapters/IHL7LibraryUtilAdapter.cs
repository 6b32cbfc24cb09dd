using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.Adapters
{
    /// <summary>
    /// The HL7 library util adapter interface.
    /// </summary>
    public interface IHL7LibraryUtilAdapter
    {
        /// <summary>
        /// Gets the HL7 specification data model.
        /// </summary>
        /// <param name="specificationId">
        /// The specification id.
        /// </param>
        SpecificationDefinition GetSpecificationDefinitionFromId(string specificationId);
        /// <summary>
        /// Gets the HL7 specification data model from specification file path.
        /// </summary>
        /// <param name="specificationPath">
        /// The Specification path.
        /// </param>
        SpecificationDefinition GetSpecificationDefinitionFromPath(string specificationPath);
    }
}
