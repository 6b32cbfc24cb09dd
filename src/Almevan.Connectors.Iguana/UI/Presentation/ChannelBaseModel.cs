using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Presentation model of a channel source or destination, bound in the channel source/destination controls.
    /// </summary>
    public abstract class ChannelBaseModel : INotifyPropertyChanged
    {
        #region Constants

        public static string PROPERTY_EMPHASIZE_PROPERTIES = "EmphasizeProperties";

        #endregion

        #region Fields

        private HashSet<ChannelPropertyType> _emphasizeProperties;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets whether the model is the source of its channel.
        /// </summary>
        public abstract bool IsSourceChannel { get; }

        /// <summary>
        /// Gets whether the model is the destination of its channel.
        /// </summary>
        public abstract bool IsDestinationChannel { get; }

        /// <summary>
        /// Gets the channel property types shown by the model.
        /// </summary>
        public abstract HashSet<ChannelPropertyType> Properties { get; }

        /// <summary>
        /// Gets or sets the channel properties to be emphasized. The rest is grayed-out; when empty, all are normal.
        /// </summary>
        public HashSet<ChannelPropertyType> EmphasizeProperties
        {
            get { return _emphasizeProperties ?? (_emphasizeProperties = new HashSet<ChannelPropertyType>()); }
            set
            {
                _emphasizeProperties = value;
                OnPropertyChanged(PROPERTY_EMPHASIZE_PROPERTIES);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the domain object (channel source or destination) that holds the model values.
        /// </summary>
        public abstract object GetObjectFromModel();

        /// <summary>
        /// Notifies about a property value change.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Writes a value that differs from the current one through the setter and notifies about the change.
        /// </summary>
        protected void SetValue<T>(T currentValue, T value, Action<T> setter, string propertyName)
        {
            if (!EqualityComparer<T>.Default.Equals(value, currentValue))
            {
                setter(value);
                OnPropertyChanged(propertyName);
            }
        }

        #endregion
    }
}
