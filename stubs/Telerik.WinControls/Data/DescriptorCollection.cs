// Stands in for Telerik WinControls (no registry serves it): the base of the sort, group and filter descriptor collections.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Telerik.WinControls.Data
{
    /// <summary>
    /// A list of descriptors that tells its owner (a grid template) when it changes.
    /// </summary>
    public class DescriptorCollection<T> : Collection<T>
    {
        private int _suspendCount;

        /// <summary>Raised after every change (once after AddRange).</summary>
        public event EventHandler CollectionChanged;

        /// <summary>Adds several descriptors with one change notification.</summary>
        public void AddRange(params T[] items)
        {
            AddRange((IEnumerable<T>)items);
        }

        /// <summary>Adds several descriptors with one change notification.</summary>
        public void AddRange(IEnumerable<T> items)
        {
            _suspendCount++;
            try
            {
                foreach (T item in items)
                {
                    Add(item);
                }
            }
            finally
            {
                _suspendCount--;
            }
            OnCollectionChanged();
        }

        /// <summary>Whether a descriptor names the property.</summary>
        public bool Contains(string propertyName)
        {
            return IndexOf(propertyName) >= 0;
        }

        /// <summary>The index of the first descriptor naming the property, or -1.</summary>
        public int IndexOf(string propertyName)
        {
            for (int i = 0; i < Count; i++)
            {
                if (string.Equals(GetPropertyName(this[i]), propertyName, StringComparison.Ordinal))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>Removes the descriptors naming the property.</summary>
        public bool Remove(string propertyName)
        {
            bool removed = false;
            for (int i = Count - 1; i >= 0; i--)
            {
                if (string.Equals(GetPropertyName(this[i]), propertyName, StringComparison.Ordinal))
                {
                    RemoveAt(i);
                    removed = true;
                }
            }
            return removed;
        }

        protected virtual string GetPropertyName(T item)
        {
            return null;
        }

        protected void OnCollectionChanged()
        {
            if (_suspendCount == 0)
            {
                CollectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            OnCollectionChanged();
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            OnCollectionChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            OnCollectionChanged();
        }

        protected override void ClearItems()
        {
            bool hadItems = Count > 0;
            base.ClearItems();
            if (hadItems)
            {
                OnCollectionChanged();
            }
        }
    }
}
