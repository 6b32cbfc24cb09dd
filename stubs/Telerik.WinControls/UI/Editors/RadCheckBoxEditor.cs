// Stands in for Telerik WinControls (no registry serves it): the check box cell editor, on a Windows Forms CheckBox.
using System;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The element of the check box editor: owns a CheckBox.
    /// </summary>
    public class RadCheckBoxEditorElement : RadCheckBoxElement, IControlHostElement
    {
        /// <summary>
        /// The editor element wraps a Windows Forms CheckBox, and the two handlers below keep it in
        /// step with ToggleState. Telerik's own check box editor element draws its check mark
        /// itself and hosts no Windows Forms control.
        /// </summary>
        private readonly CheckBox _checkBox = new CheckBox { CheckAlign = System.Drawing.ContentAlignment.MiddleCenter };

        public RadCheckBoxEditorElement()
        {
            _checkBox.CheckStateChanged += (sender, e) => ToggleState = ToToggleState(_checkBox.CheckState);
            ToggleStateChanged += (sender, e) => _checkBox.CheckState = ToCheckState(e.ToggleState);
        }

        public Control HostedControl
        {
            get { return _checkBox; }
        }

        internal static ToggleState ToToggleState(CheckState state)
        {
            return state == CheckState.Checked ? ToggleState.On : state == CheckState.Indeterminate ? ToggleState.Indeterminate : ToggleState.Off;
        }

        internal static CheckState ToCheckState(ToggleState state)
        {
            return state == ToggleState.On ? CheckState.Checked : state == ToggleState.Indeterminate ? CheckState.Indeterminate : CheckState.Unchecked;
        }
    }

    /// <summary>
    /// Edits a bool cell; its value is a ToggleState.
    /// </summary>
    public class RadCheckBoxEditor : BaseInputEditor
    {
        private RadCheckBoxEditorElement Element
        {
            get { return (RadCheckBoxEditorElement)EditorElement; }
        }

        public override object Value
        {
            get { return Element.ToggleState; }
            set
            {
                if (value is ToggleState)
                {
                    Element.ToggleState = (ToggleState)value;
                }
                else if (value is bool)
                {
                    Element.ToggleState = (bool)value ? ToggleState.On : ToggleState.Off;
                }
                else
                {
                    bool parsed;
                    Element.ToggleState = value != null && bool.TryParse(value.ToString(), out parsed) && parsed ? ToggleState.On : ToggleState.Off;
                }
            }
        }

        public override Type DataType
        {
            get { return typeof(bool); }
        }

        protected override RadElement CreateEditorElement()
        {
            return new RadCheckBoxEditorElement();
        }

        protected override void AttachControlEvents()
        {
            Element.ToggleStateChanged += (sender, e) => OnValueChanged();
        }
    }

    /// <summary>
    /// The element of the date editor: owns a DateTimePicker.
    /// </summary>
    public class RadDateTimeEditorElement : LightVisualElement, IControlHostElement
    {
        /// <summary>
        /// The date editor element wraps a Windows Forms DateTimePicker. Telerik's own date editor
        /// element is built on its own date picker element and hosts no Windows Forms control.
        /// </summary>
        private readonly DateTimePicker _picker = new DateTimePicker { Format = DateTimePickerFormat.Short, ShowCheckBox = false };

        public Control HostedControl
        {
            get { return _picker; }
        }

        public DateTimePicker DateTimePicker
        {
            get { return _picker; }
        }
    }

    /// <summary>
    /// Edits a date cell in a DateTimePicker.
    /// </summary>
    public class RadDateTimeEditor : BaseInputEditor
    {
        private DateTimePicker Picker
        {
            get { return ((RadDateTimeEditorElement)EditorElement).DateTimePicker; }
        }

        public override object Value
        {
            get { return Picker.Value; }
            set
            {
                DateTime date;
                if (value is DateTime)
                {
                    Picker.Value = (DateTime)value;
                }
                else if (value != null && DateTime.TryParse(value.ToString(), out date))
                {
                    Picker.Value = date;
                }
            }
        }

        public override Type DataType
        {
            get { return typeof(DateTime); }
        }

        protected override RadElement CreateEditorElement()
        {
            return new RadDateTimeEditorElement();
        }

        protected override void AttachControlEvents()
        {
            Picker.ValueChanged += (sender, e) => OnValueChanged();
        }

        /// <summary>Takes the format of a date column.</summary>
        internal void LoadFrom(GridViewDateTimeColumn column)
        {
            Picker.Format = column.Format;
            if (!string.IsNullOrEmpty(column.CustomFormat))
            {
                Picker.CustomFormat = column.CustomFormat;
            }
        }
    }
}
