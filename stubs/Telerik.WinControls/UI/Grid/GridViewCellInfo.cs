// Stands in for Telerik WinControls (no registry serves it): the cells of a grid row.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// One cell: the value of a row in a column.
    /// </summary>
    public class GridViewCellInfo
    {
        public GridViewCellInfo(GridViewRowInfo row, GridViewColumn column)
        {
            RowInfo = row;
            ColumnInfo = column;
        }

        /// <summary>The row of the cell.</summary>
        public GridViewRowInfo RowInfo { get; private set; }

        /// <summary>The column of the cell.</summary>
        public GridViewColumn ColumnInfo { get; private set; }

        /// <summary>The column of the cell (data column).</summary>
        public GridViewDataColumn Column
        {
            get { return ColumnInfo as GridViewDataColumn; }
        }

        /// <summary>The position of the cell's column.</summary>
        public int ColumnIndex
        {
            get { return ColumnInfo.Index; }
        }

        /// <summary>The value of the cell.</summary>
        public object Value
        {
            get { return RowInfo.GetValue(ColumnInfo); }
            set { RowInfo.SetValue(ColumnInfo, value); }
        }

        /// <summary>Whether the cell can be edited (in addition to its column and grid).</summary>
        public bool ReadOnly { get; set; }

        public object Tag { get; set; }

        /// <summary>Makes the cell's row and column current and commits an open edit there.</summary>
        public void EndEdit()
        {
            RadGridView grid = RowInfo.Grid;
            if (grid != null)
            {
                grid.EndEdit();
            }
        }
    }

    /// <summary>
    /// The cells of a row, by column index or column name.
    /// </summary>
    public class GridViewCellInfoCollection : IEnumerable<GridViewCellInfo>
    {
        private readonly GridViewRowInfo _row;
        private readonly Dictionary<GridViewColumn, GridViewCellInfo> _cells = new Dictionary<GridViewColumn, GridViewCellInfo>();

        public GridViewCellInfoCollection(GridViewRowInfo row)
        {
            _row = row;
        }

        private GridViewColumnCollection Columns
        {
            get { return _row.ViewTemplate != null ? _row.ViewTemplate.Columns : null; }
        }

        /// <summary>The number of cells (the number of columns).</summary>
        public int Count
        {
            get { return Columns != null ? Columns.Count : 0; }
        }

        /// <summary>The cell in the column at an index.</summary>
        public GridViewCellInfo this[int index]
        {
            get
            {
                if (Columns == null || index < 0 || index >= Columns.Count)
                {
                    throw new ArgumentOutOfRangeException("index");
                }
                return GetCell(Columns[index]);
            }
        }

        /// <summary>The cell in the named column.</summary>
        public GridViewCellInfo this[string columnName]
        {
            get
            {
                GridViewColumn column = Columns != null ? Columns[columnName] : null;
                if (column == null)
                {
                    throw new ArgumentException("No column named " + columnName, "columnName");
                }
                return GetCell(column);
            }
        }

        /// <summary>The cell in a column.</summary>
        public GridViewCellInfo this[GridViewColumn column]
        {
            get { return GetCell(column); }
        }

        private GridViewCellInfo GetCell(GridViewColumn column)
        {
            GridViewCellInfo cell;
            if (!_cells.TryGetValue(column, out cell))
            {
                cell = new GridViewCellInfo(_row, column);
                _cells[column] = cell;
            }
            return cell;
        }

        public IEnumerator<GridViewCellInfo> GetEnumerator()
        {
            for (int i = 0; i < Count; i++)
            {
                yield return this[i];
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
