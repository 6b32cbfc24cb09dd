using System;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of one custom control of a custom template; a change is announced first and may be refused.
    /// </summary>
    public class CustomControlTemplateEntryModel
    {
        #region Variables

        private readonly ICustomControl _customControl;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomControlTemplateEntryModel"/> class.
        /// </summary>
        /// <param name="customControl">The custom control.</param>
        public CustomControlTemplateEntryModel(ICustomControl customControl)
        {
            _customControl = customControl;
        }

        #endregion

        #region Properties

        public int Sequence
        {
            get { return _customControl.Sequence; }
            set { SetValue("Sequence", _customControl.Sequence, value, v => _customControl.Sequence = v); }
        }

        public string Group
        {
            get { return _customControl.Group; }
            set { SetValue("Group", _customControl.Group, value, v => _customControl.Group = v); }
        }

        public string Name
        {
            get { return _customControl.Name; }
            set { SetValue("Name", _customControl.Name, value, v => _customControl.Name = v); }
        }

        public bool Visible
        {
            get { return _customControl.Visible; }
            set { SetValue("Visible", _customControl.Visible, value, v => _customControl.Visible = v); }
        }

        public bool Printed
        {
            get { return _customControl.Printed; }
            set { SetValue("Printed", _customControl.Printed, value, v => _customControl.Printed = v); }
        }

        public CustomControlType Type
        {
            get { return _customControl.Type; }
        }

        #endregion

        #region Events

        public event EventHandler<DataChangingEventArgs> DataChanging;

        public event EventHandler<DataChangedEventArgs> DataChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Gets the custom control.
        /// </summary>
        public ICustomControl GetObjectFromModel()
        {
            return _customControl;
        }

        private void SetValue<T>(string propertyName, T oldValue, T newValue, Action<T> setter)
        {
            if (Equals(oldValue, newValue))
            {
                return;
            }

            DataChangingEventArgs changing = new DataChangingEventArgs(this, propertyName, oldValue, newValue);
            if (DataChanging != null)
            {
                DataChanging(this, changing);
            }

            if (!changing.Cancel)
            {
                setter(newValue);
                if (DataChanged != null)
                {
                    DataChanged(this, new DataChangedEventArgs(this, propertyName, oldValue, newValue));
                }
            }
        }

        #endregion
    }
}
