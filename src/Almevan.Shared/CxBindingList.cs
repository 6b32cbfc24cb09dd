using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Almevan.Shared
{
    /// <summary>
    /// A binding list that tells (ListChanging) which items are about to be added or removed, and which were.
    /// </summary>
    public class CxBindingList<T> : BindingList<T>
    {
        #region Events

        public event ListChangingEventHandler ListChanging;

        #endregion

        #region Constructors

        public CxBindingList()
        {
        }

        public CxBindingList(IList<T> list)
            : base(list)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds the items, raising one ListChanged reset at the end.
        /// </summary>
        public void AddRange(IEnumerable<T> items)
        {
            if (items == null)
            {
                return;
            }

            bool raiseListChangedEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            try
            {
                foreach (T item in items.ToList())
                {
                    Add(item);
                }
            }
            finally
            {
                RaiseListChangedEvents = raiseListChangedEvents;
            }
            if (raiseListChangedEvents)
            {
                ResetBindings();
            }
        }

        /// <summary>
        /// Adds the items: with one ListChanged reset at the end when <paramref name="resetBindings"/> is set
        /// (the list is loaded anew), else with one ItemAdded per item (rows added to a bound list).
        /// </summary>
        public void AddRange(IEnumerable<T> items, bool resetBindings)
        {
            if (resetBindings)
            {
                AddRange(items);
            }
            else if (items != null)
            {
                foreach (T item in items.ToList())
                {
                    Add(item);
                }
            }
        }

        /// <summary>
        /// Replaces the items by the given ones, raising one ListChanged reset at the end.
        /// </summary>
        public void ResetList(IEnumerable<T> items)
        {
            List<T> newItems = items != null ? items.ToList() : new List<T>();
            bool raiseListChangedEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            try
            {
                Clear();
                foreach (T item in newItems)
                {
                    Add(item);
                }
            }
            finally
            {
                RaiseListChangedEvents = raiseListChangedEvents;
            }
            if (raiseListChangedEvents)
            {
                ResetBindings();
            }
        }

        protected override void InsertItem(int index, T item)
        {
            IList items = new List<T> { item };
            OnListChanging(new ListChangingEventArgs(ListChangingType.AddingItems, items));
            OnListChanging(new ListChangingEventArgs(ListChangingType.Add, items));
            base.InsertItem(index, item);
            OnListChanging(new ListChangingEventArgs(ListChangingType.ItemsAdded, items));
        }

        protected override void RemoveItem(int index)
        {
            IList items = new List<T> { this[index] };
            OnListChanging(new ListChangingEventArgs(ListChangingType.RemovingItems, items));
            OnListChanging(new ListChangingEventArgs(ListChangingType.Remove, items));
            base.RemoveItem(index);
            OnListChanging(new ListChangingEventArgs(ListChangingType.ItemsRemoved, items));
        }

        protected override void ClearItems()
        {
            IList items = this.ToList();
            OnListChanging(new ListChangingEventArgs(ListChangingType.RemovingItems, items));
            OnListChanging(new ListChangingEventArgs(ListChangingType.Clear, items));
            base.ClearItems();
            OnListChanging(new ListChangingEventArgs(ListChangingType.ItemsRemoved, items));
        }

        protected virtual void OnListChanging(ListChangingEventArgs e)
        {
            ListChanging?.Invoke(this, e);
        }

        #endregion
    }
}
