/*
 * Snapshot of an execution's state: whether it is running, its ExecutionStatus and error text, all
 * fixed by the constructor because the setters are private.
 */
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    public class RunningStatus
    {
        public RunningStatus(bool isRunning, ExecutionStatus status, string executionError)
        {
            IsRunning = isRunning;
            Status = status;
            ExecutionError = executionError;
        }

        public bool IsRunning { get; private set; }
        public ExecutionStatus Status { get; private set; }
        public string ExecutionError { get; private set; }
    }
}
