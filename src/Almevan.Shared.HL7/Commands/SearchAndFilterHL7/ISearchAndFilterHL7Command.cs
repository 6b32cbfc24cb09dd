/*
 * Declares no members of its own; it only extends ICommand.
 */
namespace Almevan.Shared.HL7.Commands.SearchAndFilterHL7
{
    public interface ISearchAndFilterHL7Command : Almevan.Shared.Commands.ICommand
    {
    }
}
