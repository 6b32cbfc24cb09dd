using System.ComponentModel;

namespace Almevan.Shared {

    /// <summary>
    /// Raised after a property of an entity changed: the old and new values, and whether the change
    /// will be applied to other data (propagated).
    /// </summary>
    public class DataChangedEventArgs : PropertyChangedEventArgs {

        public DataChangedEventArgs() : base(null) {
        }

        public DataChangedEventArgs(object entity, string propertyName, object oldValue, object newValue)
            : this(entity, propertyName, oldValue, newValue, false) {
        }

        public DataChangedEventArgs(object entity, string propertyName, object oldValue, object newValue, bool willAffectOtherData) : base(propertyName) {
            Entity = entity;
            OldValue = oldValue;
            NewValue = newValue;
            WillAffectOtherData = willAffectOtherData;
        }

        public object Entity { get; private set; }
        public object OldValue { get; private set; }
        public object NewValue { get; private set; }
        public bool WillAffectOtherData { get; private set; }
        public bool Cancelled { get; set; }
    }
}
