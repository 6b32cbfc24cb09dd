/*
 * Carries the pieces of one variable assignment as the parser splits them out: name, index,
 * property and value.
 */
namespace Almevan.Test.Shared.Presentation.Command.ExecuteTest
{
    public class VariableArguments
    {
        public string GeneratorName { get; set; }
        public int VariableIndex { get; set; }
        public string PropertyName { get; set; }
        public string Value { get; set; }
    }
}
