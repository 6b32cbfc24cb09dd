/*
 * Event data for a connector error: its type, a message and an exception, filled by the
 * three-argument constructor or the property setters.
 */
namespace Almevan.Connectors
{
	using System;

	public class ConnectorErrorEventArgs :
		EventArgs
	{
		public ConnectorErrorEventArgs()
		{
		}

		public ConnectorErrorEventArgs(ConnectorErrorType errorType, string message, Exception exception)
		{
			this.ErrorType = errorType;
			this.Message = message;
			this.Exception = exception;
		}

		public ConnectorErrorType ErrorType { get; set; }

		public string Message { get; set; }

		public Exception Exception { get; set; }
	}
}
