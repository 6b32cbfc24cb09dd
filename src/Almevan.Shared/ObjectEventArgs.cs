using System;

namespace Almevan.Shared
{
    /// <summary>
    /// Event arguments carrying the object the event is about.
    /// </summary>
    public class ObjectEventArgs : EventArgs
    {
        /// <summary>
        /// Arguments without an object.
        /// </summary>
        public static new readonly ObjectEventArgs Empty = new ObjectEventArgs(null);

        public ObjectEventArgs(object obj)
        {
            Object = obj;
        }

        public object Object { get; private set; }
    }
}
