/*
 * Declares no members of its own; it only extends ICommand.
 */
namespace Almevan.Shared.HL7.Commands.ConvertHL7ToXML
{
    public interface IConvertHL7ToXMLCommand : Almevan.Shared.Commands.ICommand
    {
    }
}
