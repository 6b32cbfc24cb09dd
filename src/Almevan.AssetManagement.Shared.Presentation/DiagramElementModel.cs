/*
 * Name, DisplayName and Description change only through SetValue, which raises PropertyChanging
 * with a cancellable DataChangingEventArgs, then stores the value through the setter and raises
 * PropertyChanged unless a handler cancelled. Derived classes route their own setters through
 * SetValue too.
 */
using System;
using System.ComponentModel;
using Almevan.Shared;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// Editable model of a named element of a diagram (an item or a dataflow).
    /// A change is first announced with a <see cref="DataChangingEventArgs"/> (a handler may refuse it), then made and notified.
    /// </summary>
    public abstract class DiagramElementModel : INotifyPropertyChanging, INotifyPropertyChanged
    {
        #region Constants

        public const string PROPERTY_NAME = "Name";
        public const string PROPERTY_DISPLAY_NAME = "DisplayName";
        public const string PROPERTY_DESCRIPTION = "Description";

        #endregion

        #region Fields

        /// <summary>
        /// Written directly, as a constructor does, these fields change without either event.
        /// </summary>
        protected string _name;
        protected string _displayName;
        protected string _description;

        #endregion

        #region Events

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Id, Uid and LastModifiedDate are plain auto-properties, so changing them raises neither
        /// event.
        /// </summary>
        public string Id { get; set; }

        public string Uid { get; set; }

        public string Name
        {
            get { return _name; }
            set { SetValue(PROPERTY_NAME, _name, value, v => _name = v); }
        }

        public string DisplayName
        {
            get { return _displayName; }
            set { SetValue(PROPERTY_DISPLAY_NAME, _displayName, value, v => _displayName = v); }
        }

        public string Description
        {
            get { return _description; }
            set { SetValue(PROPERTY_DESCRIPTION, _description, value, v => _description = v); }
        }

        public DateTime LastModifiedDate { get; set; }

        #endregion

        #region Methods

        protected void SetValue<T>(string propertyName, T oldValue, T newValue, Action<T> setter)
        {
            // Static object.Equals treats two nulls as equal and compares strings by value, so
            // assigning the current value again raises no event.
            if (Equals(oldValue, newValue))
            {
                return;
            }

            var changing = new DataChangingEventArgs(this, propertyName, oldValue, newValue);
            if (PropertyChanging != null)
            {
                PropertyChanging(this, changing);
            }

            // Cancel is read only after every handler has run; when set, the field keeps its old
            // value and PropertyChanged is not raised.
            if (!changing.Cancel)
            {
                setter(newValue);
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion
    }
}
