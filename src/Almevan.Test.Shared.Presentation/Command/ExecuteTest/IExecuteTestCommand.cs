using Almevan.Shared.Commands;

namespace Almevan.Test.Shared.Presentation.Command.ExecuteTest
{
    /// <summary>
    /// The console command that runs a scenario suite (Execute-Test).
    /// </summary>
    public interface IExecuteTestCommand : ICommand
    {
    }
}
