using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.Service
{
    /// <summary>
    /// The MessageTreeService interface.
    /// </summary>
    public interface IMessageTreeService
    {
        /// <summary>
        /// Creates the message tree.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="specificationDefinition">The specification definition to use.</param>
        /// <returns></returns>
        MessageTree CreateMessageTree(Message.Message message, SpecificationDefinition specificationDefinition);
    }
}
