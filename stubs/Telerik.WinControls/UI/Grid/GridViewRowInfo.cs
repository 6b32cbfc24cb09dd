// Stands in for Telerik WinControls (no registry serves it): a row of RadGridView (bound to a data item, or holding its own values).
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A row of a grid template. A bound row reads and writes its cells through the properties of its
    /// data item; an unbound row keeps the values itself.
    /// </summary>
    public class GridViewRowInfo
    {
        #region Fields

        private readonly Dictionary<GridViewColumn, object> _values = new Dictionary<GridViewColumn, object>();
        private GridViewCellInfoCollection _cells;
        private bool _isVisible = true;

        #endregion

        #region Constructor

        public GridViewRowInfo(GridViewInfo viewInfo)
        {
            ViewInfo = viewInfo;
        }

        #endregion

        #region Properties

        /// <summary>The view the row belongs to.</summary>
        public GridViewInfo ViewInfo { get; internal set; }

        /// <summary>The template the row belongs to.</summary>
        public GridViewTemplate ViewTemplate
        {
            get { return ViewInfo != null ? ViewInfo.ViewTemplate : null; }
        }

        /// <summary>The data item shown by the row (null when unbound).</summary>
        public object DataBoundItem { get; internal set; }

        /// <summary>The cells of the row, one per column.</summary>
        public GridViewCellInfoCollection Cells
        {
            get
            {
                if (_cells == null)
                {
                    _cells = new GridViewCellInfoCollection(this);
                }
                return _cells;
            }
        }

        /// <summary>The position of the row in its template's rows.</summary>
        public int Index
        {
            get { return ViewTemplate != null ? ViewTemplate.Rows.IndexOf(this) : -1; }
        }

        /// <summary>Whether the row shows (false when hidden by a filter or by code).</summary>
        public bool IsVisible
        {
            get { return _isVisible && (ViewTemplate == null || ViewTemplate.Owner == null || ViewTemplate.Owner.IsShown(this)); }
            set
            {
                if (_isVisible != value)
                {
                    _isVisible = value;
                    RadGridView grid = Grid;
                    if (grid != null)
                    {
                        grid.RefreshTemplate();
                    }
                }
            }
        }

        internal bool IsVisibleByCode
        {
            get { return _isVisible; }
        }

        /// <summary>Whether the row is selected.</summary>
        public bool IsSelected
        {
            get
            {
                RadGridView grid = Grid;
                return grid != null && grid.IsRowSelected(this);
            }
            set
            {
                RadGridView grid = Grid;
                if (grid != null)
                {
                    grid.SetRowSelected(this, value);
                }
            }
        }

        /// <summary>Whether the row is the current row.</summary>
        public bool IsCurrent
        {
            get
            {
                RadGridView grid = Grid;
                return grid != null && grid.CurrentRow == this;
            }
            set
            {
                RadGridView grid = Grid;
                if (grid != null && value)
                {
                    grid.CurrentRow = this;
                }
            }
        }

        public bool IsExpanded { get; set; }
        public int Height { get; set; } = 24;
        public object Tag { get; set; }
        public bool AllowDrag { get; set; } = true;
        public bool AllowDrop { get; set; } = true;

        /// <summary>The rows below this one (none: the stand-in has one level).</summary>
        public virtual GridViewChildRowCollection ChildRows
        {
            get { return new GridViewChildRowCollection(new List<GridViewRowInfo>()); }
        }

        /// <summary>Whether the row holds data (not a group header or summary row).</summary>
        internal bool IsDataRow
        {
            get { return !(this is GridViewGroupRowInfo) && !(this is GridViewSummaryRowInfo) && !(this is GridViewTableHeaderRowInfo); }
        }

        internal RadGridView Grid
        {
            get { return ViewTemplate != null ? ViewTemplate.Owner : null; }
        }

        #endregion

        #region Methods

        /// <summary>Scrolls the grid so that the row shows.</summary>
        public void EnsureVisible()
        {
            RadGridView grid = Grid;
            if (grid != null)
            {
                grid.EnsureRowVisible(this);
            }
        }

        public void EnsureVisible(bool expandParentRows)
        {
            EnsureVisible();
        }

        /// <summary>Removes the row from its template (and its item from a bound list).</summary>
        public void Delete()
        {
            if (ViewTemplate != null)
            {
                ViewTemplate.Rows.Remove(this);
            }
        }

        /// <summary>Reads the value of the row in a column.</summary>
        internal object GetValue(GridViewColumn column)
        {
            object item = DataBoundItem;
            if (item != null)
            {
                PropertyDescriptor property = FindProperty(item, column);
                if (property != null)
                {
                    return property.GetValue(item);
                }
            }
            object value;
            return _values.TryGetValue(column, out value) ? value : null;
        }

        /// <summary>Writes the value of the row in a column (to the data item when bound).</summary>
        internal void SetValue(GridViewColumn column, object value)
        {
            object item = DataBoundItem;
            if (item != null)
            {
                PropertyDescriptor property = FindProperty(item, column);
                if (property != null)
                {
                    if (!property.IsReadOnly)
                    {
                        property.SetValue(item, ConvertTo(value, property.PropertyType));
                    }
                    RefreshInGrid();
                    return;
                }
            }
            _values[column] = value;
            RefreshInGrid();
        }

        /// <summary>Repaints the row in the grid.</summary>
        public void InvalidateRow()
        {
            RefreshInGrid();
        }

        private void RefreshInGrid()
        {
            RadGridView grid = Grid;
            if (grid != null)
            {
                grid.InvalidateRowInfo(this);
            }
        }

        private static PropertyDescriptor FindProperty(object item, GridViewColumn column)
        {
            string name = column.BindingName;
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(item);
            PropertyDescriptor property = properties.Find(name, false) ?? properties.Find(name, true);
            if (property == null && name.IndexOf('.') > 0)
            {
                return null;
            }
            return property;
        }

        internal static object ConvertTo(object value, Type type)
        {
            if (value == null || value == DBNull.Value)
            {
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            }
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsInstanceOfType(value))
            {
                return value;
            }
            try
            {
                if (target.IsEnum)
                {
                    return value is string ? Enum.Parse(target, (string)value) : Enum.ToObject(target, value);
                }
                TypeConverter converter = TypeDescriptor.GetConverter(target);
                if (converter.CanConvertFrom(value.GetType()))
                {
                    return converter.ConvertFrom(value);
                }
                return Convert.ChangeType(value, target);
            }
            catch
            {
                return value;
            }
        }

        #endregion
    }

    /// <summary>
    /// A data row: a row of the data rows of a template.
    /// </summary>
    public class GridViewDataRowInfo : GridViewRowInfo
    {
        public GridViewDataRowInfo(GridViewInfo viewInfo)
            : base(viewInfo)
        {
        }
    }

    /// <summary>
    /// The row of column headers.
    /// </summary>
    public class GridViewTableHeaderRowInfo : GridViewRowInfo
    {
        public GridViewTableHeaderRowInfo(GridViewInfo viewInfo)
            : base(viewInfo)
        {
            Height = 23;
        }
    }

    /// <summary>
    /// A group header row, shown above the rows of its group.
    /// </summary>
    public class GridViewGroupRowInfo : GridViewRowInfo, IHierarchicalRow
    {
        public GridViewGroupRowInfo(GridViewInfo viewInfo)
            : base(viewInfo)
        {
        }

        /// <summary>The header text of the group.</summary>
        public string HeaderText { get; set; }

        /// <summary>The group the row heads.</summary>
        public DataGroup Group { get; internal set; }

        /// <summary>The rows of the group.</summary>
        public override GridViewChildRowCollection ChildRows
        {
            get { return new GridViewChildRowCollection(Group != null ? Group.Rows : new List<GridViewRowInfo>()); }
        }
    }

    /// <summary>
    /// A row of summary values.
    /// </summary>
    public class GridViewSummaryRowInfo : GridViewRowInfo
    {
        public GridViewSummaryRowInfo(GridViewInfo viewInfo)
            : base(viewInfo)
        {
        }

        /// <summary>The summary items the row shows.</summary>
        public GridViewSummaryRowItem SummaryRowItem { get; internal set; }
    }

    /// <summary>
    /// A row with children (marker for hierarchical rows).
    /// </summary>
    public interface IHierarchicalRow
    {
        GridViewChildRowCollection ChildRows { get; }
    }
}
