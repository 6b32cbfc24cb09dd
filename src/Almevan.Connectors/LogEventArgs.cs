/*
 * Event data for one log message: its log type, text and an exception, set together by the
 * three-argument constructor.
 */
namespace Almevan.Connectors
{
	using System;

	public class LogEventArgs : EventArgs
	{
		public LogEventArgs()
		{
		}

		public LogEventArgs(LogType logType, string message, Exception exception)
		{
			LogType = logType;
			Message = message;
			Exception = exception;
		}

		public LogType LogType { get; set; }

		public string Message { get; set; }

		public Exception Exception { get; set; }
	}
}
