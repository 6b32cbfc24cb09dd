/*
 * Enumerates execution states, distinguishing plain, execution and validation failures.
 */
namespace Almevan.Test.BusinessObject
{
	public enum ExecutionStatus
	{
		NotStarted,
		Running,
		Succeeded,
		Failed,
		Skipped,
		Stopped,
		ExecutionFailed,
		ValidationFailed
	}

}
