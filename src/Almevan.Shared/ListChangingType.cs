/*
 * Kinds of change to a list, plus the delegate that handles ListChangingEventArgs events.
 */
using System;

namespace Almevan.Shared
{
    public enum ListChangingType
    {
        Add,
        Clear,
        Remove,
        AddingItems,
        ItemsAdded,
        ItemsRemoved,
        RemovingItems
    }

    public delegate void ListChangingEventHandler(Object sender, ListChangingEventArgs e);
}
