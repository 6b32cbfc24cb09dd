/*
 * Contract that turns a raw command-line argument array into ConvertHL7ToXMLArguments.
 */
namespace Almevan.Shared.HL7.Commands.ConvertHL7ToXML
{
    public interface IConvertHL7ToXMLArgumentsParser
    {
        ConvertHL7ToXMLArguments ParseArguments(string[] args);
    }
}
