/*
 * A ConnectorException subtype for database utility failures, so catching ConnectorException also
 * catches it; its constructors forward to the base.
 */
using System;
using System.Security.Permissions;

namespace Almevan.Connectors
{
    public class DatabaseUtilException : ConnectorException
    {
        public DatabaseUtilException()
        {
        }

        public DatabaseUtilException(string message) : base(message)
        {
        }

        public DatabaseUtilException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
