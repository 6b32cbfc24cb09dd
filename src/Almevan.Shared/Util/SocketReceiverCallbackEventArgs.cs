using System;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// End of the reception of a socket receiver, with its callback object.
    /// </summary>
    public class SocketReceiverCallbackEventArgs : EventArgs
    {
        public SocketReceiverCallbackEventArgs()
        {
        }

        public SocketReceiverCallbackEventArgs(object callback)
        {
            Callback = callback;
        }

        public object Callback { get; set; }
    }
}
