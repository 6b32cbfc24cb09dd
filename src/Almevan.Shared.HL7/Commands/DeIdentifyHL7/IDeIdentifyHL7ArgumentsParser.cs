/*
 * Contract that turns a raw command-line argument array into DeIdentifyHL7Arguments.
 */
namespace Almevan.Shared.HL7.Commands.DeIdentifyHL7
{
    public interface IDeIdentifyHL7ArgumentsParser
    {
        DeIdentifyHL7Arguments ParseArguments(string[] args);
    }
}
