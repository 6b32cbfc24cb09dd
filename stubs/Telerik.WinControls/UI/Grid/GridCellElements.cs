// Stands in for Telerik WinControls (no registry serves it): the cell elements of RadGridView (what a handler styles, what the mouse is over).
using System;
using System.Drawing;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A cell shown by the grid: its row and column, its value, and the style a handler gives it
    /// (fore and back colour, font, alignment, image), which the grid applies when it paints the cell.
    /// </summary>
    public class GridCellElement : LightVisualElement
    {
        #region Constructor

        public GridCellElement(GridViewColumn column, GridRowElement row)
        {
            Initialize(column, row);
        }

        #endregion

        #region Properties

        /// <summary>The column of the cell.</summary>
        public GridViewColumn ColumnInfo { get; private set; }

        /// <summary>The row element of the cell.</summary>
        public GridRowElement RowElement { get; private set; }

        /// <summary>The row of the cell.</summary>
        public GridViewRowInfo RowInfo
        {
            get { return RowElement != null ? RowElement.RowInfo : null; }
        }

        /// <summary>The grid.</summary>
        public RadGridView GridControl
        {
            get
            {
                if (RowElement != null && RowElement.GridControl != null)
                {
                    return RowElement.GridControl;
                }
                return ColumnInfo != null && ColumnInfo.OwnerTemplate != null ? ColumnInfo.OwnerTemplate.Owner : null;
            }
        }

        /// <summary>The grid's element.</summary>
        public RadGridViewElement GridViewElement
        {
            get { return GridControl != null ? GridControl.GridViewElement : null; }
        }

        /// <summary>The grid's table element.</summary>
        public GridTableElement TableElement
        {
            get { return GridControl != null ? GridControl.TableElement : null; }
        }

        /// <summary>The view the cell belongs to.</summary>
        public GridViewInfo ViewInfo
        {
            get { return GridControl != null ? GridControl.MasterView : null; }
        }

        /// <summary>The template the cell belongs to.</summary>
        public GridViewTemplate ViewTemplate
        {
            get { return ColumnInfo != null ? ColumnInfo.OwnerTemplate : null; }
        }

        /// <summary>The index of the cell's column.</summary>
        public int ColumnIndex
        {
            get { return ColumnInfo != null ? ColumnInfo.Index : -1; }
        }

        /// <summary>The index of the cell's row in the grid's rows (-1 for the header).</summary>
        public int RowIndex
        {
            get
            {
                GridViewRowInfo row = RowInfo;
                return row == null || row is GridViewTableHeaderRowInfo ? -1 : row.Index;
            }
        }

        /// <summary>The value of the cell.</summary>
        public virtual object Value
        {
            get
            {
                GridViewRowInfo row = RowInfo;
                if (row == null || ColumnInfo == null || !row.IsDataRow)
                {
                    return null;
                }
                return row.Cells[ColumnInfo].Value;
            }
            set
            {
                GridViewRowInfo row = RowInfo;
                if (row != null && ColumnInfo != null && row.IsDataRow)
                {
                    row.Cells[ColumnInfo].Value = value;
                }
            }
        }

        /// <summary>Whether the cell is in the current column.</summary>
        public bool IsCurrentColumn
        {
            get { return ColumnInfo != null && ColumnInfo.IsCurrent; }
        }

        /// <summary>Whether the cell is the current cell.</summary>
        public bool IsCurrent
        {
            get { return IsCurrentColumn && RowInfo != null && RowInfo.IsCurrent; }
        }

        /// <summary>Whether the cell's row is selected.</summary>
        public bool IsSelected
        {
            get { return RowInfo != null && RowInfo.IsSelected; }
        }

        /// <summary>The bounds of the cell in the grid.</summary>
        public override Rectangle ControlBoundingRectangle
        {
            get
            {
                RadGridView grid = GridControl;
                return grid != null ? grid.GetCellBounds(RowInfo, ColumnInfo) : Bounds;
            }
        }

        #endregion

        #region Methods

        /// <summary>Binds the element to a column and row element.</summary>
        public virtual void Initialize(GridViewColumn column, GridRowElement row)
        {
            ColumnInfo = column;
            RowElement = row;
        }

        /// <summary>Updates the content from the value (called when the data changes).</summary>
        public virtual void SetContent()
        {
            object value = Value;
            Text = value != null ? Convert.ToString(value) : string.Empty;
        }

        /// <summary>Whether the element can show a column in a row element.</summary>
        public virtual bool IsCompatible(GridViewColumn data, object context)
        {
            return true;
        }

        /// <summary>Attaches the element to a column (it now shows that column).</summary>
        public virtual void Attach(GridViewColumn data, object context)
        {
            ColumnInfo = data;
            GridRowElement row = context as GridRowElement;
            if (row != null)
            {
                RowElement = row;
            }
        }

        /// <summary>Detaches the element from its column.</summary>
        public virtual void Detach()
        {
        }

        #endregion
    }

    /// <summary>
    /// A data cell.
    /// </summary>
    public class GridDataCellElement : GridCellElement
    {
        public GridDataCellElement(GridViewColumn column, GridRowElement row)
            : base(column, row)
        {
        }

        /// <summary>Whether an editor is open on the cell.</summary>
        public bool IsInEditMode
        {
            get
            {
                RadGridView grid = GridControl;
                return grid != null && grid.IsInEditMode && grid.CurrentColumn == ColumnInfo && grid.CurrentRow == RowInfo;
            }
        }

        /// <summary>The editor open on the cell, if any.</summary>
        public IInputEditor Editor
        {
            get { return IsInEditMode ? GridControl.ActiveEditor : null; }
        }
    }

    /// <summary>
    /// An image cell.
    /// </summary>
    public class GridImageCellElement : GridDataCellElement
    {
        public GridImageCellElement(GridViewColumn column, GridRowElement row)
            : base(column, row)
        {
            ImageAlignment = ContentAlignment.MiddleCenter;
        }
    }

    /// <summary>
    /// A drop-down cell.
    /// </summary>
    public class GridComboBoxCellElement : GridDataCellElement
    {
        public GridComboBoxCellElement(GridViewColumn column, GridRowElement row)
            : base(column, row)
        {
        }
    }

    /// <summary>
    /// A check box cell.
    /// </summary>
    public class GridCheckBoxCellElement : GridDataCellElement
    {
        public GridCheckBoxCellElement(GridViewColumn column, GridRowElement row)
            : base(column, row)
        {
        }
    }

    /// <summary>
    /// A column header cell; its children (a check box, an image button) are drawn in it and get its clicks.
    /// </summary>
    public class GridHeaderCellElement : GridCellElement
    {
        public GridHeaderCellElement(GridViewColumn column, GridRowElement row)
            : base(column, row)
        {
        }

        public override object Value
        {
            get { return ColumnInfo != null ? ColumnInfo.HeaderText : null; }
            set { }
        }

        public override void SetContent()
        {
            Text = ColumnInfo != null ? ColumnInfo.HeaderText : string.Empty;
        }

        public override bool IsCompatible(GridViewColumn data, object context)
        {
            return context is GridTableHeaderRowElement;
        }
    }

    /// <summary>
    /// A header cell of the table header row.
    /// </summary>
    public class GridTableHeaderCellElement : GridHeaderCellElement
    {
        public GridTableHeaderCellElement(GridViewColumn column, GridRowElement row)
            : base(column, row)
        {
        }
    }

    /// <summary>
    /// The indent cell of a header row.
    /// </summary>
    public class GridHeaderIndentCellElement : GridHeaderCellElement
    {
        public GridHeaderIndentCellElement(GridViewColumn column, GridRowElement row)
            : base(column, row)
        {
        }
    }

    /// <summary>
    /// A summary cell.
    /// </summary>
    public class GridSummaryCellElement : GridCellElement
    {
        public GridSummaryCellElement(GridViewColumn column, GridRowElement row)
            : base(column, row)
        {
        }
    }

    /// <summary>
    /// The cell of a group header row.
    /// </summary>
    public class GridGroupContentCellElement : GridCellElement
    {
        public GridGroupContentCellElement(GridViewColumn column, GridRowElement row)
            : base(column, row)
        {
        }
    }
}
