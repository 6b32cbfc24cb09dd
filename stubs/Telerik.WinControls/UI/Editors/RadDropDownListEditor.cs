// Stands in for Telerik WinControls (no registry serves it): the drop-down cell editor of the grid.
using System;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Edits a cell by picking from a list (or typing, with DropDownStyle DropDown). Its value is the
    /// selected item's value (its text when the list has no ValueMember), or the typed text.
    /// </summary>
    public class RadDropDownListEditor : BaseInputEditor
    {
        /// <summary>Whether the user may pick an item (false keeps the current value).</summary>
        public bool AllowItemSelection
        {
            get { return Element.HostedControl.Enabled; }
            set { Element.HostedControl.Enabled = value; }
        }

        /// <summary>Whether the editor accepts typed text.</summary>
        public RadDropDownStyle DropDownStyle
        {
            get { return Element.DropDownStyle; }
            set { Element.DropDownStyle = value; }
        }

        private RadDropDownListEditorElement Element
        {
            get { return (RadDropDownListEditorElement)EditorElement; }
        }

        public override object Value
        {
            get
            {
                RadDropDownListEditorElement element = Element;
                if (element.SelectedItem != null)
                {
                    return element.SelectedItem.Value;
                }
                return element.DropDownStyle == RadDropDownStyle.DropDown ? element.Text : null;
            }
            set
            {
                RadDropDownListEditorElement element = Element;
                RadListDataItem item = element.FindItemByValue(value);
                if (item != null)
                {
                    element.SelectedItem = item;
                }
                else
                {
                    element.SelectedIndex = -1;
                    if (element.DropDownStyle == RadDropDownStyle.DropDown)
                    {
                        element.Text = value != null ? Convert.ToString(value) : string.Empty;
                    }
                }
            }
        }

        public override Type DataType
        {
            get { return typeof(object); }
        }

        protected override RadElement CreateEditorElement()
        {
            return new RadDropDownListEditorElement();
        }

        protected override void AttachControlEvents()
        {
            ((RadDropDownListEditorElement)EditorElement).EditorValueChanged += (sender, e) => OnValueChanged();
        }

        /// <summary>Fills the list from a combo box column (its data source and members).</summary>
        internal void LoadFrom(GridViewComboBoxColumn column)
        {
            RadDropDownListEditorElement element = Element;
            element.DropDownStyle = column.DropDownStyle;
            element.AutoCompleteMode = column.AutoCompleteMode;
            element.DisplayMember = column.DisplayMember;
            element.ValueMember = column.ValueMember;
            element.DataSource = column.DataSource;
        }
    }
}
