using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.Service
{
    /// <summary>
    /// The ConvertMessageToXMLService interface.
    /// </summary>
    public interface IConvertHL7ToXMLService
    {
        /// <summary>
        /// Converts an HL7 Message to XML.
        /// </summary>
        /// <param name="message">The HL7 message.</param>
        /// <param name="specificationDefinition">The specification definition to apply.</param>
        /// <returns>The XML string of the message.</returns>
        string ConvertToXml(Message.Message message, SpecificationDefinition specificationDefinition);
    }
}
