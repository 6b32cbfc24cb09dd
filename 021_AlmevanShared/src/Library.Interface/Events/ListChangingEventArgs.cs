using System;

namespace Almevan.Shared
{
    public enum ListChangingType
    {
        Add,
        Clear,
        Remove
    }

    public delegate void ListChangingEventHandler(Object sender, ListChangingEventArgs e);
}
