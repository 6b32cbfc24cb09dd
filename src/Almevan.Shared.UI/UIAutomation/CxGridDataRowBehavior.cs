using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace Almevan.Shared.UI.UIAutomation
{
    /// <summary>
    /// Data row behaviour of a <see cref="CxGridView"/> whose rows are reordered by drag and drop in bound mode:
    /// a left press on a data row starts the grid's drag and drop service with that row.
    /// </summary>
    public class CxGridDataRowBehavior : GridDataRowBehavior
    {
        #region Overrides

        protected override bool OnMouseDownLeft(MouseEventArgs e)
        {
            GridDataRowElement row = GetRowAtPoint(e.Location) as GridDataRowElement;
            if (row != null && GridViewElement != null)
            {
                RadGridViewDragDropService dragDropService = GridViewElement.GetService<RadGridViewDragDropService>();
                if (dragDropService != null)
                {
                    dragDropService.Start(row);
                }
            }
            return base.OnMouseDownLeft(e);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Release the behaviour before the grid unregisters it.
        /// </summary>
        public void DisposeManagedResources()
        {
            Dispose();
        }

        #endregion
    }
}
