// Stands in for Telerik WinControls (no registry serves it): the element property identifiers and their change event.
using System;

namespace Telerik.WinControls
{
    /// <summary>
    /// Identifies a property of an element; values are held per element and can be reset.
    /// </summary>
    public class RadProperty
    {
        #region Constructor

        private RadProperty(string name, Type propertyType, Type ownerType, object defaultValue)
        {
            Name = name;
            PropertyType = propertyType;
            OwnerType = ownerType;
            DefaultValue = defaultValue;
        }

        #endregion

        #region Properties

        /// <summary>The property name.</summary>
        public string Name { get; private set; }

        /// <summary>The value type.</summary>
        public Type PropertyType { get; private set; }

        /// <summary>The type that declares the property.</summary>
        public Type OwnerType { get; private set; }

        /// <summary>The value an element has until one is set.</summary>
        public object DefaultValue { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Declares a property.
        /// </summary>
        public static RadProperty Register(string name, Type propertyType, Type ownerType, object defaultValue)
        {
            return new RadProperty(name, propertyType, ownerType, defaultValue);
        }

        public override string ToString()
        {
            return Name;
        }

        #endregion
    }

    /// <summary>
    /// Data of a change of an element property.
    /// </summary>
    public class RadPropertyChangedEventArgs : EventArgs
    {
        public RadPropertyChangedEventArgs(RadProperty property, object oldValue, object newValue)
        {
            Property = property;
            OldValue = oldValue;
            NewValue = newValue;
        }

        /// <summary>The property that changed.</summary>
        public RadProperty Property { get; private set; }

        /// <summary>The value before the change.</summary>
        public object OldValue { get; private set; }

        /// <summary>The value after the change.</summary>
        public object NewValue { get; private set; }
    }

    public delegate void RadPropertyChangedEventHandler(object sender, RadPropertyChangedEventArgs e);
}
