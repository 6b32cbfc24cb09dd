/*
 * Records where a task sits within a suite, scenario and action, together with iteration counters
 * and an execution id string. Three constructors fill shrinking subsets of these. The full one
 * sets everything; the second leaves both iterations at 0; the third sets only action, scenario
 * and suite, leaving TaskDefinition and ActionExecutionId null. Every property except
 * ActionExecutionId is read-only once constructed.
 */
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    public class TaskLineage
    {
        public TaskLineage(BaseTaskDefinition task, string actionExecutionId, ActionDefinition action, int actionIteration, ScenarioDefinition scenario, int scenarioIteration, ScenarioSuiteDefinition suite)
        {
            TaskDefinition = task;
            ActionExecutionId = actionExecutionId;
            ActionDefinition = action;
            ActionIteration = actionIteration;
            ScenarioDefinition = scenario;
            ScenarioIteration = scenarioIteration;
            ScenarioSuiteDefinition = suite;
        }
        /// <summary>
        /// Omits both iteration numbers, so ScenarioIteration and ActionIteration stay 0. Readers
        /// cannot tell that from a real iteration of 0.
        /// </summary>
        public TaskLineage(BaseTaskDefinition task, string actionExecutionId, ActionDefinition action, ScenarioDefinition scenario, ScenarioSuiteDefinition suite)
        {
            TaskDefinition = task;
            ActionExecutionId = actionExecutionId;
            ActionDefinition = action;
            ScenarioDefinition = scenario;
            ScenarioSuiteDefinition = suite;
        }
        /// <summary>
        /// Describes an action rather than a task: TaskDefinition is null and both iterations are
        /// 0, so code reading TaskDefinition must allow for null.
        /// </summary>
        public TaskLineage(ActionDefinition action, ScenarioDefinition scenario, ScenarioSuiteDefinition suite)
        {
            ActionDefinition = action;
            ScenarioDefinition = scenario;
            ScenarioSuiteDefinition = suite;
        }

        public ScenarioSuiteDefinition ScenarioSuiteDefinition
        {
            get;
            private set;
        }

        public ScenarioDefinition ScenarioDefinition
        {
            get;
            private set;
        }
        public int ScenarioIteration
        {
            get;
            private set;
        }

        public ActionDefinition ActionDefinition
        {
            get;
            private set;
        }
        public int ActionIteration
        {
            get;
            private set;
        }
        public BaseTaskDefinition TaskDefinition
        {
            get;
            private set;
        }
        /// <summary>
        /// The only property with a public setter, so the execution id can be attached after
        /// construction. For example, an instance made with the three-argument constructor starts
        /// with null here.
        /// </summary>
        public string ActionExecutionId { get; set; }
    }
}
