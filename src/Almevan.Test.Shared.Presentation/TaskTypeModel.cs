/*
 * Wraps an optional task definition with its action, scenario suite and read-only flag, so callers
 * can read the task's element type and fetch it as a concrete definition type.
 */
using Almevan.Server.Interface;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    public class TaskTypeModel
    {
        private BaseTaskDefinition _task;

        public TaskTypeModel()
        {
        }

        public TaskTypeModel(BaseTaskDefinition task, ActionDefinition action, ScenarioSuiteDefinition scenarioSuite, bool isReadOnly)
        {
            _task = task;
            IsReadOnly = isReadOnly;
            Action = action;
            ScenarioSuite = scenarioSuite;
        }

        public bool IsReadOnly { get; set; }

        public ActionDefinition Action { get; set; }

        public ScenarioSuiteDefinition ScenarioSuite { get; private set; }

        public bool ContainsTask
        {
            get { return _task != null; }
        }

        public TestElementType TaskType
        {
            get
            {
                // With no task held, the type falls back to MLLPTask, so an empty model reports
                // MLLPTask instead of failing.
                if (!ContainsTask)
                {
                    return TestElementType.MLLPTask;
                }

                return _task.Type;
            }
        }

        public T GetObjectFromModel<T>() where T : BaseTaskDefinition
        {
            // Yields null when no task is held or the task is not a T, since the as cast does not
            // throw.
            return _task as T;
        }

        public void UpdateTask(BaseTaskDefinition task)
        {
            // Passing null empties the model, making ContainsTask false.
            _task = task;
        }
    }
}
