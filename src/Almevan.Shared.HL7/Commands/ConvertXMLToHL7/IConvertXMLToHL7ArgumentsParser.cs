/*
 * Contract that turns a raw command-line argument array into ConvertXMLToHL7Arguments.
 */
namespace Almevan.Shared.HL7.Commands.ConvertXMLToHL7
{
    public interface IConvertXMLToHL7ArgumentsParser
    {
        ConvertXMLToHL7Arguments ParseArguments(string[] args);
    }
}
