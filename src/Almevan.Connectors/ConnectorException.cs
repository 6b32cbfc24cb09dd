/*
 * Exception type for connector failures; its constructors pass the message and inner exception
 * straight to Exception.
 */
using System;

namespace Almevan.Connectors
{
	public class ConnectorException : Exception
	{
		public ConnectorException()
		{
		}

		public ConnectorException(string message)
			: base(message)
		{
		}

		public ConnectorException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
