using Almevan.Shared.HL7.Message;

namespace Almevan.Shared.HL7.Adapters
{
    public interface IHL7MessageWriterAdapter
    {
        /// <summary>
        /// Writes the HL7 message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <returns></returns>
        string WriteHL7Message(Message.Message message);
    }
}
