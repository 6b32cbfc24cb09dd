/*
 * Declares a command interface that only extends ICommand and adds no members.
 */
using Almevan.Shared.Commands;

namespace Almevan.Conformance.Shared.Presentation.Command.MessageComparisonHL7 {
    public interface IMessageComparisonHL7Command : ICommand {
    }
}
