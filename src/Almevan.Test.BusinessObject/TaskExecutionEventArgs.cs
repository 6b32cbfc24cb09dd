/*
 * Bundles the suite, scenario, action, task definition and task execution involved in a
 * task-execution event, so that handlers receive the whole chain in one object.
 */
using System;

namespace Almevan.Test.BusinessObject
{
public class TaskExecutionEventArgs : EventArgs
{
    /// <summary>
    /// All five references are stored as given, and the private setters keep them fixed after
    /// construction.
    /// </summary>
    public TaskExecutionEventArgs(ScenarioSuiteDefinition scenarioSuiteDefinition, ScenarioDefinition scenarioDefinition, ActionDefinition actionDefinition, BaseTaskDefinition taskDefinition, BaseTaskExecution taskExecution)
    {
        ScenarioSuiteDefinition = scenarioSuiteDefinition;
        ScenarioDefinition = scenarioDefinition;
        ActionDefinition = actionDefinition;
        TaskDefinition = taskDefinition;
        TaskExecution = taskExecution;
    }

    public ScenarioSuiteDefinition ScenarioSuiteDefinition { get; private set; }
    public ScenarioDefinition ScenarioDefinition { get; private set; }
    public ActionDefinition ActionDefinition { get; private set; }
    public BaseTaskDefinition TaskDefinition { get; private set; }
    public BaseTaskExecution TaskExecution { get; private set; }
}
}
