/*
 * Declares no members of its own; it only extends ICommand.
 */
namespace Almevan.Shared.HL7.Commands.DeIdentifyHL7
{
    public interface IDeIdentifyHL7Command : Almevan.Shared.Commands.ICommand
    {
    }
}
