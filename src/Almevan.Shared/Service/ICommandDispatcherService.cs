/*
 * Takes a raw argument array and dispatches it to a command.
 */
namespace Almevan.Shared.Service
{
    public interface ICommandDispatcherService
    {
        void DispatchCommand(string[] args);
    }
}
