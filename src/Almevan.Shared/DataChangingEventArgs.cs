/*
 * Event data for a pending property change that carries the changed entity with its old and new
 * values. Only Cancel has a public setter, so a handler can set it for the raising code to read
 * back.
 */
using System.ComponentModel;

namespace Almevan.Shared {

    public class DataChangingEventArgs : PropertyChangingEventArgs {

        public DataChangingEventArgs(object entity, string propertyName, object oldValue, object newValue) : base(propertyName) {
            Entity = entity;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object Entity { get; private set; }
        public object OldValue { get; private set; }
        public object NewValue { get; private set; }
        public bool Cancel { get; set; }
    }
}
