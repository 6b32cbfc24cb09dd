// Stands in for Telerik WinControls (no registry serves it): change notifications of the grid's row and descriptor lists.
using System;
using System.Collections;

namespace Telerik.WinControls.Data
{
    /// <summary>
    /// The kind of change of a list.
    /// </summary>
    public enum NotifyCollectionChangedAction
    {
        Add,
        Remove,
        Replace,
        Move,
        Reset,
        Batch,
        ItemChanging,
        ItemChanged
    }

    /// <summary>
    /// Describes a change of a list: its kind and the items added or removed.
    /// </summary>
    public class NotifyCollectionChangedEventArgs : EventArgs
    {
        public NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction action)
            : this(action, null, -1)
        {
        }

        public NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction action, IList items, int index)
        {
            Action = action;
            if (action == NotifyCollectionChangedAction.Remove)
            {
                OldItems = items;
                OldStartingIndex = index;
            }
            else
            {
                NewItems = items;
                NewStartingIndex = index;
            }
        }

        /// <summary>The kind of change.</summary>
        public NotifyCollectionChangedAction Action { get; private set; }

        /// <summary>The items added or changed.</summary>
        public IList NewItems { get; private set; }

        /// <summary>The items removed.</summary>
        public IList OldItems { get; private set; }

        public int NewStartingIndex { get; private set; }
        public int OldStartingIndex { get; private set; }
    }

    public delegate void NotifyCollectionChangedEventHandler(object sender, NotifyCollectionChangedEventArgs e);
}
