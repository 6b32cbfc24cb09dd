using System;
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Base of the models of the library manager's grids: a change is first announced (and may be refused
    /// through <see cref="DataChangingEventArgs.Cancel"/>), then made and notified.
    /// </summary>
    public abstract class LibraryEntryModel : INotifyPropertyChanging, INotifyPropertyChanged
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LibraryEntryModel"/> class.
        /// </summary>
        /// <param name="isReadOnly">if set to <c>true</c> the entry cannot be changed.</param>
        protected LibraryEntryModel(bool isReadOnly)
        {
            IsReadOnly = isReadOnly;
        }

        #endregion

        #region Properties

        public bool IsReadOnly { get; set; }

        #endregion

        #region Events

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Changes a value unless the entry is read-only or a handler of <see cref="PropertyChanging"/> refuses it.
        /// </summary>
        protected void SetValue<T>(string propertyName, T oldValue, T newValue, Action<T> setter)
        {
            if (IsReadOnly || Equals(oldValue, newValue))
            {
                return;
            }

            DataChangingEventArgs changing = new DataChangingEventArgs(this, propertyName, oldValue, newValue);
            if (PropertyChanging != null)
            {
                PropertyChanging(this, changing);
            }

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
