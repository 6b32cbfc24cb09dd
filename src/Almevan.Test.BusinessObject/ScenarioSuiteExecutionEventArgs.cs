/*
 * Event data tying a scenario suite definition to one of its executions; both are set once in the
 * constructor.
 */
using System;

namespace Almevan.Test.BusinessObject
{
    public class ScenarioSuiteExecutionEventArgs : EventArgs
    {
        public ScenarioSuiteExecutionEventArgs(ScenarioSuiteDefinition scenarioSuiteDefinition, ScenarioSuiteExecution scenarioSuiteExecution)
        {
            ScenarioSuiteDefinition = scenarioSuiteDefinition;
            ScenarioSuiteExecution = scenarioSuiteExecution;
        }

        public ScenarioSuiteDefinition ScenarioSuiteDefinition { get; private set; }
        public ScenarioSuiteExecution ScenarioSuiteExecution { get; private set; }
    }
}
