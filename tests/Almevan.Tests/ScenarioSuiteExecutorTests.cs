using System.Linq;
using Almevan.Shared;
using Almevan.Test.BusinessObject;
using Almevan.Test.Shared.Presentation;
using Xunit;

namespace Almevan.Tests
{
    /// <summary>
    /// The Execute-Test job of the test tool: a scenario suite's task run by the scenario suite executor.
    /// </summary>
    public class ScenarioSuiteExecutorTests
    {
        [Fact]
        public void RunTask_JavascriptTask_KeepsTheValueTheScriptCallsBackWith()
        {
            var suite = new ScenarioSuiteDefinition { Name = "Suite" };
            var scenario = new ScenarioDefinition { Name = "Scenario" };
            var action = new ActionDefinition { Name = "Action" };
            var task = new JavascriptTaskDefinition { Name = "Task", JsScript = new JsScript { Script = "callback('ADT^A01 sent');" } };

            new ScenarioSuiteExecutor().RunTask(suite, scenario, action, task);

            Assert.Equal("ADT^A01 sent", task.TaskExecutions.Last().Result);
        }
    }
}
