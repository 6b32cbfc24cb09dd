/*
 * Event data naming an action's definition and one of its executions, together with the scenario
 * and suite that contain it, all fixed once constructed.
 */
using System;

namespace Almevan.Test.BusinessObject
{
    public class ActionExecutionEventArgs : EventArgs
    {
        /// <summary>
        /// Stores the arguments as given; none is checked for null.
        /// </summary>
        public ActionExecutionEventArgs(ScenarioSuiteDefinition scenarioSuiteDefinition, ScenarioDefinition scenarioDefinition, ActionDefinition actionDefinition, ActionExecution actionExecution)
        {
            ScenarioSuiteDefinition = scenarioSuiteDefinition;
            ScenarioDefinition = scenarioDefinition;
            ActionDefinition = actionDefinition;
            ActionExecution = actionExecution;
        }

        public ScenarioSuiteDefinition ScenarioSuiteDefinition { get; private set; }
        public ScenarioDefinition ScenarioDefinition { get; private set; }
        public ActionDefinition ActionDefinition { get; private set; }
        public ActionExecution ActionExecution { get; private set; }

    }
}
