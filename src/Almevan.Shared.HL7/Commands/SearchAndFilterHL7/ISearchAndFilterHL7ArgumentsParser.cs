/*
 * Contract that turns a raw command-line argument array into SearchAndFilterHL7Arguments.
 */
namespace Almevan.Shared.HL7.Commands.SearchAndFilterHL7
{
    public interface ISearchAndFilterHL7ArgumentsParser
    {
        SearchAndFilterHL7Arguments ParseArguments(string[] args);
    }
}
