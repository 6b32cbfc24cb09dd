using System;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// Error of a socket receiver, with the callback object of the receiver.
    /// </summary>
    public class SocketReceiverErrorEventArgs : EventArgs
    {
        public SocketReceiverErrorEventArgs()
        {
        }

        public SocketReceiverErrorEventArgs(SocketReceiverException exception, object callback)
        {
            Exception = exception;
            Callback = callback;
        }

        public SocketReceiverException Exception { get; set; }

        public object Callback { get; set; }
    }
}
