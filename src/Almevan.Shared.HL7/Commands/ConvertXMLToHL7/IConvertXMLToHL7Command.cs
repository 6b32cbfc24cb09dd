/*
 * Declares no members of its own; it only extends ICommand.
 */
namespace Almevan.Shared.HL7.Commands.ConvertXMLToHL7
{
    public interface IConvertXMLToHL7Command : Almevan.Shared.Commands.ICommand
    {
    }
}
