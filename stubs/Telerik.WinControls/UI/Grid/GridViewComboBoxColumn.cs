// Stands in for Telerik WinControls (no registry serves it): a grid column whose cells pick from a list.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A column whose cells hold a value of a list (DataSource, ValueMember) and show its DisplayMember.
    /// </summary>
    public class GridViewComboBoxColumn : GridViewDataColumn
    {
        public GridViewComboBoxColumn()
        {
        }

        public GridViewComboBoxColumn(string fieldName)
            : base(fieldName)
        {
        }

        /// <summary>The list the cells pick from.</summary>
        public object DataSource { get; set; }

        /// <summary>The list item property shown.</summary>
        public string DisplayMember { get; set; }

        /// <summary>The list item property stored in the cell.</summary>
        public string ValueMember { get; set; }

        /// <summary>Whether the editor accepts typed text.</summary>
        public RadDropDownStyle DropDownStyle { get; set; } = RadDropDownStyle.DropDownList;

        /// <summary>How the editor completes typed text.</summary>
        public AutoCompleteMode AutoCompleteMode { get; set; }

        public override Type GetDefaultEditorType()
        {
            return typeof(RadDropDownListEditor);
        }

        /// <summary>The text shown for a stored value: the DisplayMember of the list item whose ValueMember equals it.</summary>
        public virtual object GetLookupValue(object cellValue)
        {
            IList list = ListBindingHelper.GetList(DataSource) as IList;
            if (list == null || cellValue == null || string.IsNullOrEmpty(ValueMember))
            {
                return cellValue;
            }
            PropertyDescriptorCollection properties = ListBindingHelper.GetListItemProperties(list);
            PropertyDescriptor valueProperty = properties.Find(ValueMember, true);
            PropertyDescriptor displayProperty = string.IsNullOrEmpty(DisplayMember) ? null : properties.Find(DisplayMember, true);
            if (valueProperty == null)
            {
                return cellValue;
            }
            foreach (object item in list)
            {
                if (Equals(valueProperty.GetValue(item), cellValue))
                {
                    return displayProperty != null ? displayProperty.GetValue(item) : item;
                }
            }
            return cellValue;
        }
    }
}
