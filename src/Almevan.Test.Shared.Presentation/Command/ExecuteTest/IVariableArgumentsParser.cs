/*
 * Contract for parsing one argument string into VariableArguments.
 */
namespace Almevan.Test.Shared.Presentation.Command.ExecuteTest
{
    public interface IVariableArgumentsParser
    {
        VariableArguments ParseArguments(string arguments);
    }
}
