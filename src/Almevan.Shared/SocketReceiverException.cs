using System;

namespace Almevan.Shared
{
    /// <summary>
    /// Error of a socket receiver listening on a host and port: what went wrong (ErrorType) and why.
    /// </summary>
    public class SocketReceiverException : Exception
    {
        public SocketReceiverException(string message, Exception innerException, string host, int port, SocketReceiverErrorType errorType)
            : base(message, innerException)
        {
            Host = host;
            Port = port;
            ErrorType = errorType;
        }

        public string Host { get; private set; }

        public int Port { get; private set; }

        public SocketReceiverErrorType ErrorType { get; private set; }
    }
}
