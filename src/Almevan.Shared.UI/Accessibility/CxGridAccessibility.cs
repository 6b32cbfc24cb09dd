/*
 * Exposes a grid to accessibility clients as a table whose children are its rows. The child count
 * and valid indexes follow the grid's Rows collection at each call. Each row object names the grid
 * object as its parent, is named after its position and takes its value from its cells.
 */
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace Almevan.Shared.UI.Accessibility
{
    /// <summary>
    /// Accessibility object of a <see cref="CxGridView"/>: a table whose children are its rows,
    /// each named after the values of its cells.
    /// </summary>
    public class CxGridAccessibility : Control.ControlAccessibleObject
    {
        #region Member Variables
        private readonly CxGridView _grid;
        #endregion

        #region Constructor

        public CxGridAccessibility(CxGridView grid)
            : base(grid)
        {
            _grid = grid;
        }

        #endregion

        #region Overrides

        public override AccessibleRole Role
        {
            get { return AccessibleRole.Table; }
        }

        public override int GetChildCount()
        {
            // Counts every row in the grid's Rows collection, so indexes 0 to count-1 are valid
            // for GetChild.
            return _grid.Rows.Count;
        }

        public override AccessibleObject GetChild(int index)
        {
            if (index < 0 || index >= _grid.Rows.Count)
            {
                // Out-of-range indexes, including any index on an empty grid, give no child
                // instead of throwing.
                return null;
            }
            // A new row object is built on each call, so two calls for the same index give
            // distinct objects.
            return new RowAccessibleObject(this, _grid.Rows[index], index);
        }

        #endregion

        /// <summary>
        /// Accessibility object of one row of the grid.
        /// </summary>
        private class RowAccessibleObject : AccessibleObject
        {
            private readonly CxGridAccessibility _parent;
            private readonly GridViewRowInfo _row;
            private readonly int _index;

            public RowAccessibleObject(CxGridAccessibility parent, GridViewRowInfo row, int index)
            {
                _parent = parent;
                _row = row;
                _index = index;
            }

            public override AccessibleObject Parent
            {
                get { return _parent; }
            }

            public override AccessibleRole Role
            {
                get { return AccessibleRole.Row; }
            }

            public override string Name
            {
                // The index is zero-based and fixed when the object is made: the first row is
                // named "Row 0".
                get { return "Row " + _index; }
            }

            public override string Value
            {
                // Cell values are joined with semicolons and null values become empty text, e.g.
                // cells 5, null and "A" give "5;;A".
                get { return string.Join(";", _row.Cells.Select(cell => cell.Value != null ? cell.Value.ToString() : string.Empty)); }
            }
        }
    }
}
