/*
 * Makes a Telerik grid checkbox column draw its table header row with
 * CheckboxGridHeaderCellElement, while every other row keeps the base cell type.
 */
using System;
using Telerik.WinControls.UI;

namespace Almevan.Shared.UI
{
    public class CustomCheckBoxColumn : GridViewCheckBoxColumn
    {
        public override Type GetCellType(GridViewRowInfo row)
        {
            if (row is GridViewTableHeaderRowInfo)
            {
                return typeof(CheckboxGridHeaderCellElement);
            }          
            return base.GetCellType(row);
        }
    }
}
