using System;
using Telerik.WinControls.UI;

namespace Almevan.Shared.UI
{
    public class CustomDeleteColumn : GridViewImageColumn
    {
        #region Overrides

        /// <summary>
        /// GetCellType
        /// </summary>
        /// <param name="row">GridView row</param>
        /// <returns>Cell element type for the row</returns>
        public override Type GetCellType(GridViewRowInfo row)
        {
            if (row is GridViewTableHeaderRowInfo)
            {
                return typeof(ImageGridHeaderCellElement);
            }

            return base.GetCellType(row);
        }

        #endregion
    }
}
