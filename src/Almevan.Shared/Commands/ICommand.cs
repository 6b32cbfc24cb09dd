/*
 * Describes a named command that runs on string arguments and can return its own help text.
 */
namespace Almevan.Shared.Commands
{
    public interface ICommand
    {
        string Name { get; }

        void Execute(string[] args);

        string GetHelp();
    }
}
