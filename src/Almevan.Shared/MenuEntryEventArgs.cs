using System;

namespace Almevan.Shared
{
    /// <summary>
    /// Raised when a menu entry is clicked; a handler sets Handled when it performed the action.
    /// </summary>
    public class MenuEntryEventArgs : EventArgs
    {
        public MenuEntryEventArgs(MenuEntry menuEntry)
        {
            MenuEntry = menuEntry;
        }

        public MenuEntry MenuEntry { get; private set; }

        public bool Handled { get; set; }
    }
}
