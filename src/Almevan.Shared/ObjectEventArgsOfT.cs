using System;

namespace Almevan.Shared
{
    /// <summary>
    /// Event arguments carrying the typed object the event is about.
    /// </summary>
    public class ObjectEventArgs<T> : EventArgs
    {
        public ObjectEventArgs(T obj)
        {
            Object = obj;
        }

        public T Object { get; private set; }
    }
}
