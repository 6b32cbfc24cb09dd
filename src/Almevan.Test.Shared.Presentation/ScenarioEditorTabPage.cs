/*
 * Names the scenario editor's five tab pages, from documentation through execution.
 */
namespace Almevan.Test.Shared.Presentation
{
    public enum ScenarioEditorTabPage
    {
        Documentation, Configuration, FakeExecution, Validation, Execution
    }
}
