/*
 * Contract that turns a string array into a MessageComparisonHL7Arguments instance.
 */
namespace Almevan.Conformance.Shared.Presentation.Command.MessageComparisonHL7
{
	public interface IMessageComparisonHL7ArgumentsParser
	{
		MessageComparisonHL7Arguments ParseArguments(string[] args);
	}
}
