/*
 * Contract for turning a raw command-line argument array into an ExecuteTestArguments object.
 */
namespace Almevan.Test.Shared.Presentation.Command.ExecuteTest
{
    public interface IExecuteTestArgumentsParser
    {
        ExecuteTestArguments ParseArguments(string[] args);
    }
}
