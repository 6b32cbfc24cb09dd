using Xunit;

namespace Almevan.Tests
{
    /// <summary>
    /// Tests that run a program's forms: alone, since closing a main form exits the application's message loops.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class FormsCollection
    {
        public const string Name = "Forms (one message loop at a time)";
    }
}
