using System;

namespace Almevan.Shared
{
    /// <summary>
    /// Event arguments carrying the object the event is about.
    /// </summary>
    public class ObjectEventArgs : EventArgs
    {
        public ObjectEventArgs(object obj)
        {
            Object = obj;
        }

        public object Object { get; private set; }
    }
}
