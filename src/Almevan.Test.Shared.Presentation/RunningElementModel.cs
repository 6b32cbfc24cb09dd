/*
 * Tracks the live execution state of suite, scenario, action and task definitions in one
 * process-wide list, so a display can ask how any element is doing while a run is in progress.
 * Each entry is keyed by the four definitions together, with deeper levels left null for coarser
 * elements. ReplaceRunningElement creates or updates the entry for a key. GetRunningStatus returns
 * that entry's live status if it exists; otherwise it falls back to the verdicts already recorded
 * on the definitions. ClearRunningElements empties the list between runs.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Instances are created only through ReplaceRunningElement, and only the static list holds
    /// them; callers read them back as RunningStatus values.
    /// </summary>
    public class RunningElementModel
    {
        private static readonly object _padLock = new object();
        /// <summary>
        /// Created lazily by RunningElements; it stays null until the first element is added or
        /// looked up.
        /// </summary>
        private static List<RunningElementModel> _runningElements;

        private RunningElementModel(ScenarioSuiteDefinition scenarioSuiteDefinition, ScenarioDefinition scenarioDefinition,
            ActionDefinition actionDefinition, BaseTaskDefinition taskDefinition, ExecutionStatus status, string executionError)
        {
            ScenarioSuiteDefinition = scenarioSuiteDefinition;
            ScenarioDefinition = scenarioDefinition;
            ActionDefinition = actionDefinition;
            TaskDefinition = taskDefinition;
            Status = status;
            ExecutionError = executionError;
        }

        /// <summary>
        /// Uses double-checked locking, so concurrent first callers share a single list instance.
        /// </summary>
        private static List<RunningElementModel> RunningElements
        {
            get
            {
                if (_runningElements == null)
                {
                    lock (_padLock)
                    {
                        if (_runningElements == null)
                        {
                            _runningElements = new List<RunningElementModel>();
                        }
                    }
                }

                return _runningElements;
            }
        }

        public ScenarioSuiteDefinition ScenarioSuiteDefinition { get; private set; }
        public ScenarioDefinition ScenarioDefinition { get; private set; }
        public ActionDefinition ActionDefinition { get; private set; }
        public BaseTaskDefinition TaskDefinition { get; private set; }
        public ExecutionStatus Status { get; private set; }
        public string ExecutionError { get; private set; }

        /// <summary>
        /// If the list was never created, this does nothing, and it does not create the list.
        /// </summary>
        public static void ClearRunningElements()
        {
            if (_runningElements != null)
            {
                lock (_padLock)
                {
                    _runningElements.Clear();
                }
            }
        }

        /// <summary>
        /// The coarser overloads pass null for every deeper level, so a suite-level entry has a
        /// null scenario, action and task.
        /// </summary>
        public static void ReplaceRunningElement(ScenarioSuiteDefinition scenarioSuiteDefinition, ExecutionStatus status, string executionError)
        {
            ReplaceRunningElement(scenarioSuiteDefinition, null, status, executionError);
        }

        public static void ReplaceRunningElement(ScenarioSuiteDefinition scenarioSuiteDefinition, ScenarioDefinition scenarioDefinition, ExecutionStatus status, string executionError)
        {
            ReplaceRunningElement(scenarioSuiteDefinition, scenarioDefinition, null, status, executionError);
        }

        public static void ReplaceRunningElement(ScenarioSuiteDefinition scenarioSuiteDefinition, ScenarioDefinition scenarioDefinition,
            ActionDefinition actionDefinition, ExecutionStatus status, string executionError)
        {
            ReplaceRunningElement(scenarioSuiteDefinition, scenarioDefinition, actionDefinition, null, status, executionError);
        }

        /// <summary>
        /// Looks up an entry with the same four definitions; if one exists, only its status and
        /// error are overwritten, otherwise a new entry is added.
        /// </summary>
        public static void ReplaceRunningElement(ScenarioSuiteDefinition scenarioSuiteDefinition, ScenarioDefinition scenarioDefinition,
            ActionDefinition actionDefinition, BaseTaskDefinition taskDefinition, ExecutionStatus status, string executionError)
        {
            var existingRunning = GetExistingRunningElement(scenarioSuiteDefinition, scenarioDefinition, actionDefinition, taskDefinition);
            if (existingRunning != null)
            {
                lock (_padLock)
                {
                    existingRunning.Status = status;
                    existingRunning.ExecutionError = executionError;
                }
            }
            else
            {
                lock (_padLock)
                {
                    RunningElements.Add(new RunningElementModel(scenarioSuiteDefinition, scenarioDefinition,
                        actionDefinition, taskDefinition, status, executionError));
                }
            }
        }

        /// <summary>
        /// A live entry wins and is flagged true. Without one, the status comes from the deepest
        /// non-null level only, and there is no fallback to a parent level: if a task is given but
        /// has no task executions, the result is NotStarted even when the action has executions.
        /// Verdicts are folded with GetStatusDisplayPriority, starting from NotStarted.
        /// </summary>
        public static RunningStatus GetRunningStatus(ScenarioSuiteDefinition scenarioSuiteDefinition, ScenarioDefinition scenarioDefinition,
            ActionDefinition actionDefinition, BaseTaskDefinition taskDefinition)
        {
            var task = GetExistingRunningElement(scenarioSuiteDefinition, scenarioDefinition, actionDefinition, taskDefinition);
            if (task != null)
            {
                return new RunningStatus(true, task.Status, task.ExecutionError);
            }

            var status = ExecutionStatus.NotStarted;
            if (scenarioSuiteDefinition != null)
            {
                if (scenarioDefinition != null)
                {
                    if (actionDefinition != null)
                    {
                        if (taskDefinition != null)
                        {
                            if (taskDefinition.ContainsTaskExecution)
                            {
                                status = taskDefinition.TaskExecutions.Aggregate(ExecutionStatus.NotStarted,
                                    (x, y) => ExecutionStatusUtil.GetStatusDisplayPriority(x, y.Verdict));
                            }
                        }
                        else if (actionDefinition.ContainsActionExecution)
                        {
                            status = actionDefinition.ActionExecutions.Aggregate(ExecutionStatus.NotStarted,
                                (x, y) => ExecutionStatusUtil.GetStatusDisplayPriority(x, y.Verdict));
                        }
                    }
                    else if (scenarioDefinition.ContainsScenarioExecution)
                    {
                        status = scenarioDefinition.ScenarioExecutions.Aggregate(ExecutionStatus.NotStarted,
                            (x, y) => ExecutionStatusUtil.GetStatusDisplayPriority(x, y.Verdict));
                    }
                }
                else if (scenarioSuiteDefinition.ContainsScenarioSuiteExecution)
                {
                    status = scenarioSuiteDefinition.ScenarioSuiteExecutions.Aggregate(ExecutionStatus.NotStarted,
                        (x, y) => ExecutionStatusUtil.GetStatusDisplayPriority(x, y.Verdict));
                }
            }

            // A status derived from stored executions is flagged false and carries an empty error
            // text.
            return new RunningStatus(false, status, string.Empty);
        }

        /// <summary>
        /// Matches all four definitions with ==, so passing (suite, null, null, null) finds only
        /// the suite-level entry and never a scenario or task entry under that suite.
        /// </summary>
        private static RunningElementModel GetExistingRunningElement(ScenarioSuiteDefinition scenarioSuite, ScenarioDefinition scenario,
            ActionDefinition action, BaseTaskDefinition task)
        {
            lock (_padLock)
            {
                return RunningElements.FirstOrDefault(entry => entry.ScenarioSuiteDefinition == scenarioSuite &&
                    entry.ScenarioDefinition == scenario && entry.ActionDefinition == action && entry.TaskDefinition == task);
            }
        }
    }
}
