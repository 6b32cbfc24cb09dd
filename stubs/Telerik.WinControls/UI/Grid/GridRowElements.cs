// Stands in for Telerik WinControls (no registry serves it): the row elements of RadGridView and its table element.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A row shown by the grid: its row info and the style a RowFormatting handler gives it.
    /// </summary>
    public class GridRowElement : LightVisualElement
    {
        public GridRowElement()
        {
        }

        internal GridRowElement(RadGridView grid, GridViewRowInfo row)
        {
            GridControl = grid;
            RowInfo = row;
        }

        /// <summary>The row shown.</summary>
        public GridViewRowInfo RowInfo { get; internal set; }

        /// <summary>The row shown.</summary>
        public GridViewRowInfo Data
        {
            get { return RowInfo; }
        }

        /// <summary>The grid.</summary>
        public RadGridView GridControl { get; internal set; }

        /// <summary>The grid's table element.</summary>
        public GridTableElement TableElement
        {
            get { return GridControl != null ? GridControl.TableElement : null; }
        }

        /// <summary>The view template of the row.</summary>
        public GridViewTemplate ViewTemplate
        {
            get { return RowInfo != null ? RowInfo.ViewTemplate : null; }
        }

        /// <summary>Whether the row may be dragged.</summary>
        public bool AllowDrag { get; set; }

        /// <summary>Whether rows may be dropped on it.</summary>
        public bool AllowDrop { get; set; }

        /// <summary>Whether the row is selected.</summary>
        public bool IsSelected
        {
            get { return RowInfo != null && RowInfo.IsSelected; }
        }

        /// <summary>Whether the row is the current row.</summary>
        public bool IsCurrent
        {
            get { return RowInfo != null && RowInfo.IsCurrent; }
        }

        /// <summary>The bounds of the row in the grid.</summary>
        public override Rectangle ControlBoundingRectangle
        {
            get { return GridControl != null ? GridControl.GetRowBounds(RowInfo) : Bounds; }
        }

        /// <summary>The size of the row on screen.</summary>
        public override Size Size
        {
            get
            {
                Rectangle bounds = ControlBoundingRectangle;
                return bounds.IsEmpty ? base.Size : bounds.Size;
            }
            set { base.Size = value; }
        }
    }

    /// <summary>
    /// A data row.
    /// </summary>
    public class GridDataRowElement : GridRowElement
    {
        public GridDataRowElement()
        {
        }

        internal GridDataRowElement(RadGridView grid, GridViewRowInfo row)
            : base(grid, row)
        {
        }
    }

    /// <summary>
    /// The column header row.
    /// </summary>
    public class GridTableHeaderRowElement : GridRowElement
    {
        public GridTableHeaderRowElement()
        {
        }

        internal GridTableHeaderRowElement(RadGridView grid, GridViewRowInfo row)
            : base(grid, row)
        {
        }
    }

    /// <summary>
    /// A summary row.
    /// </summary>
    public class GridSummaryRowElement : GridRowElement
    {
        public GridSummaryRowElement()
        {
        }

        internal GridSummaryRowElement(RadGridView grid, GridViewRowInfo row)
            : base(grid, row)
        {
        }
    }

    /// <summary>
    /// A group header row.
    /// </summary>
    public class GridGroupHeaderRowElement : GridRowElement
    {
        public GridGroupHeaderRowElement()
        {
        }

        internal GridGroupHeaderRowElement(RadGridView grid, GridViewRowInfo row)
            : base(grid, row)
        {
        }
    }

    /// <summary>
    /// The table of the grid: its scroll bars, its shown rows, and update batches.
    /// </summary>
    public class GridTableElement : LightVisualElement
    {
        private readonly RadGridView _grid;
        private int _updateCount;

        internal GridTableElement(RadGridView grid, RadScrollBarElement hScrollBar, RadScrollBarElement vScrollBar)
        {
            _grid = grid;
            HScrollBar = hScrollBar;
            VScrollBar = vScrollBar;
            Children.Add(hScrollBar);
            Children.Add(vScrollBar);
        }

        public RadScrollBarElement HScrollBar { get; private set; }
        public RadScrollBarElement VScrollBar { get; private set; }

        /// <summary>The view shown.</summary>
        public GridViewInfo ViewInfo
        {
            get { return _grid.MasterView; }
        }

        /// <summary>The template shown.</summary>
        public GridViewTemplate ViewTemplate
        {
            get { return _grid.MasterTemplate; }
        }

        /// <summary>The grid's element.</summary>
        public RadGridViewElement GridViewElement
        {
            get { return _grid.GridViewElement; }
        }

        /// <summary>The rows on screen.</summary>
        public IEnumerable<GridRowElement> VisualRows
        {
            get { return _grid.GetVisualRows(); }
        }

        public void BeginUpdate()
        {
            _updateCount++;
        }

        public void EndUpdate()
        {
            EndUpdate(true);
        }

        public void EndUpdate(bool performUpdate)
        {
            if (_updateCount > 0)
            {
                _updateCount--;
            }
            if (performUpdate && _updateCount == 0)
            {
                Update(GridUINotifyAction.Reset);
            }
        }

        /// <summary>Repaints the table.</summary>
        public void Update(GridUINotifyAction action)
        {
            if (_updateCount == 0)
            {
                _grid.RefreshView();
            }
        }

        public new void UpdateLayout()
        {
            _grid.RefreshView();
        }

    }
}
