/*
 * Contract for turning raw command-line tokens into DeIdentifyXmlArguments, implemented by
 * DeIdentifyXmlArgumentsParser.
 */
namespace Almevan.Shared.Xml.Commands.DeIdentifyXml
{
    public interface IDeIdentifyXmlArgumentsParser
    {
        DeIdentifyXmlArguments ParseArguments(
            string[] args
        );
    }
}
