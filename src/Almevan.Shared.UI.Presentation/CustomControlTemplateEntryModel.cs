using System;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of one custom control of a custom template; a change is announced first and may be refused.
    /// </summary>
    public class CustomControlTemplateEntryModel
    {
        #region Variables

        private ICustomControl _customControl;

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

        /// <summary>
        /// Gets or sets the type of the control; a new type puts a control of that type in its place, with the same sequence, group, name, visibility and printing.
        /// </summary>
        public CustomControlType Type
        {
            get { return _customControl.Type; }
            set { SetValue("Type", _customControl.Type, value, v => _customControl = CreateCustomControl(v, _customControl)); }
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

        /// <summary>
        /// Creates a control of the type with the common values of the given one; a type that has no control class keeps the given one.
        /// </summary>
        private static ICustomControl CreateCustomControl(CustomControlType type, ICustomControl source)
        {
            ICustomControl result;
            switch (type)
            {
                case CustomControlType.Grid:
                    result = new CustomControlGrid();
                    break;
                case CustomControlType.Image:
                    result = new CustomControlImage();
                    break;
                case CustomControlType.Text:
                    result = new CustomControlText();
                    break;
                default:
                    return source;
            }

            result.Sequence = source.Sequence;
            result.Group = source.Group;
            result.Name = source.Name;
            result.Visible = source.Visible;
            result.Printed = source.Printed;
            return result;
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
