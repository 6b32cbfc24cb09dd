/*
 * Event data for one scenario execution, carrying that execution with its scenario definition and
 * the containing suite, all set once in the constructor.
 */
using System;

namespace Almevan.Test.BusinessObject
{
    public class ScenarioExecutionEventArgs : EventArgs
    {
        /// <summary>
        /// Stores the values as given, null included.
        /// </summary>
        public ScenarioExecutionEventArgs(ScenarioSuiteDefinition scenarioSuiteDefinition, ScenarioDefinition scenarioDefinition, ScenarioExecution scenarioExecution)
        {
            ScenarioSuiteDefinition = scenarioSuiteDefinition;
            ScenarioDefinition = scenarioDefinition;
            ScenarioExecution = scenarioExecution;
        }
        
        public ScenarioSuiteDefinition ScenarioSuiteDefinition { get; private set; }
        public ScenarioDefinition ScenarioDefinition { get; private set; }
        public ScenarioExecution ScenarioExecution { get; private set; }
    }
}
