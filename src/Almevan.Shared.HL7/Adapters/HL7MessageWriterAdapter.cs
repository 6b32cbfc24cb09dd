using Almevan.Shared.HL7.Message;

namespace Almevan.Shared.HL7.Adapters
{
	/// <summary>
	/// Adapter for Almevan.Shared.HL7.Message.HL7MessageWriter, extracted to interface to facilitate unit testing
	/// </summary>
	public class HL7MessageWriterAdapter : IHL7MessageWriterAdapter
	{
		public string WriteHL7Message(Message.Message message)
		{
			return HL7MessageWriter.WriteHL7Message(message);
		}
	}
}
