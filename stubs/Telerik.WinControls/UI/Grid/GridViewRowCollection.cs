// Stands in for Telerik WinControls (no registry serves it): the rows of a grid template, and read-only row lists.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Telerik.WinControls.Data;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The data rows of a template. Adding values makes an unbound row (or a new item of a bound list);
    /// removing a bound row removes its item from the list.
    /// </summary>
    public class GridViewRowCollection : Collection<GridViewRowInfo>
    {
        private readonly GridViewTemplate _owner;
        private int _suspendCount;

        public GridViewRowCollection(GridViewTemplate owner)
        {
            _owner = owner;
        }

        /// <summary>Raised after rows are added, removed, moved or reset.</summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        internal void RaiseCollectionChanged(NotifyCollectionChangedAction action, IList rows)
        {
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(action, rows, -1));
        }

        /// <summary>Adds a row (hides the params overload for row arguments).</summary>
        public new void Add(GridViewRowInfo row)
        {
            base.Add(row);
        }

        /// <summary>Inserts a row (hides the params overload for row arguments).</summary>
        public new void Insert(int index, GridViewRowInfo row)
        {
            base.Insert(index, row);
        }

        /// <summary>Adds a row with the values in column order.</summary>
        public GridViewRowInfo Add(params object[] values)
        {
            GridViewRowInfo row = _owner.CreateRowForValues(values);
            if (row.ViewInfo == null)
            {
                row.ViewInfo = _owner.MasterViewInfo;
            }
            if (!Contains(row))
            {
                Add(row);
            }
            return row;
        }

        /// <summary>Adds an empty row.</summary>
        public GridViewRowInfo AddNew()
        {
            return Add(new object[0]);
        }

        /// <summary>Adds a row with the values at a position.</summary>
        public GridViewRowInfo Insert(int index, params object[] values)
        {
            GridViewDataRowInfo row = new GridViewDataRowInfo(_owner.MasterViewInfo);
            Insert(index, row);
            for (int i = 0; i < values.Length && i < _owner.Columns.Count; i++)
            {
                row.Cells[i].Value = values[i];
            }
            return row;
        }

        /// <summary>Several rows added with one notification.</summary>
        public void AddRange(params GridViewRowInfo[] rows)
        {
            _suspendCount++;
            try
            {
                foreach (GridViewRowInfo row in rows)
                {
                    Add(row);
                }
            }
            finally
            {
                _suspendCount--;
            }
            Changed(NotifyCollectionChangedAction.Add, rows);
        }

        /// <summary>Moves a row to another position.</summary>
        public void Move(int oldIndex, int newIndex)
        {
            GridViewRowInfo row = this[oldIndex];
            _suspendCount++;
            try
            {
                base.RemoveItem(oldIndex);
                base.InsertItem(Math.Min(newIndex, Count), row);
            }
            finally
            {
                _suspendCount--;
            }
            Changed(NotifyCollectionChangedAction.Move, new[] { row });
        }

        /// <summary>Replaces all rows without notifying per row (used by data binding).</summary>
        internal void Reset(IEnumerable<GridViewRowInfo> rows)
        {
            _suspendCount++;
            try
            {
                base.ClearItems();
                foreach (GridViewRowInfo row in rows)
                {
                    base.InsertItem(Count, row);
                }
            }
            finally
            {
                _suspendCount--;
            }
        }

        protected override void InsertItem(int index, GridViewRowInfo item)
        {
            if (item.ViewInfo == null)
            {
                item.ViewInfo = _owner.MasterViewInfo;
            }
            base.InsertItem(index, item);
            Changed(NotifyCollectionChangedAction.Add, new[] { item });
        }

        protected override void SetItem(int index, GridViewRowInfo item)
        {
            base.SetItem(index, item);
            Changed(NotifyCollectionChangedAction.Replace, new[] { item });
        }

        protected override void RemoveItem(int index)
        {
            GridViewRowInfo row = this[index];
            base.RemoveItem(index);
            _owner.RemoveBoundItem(row);
            Changed(NotifyCollectionChangedAction.Remove, new[] { row });
        }

        protected override void ClearItems()
        {
            GridViewRowInfo[] rows = new GridViewRowInfo[Count];
            CopyTo(rows, 0);
            base.ClearItems();
            Changed(NotifyCollectionChangedAction.Reset, rows);
        }

        private void Changed(NotifyCollectionChangedAction action, IList rows)
        {
            if (_suspendCount == 0)
            {
                _owner.OnRowsChanged(action, rows);
            }
        }
    }

    /// <summary>
    /// A read-only list of rows (the rows a view shows, the selected rows).
    /// </summary>
    public class ReadOnlyRowCollection : ReadOnlyCollection<GridViewRowInfo>
    {
        public ReadOnlyRowCollection(IList<GridViewRowInfo> rows)
            : base(rows)
        {
        }
    }

    /// <summary>
    /// The rows a view shows, after filtering, sorting and grouping.
    /// </summary>
    public class GridViewChildRowCollection : ReadOnlyRowCollection
    {
        public GridViewChildRowCollection(IList<GridViewRowInfo> rows)
            : base(rows)
        {
        }
    }

    /// <summary>
    /// The selected rows of a grid.
    /// </summary>
    public class GridViewSelectedRowsCollection : ReadOnlyRowCollection
    {
        public GridViewSelectedRowsCollection(IList<GridViewRowInfo> rows)
            : base(rows)
        {
        }
    }
}
