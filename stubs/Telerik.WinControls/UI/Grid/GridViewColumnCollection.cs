// Stands in for Telerik WinControls (no registry serves it): the columns of a grid template.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The columns of a template, by index or name; changes are shown by the owning grid.
    /// </summary>
    public class GridViewColumnCollection : Collection<GridViewDataColumn>
    {
        private readonly GridViewTemplate _owner;

        public GridViewColumnCollection(GridViewTemplate owner)
        {
            _owner = owner;
        }

        /// <summary>The template that holds the columns.</summary>
        public GridViewTemplate Owner
        {
            get { return _owner; }
        }

        /// <summary>The column with a name (null when none).</summary>
        public GridViewDataColumn this[string name]
        {
            get
            {
                int index = IndexOf(name);
                return index >= 0 ? this[index] : null;
            }
        }

        /// <summary>Adds a text column for a field.</summary>
        public GridViewDataColumn Add(string fieldName)
        {
            GridViewTextBoxColumn column = new GridViewTextBoxColumn(fieldName);
            Add(column);
            return column;
        }

        /// <summary>Adds a text column with a name, field and header.</summary>
        public GridViewDataColumn Add(string name, string headerText, string fieldName)
        {
            GridViewTextBoxColumn column = new GridViewTextBoxColumn(name, fieldName) { HeaderText = headerText };
            Add(column);
            return column;
        }

        /// <summary>Adds several columns.</summary>
        public void AddRange(params GridViewDataColumn[] columns)
        {
            _owner.SuspendColumnNotifications();
            try
            {
                foreach (GridViewDataColumn column in columns)
                {
                    Add(column);
                }
            }
            finally
            {
                _owner.ResumeColumnNotifications();
            }
        }

        /// <summary>Adds several columns.</summary>
        public void AddRange(IEnumerable<GridViewDataColumn> columns)
        {
            _owner.SuspendColumnNotifications();
            try
            {
                foreach (GridViewDataColumn column in columns)
                {
                    Add(column);
                }
            }
            finally
            {
                _owner.ResumeColumnNotifications();
            }
        }

        /// <summary>Whether a column has the name.</summary>
        public bool Contains(string name)
        {
            return IndexOf(name) >= 0;
        }

        /// <summary>The index of the column with a name, or -1.</summary>
        public int IndexOf(string name)
        {
            for (int i = 0; i < Count; i++)
            {
                if (string.Equals(this[i].Name, name, StringComparison.Ordinal))
                {
                    return i;
                }
            }
            for (int i = 0; i < Count; i++)
            {
                if (string.Equals(this[i].Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>Removes the column with a name.</summary>
        public bool Remove(string name)
        {
            int index = IndexOf(name);
            if (index < 0)
            {
                return false;
            }
            RemoveAt(index);
            return true;
        }

        /// <summary>Moves a column to another position.</summary>
        public void Move(int oldIndex, int newIndex)
        {
            GridViewDataColumn column = this[oldIndex];
            _owner.SuspendColumnNotifications();
            try
            {
                RemoveAt(oldIndex);
                Insert(Math.Min(newIndex, Count), column);
            }
            finally
            {
                _owner.ResumeColumnNotifications();
            }
        }

        public GridViewDataColumn[] ToArray()
        {
            GridViewDataColumn[] result = new GridViewDataColumn[Count];
            CopyTo(result, 0);
            return result;
        }

        protected override void InsertItem(int index, GridViewDataColumn item)
        {
            item.OwnerTemplate = _owner;
            base.InsertItem(index, item);
            _owner.OnColumnsChanged();
        }

        protected override void SetItem(int index, GridViewDataColumn item)
        {
            this[index].OwnerTemplate = null;
            item.OwnerTemplate = _owner;
            base.SetItem(index, item);
            _owner.OnColumnsChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].OwnerTemplate = null;
            base.RemoveItem(index);
            _owner.OnColumnsChanged();
        }

        protected override void ClearItems()
        {
            foreach (GridViewColumn column in this)
            {
                column.OwnerTemplate = null;
            }
            base.ClearItems();
            _owner.OnColumnsChanged();
        }
    }
}
