/*
 * Tree node for a menu item. It holds label, enabled, checked and shortcut state, an arbitrary
 * Value, group and sequence numbers, a callback, and child entries that are created on demand. The
 * copy constructor clones the child tree recursively but shares the Value and handler references.
 * PerformAction invokes the handler and reports whether it set Handled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Almevan.Shared
{
    public class MenuEntry
    {
        private string _displayName;
        private List<MenuEntry> _entries;

        public MenuEntry()
        {
            // Only this constructor enables the entry. The copy constructor called with null
            // leaves Enabled false.
            Enabled = true;
            ShortcutKeys = Keys.None;
        }

        public MenuEntry(MenuEntry copy)
        {
            if (copy != null)
            {
                DisplayName = copy.DisplayName;
                Enabled = copy.Enabled;
                ShortcutKeys = copy.ShortcutKeys;
                Value = copy.Value;
                EventHandler = copy.EventHandler;
                Checked = copy.Checked;
                GroupID = copy.GroupID;
                Sequence = copy.Sequence;

                // Skipping childless sources avoids creating an empty list in the copy, so
                // ContainsMenuEntries stays cheap and false.
                if (copy.ContainsMenuEntries)
                {
                    MenuEntries.AddRange(copy.MenuEntries.Select(entry => new MenuEntry(entry)));
                }
            }
        }

        public bool Enabled { get; set; }
        public Keys ShortcutKeys { get; set; }
        public Object Value { get; set; }
        public MenuEntryEventHandler EventHandler { get; set; }
        public bool Checked { get; set; }
        public Int32 GroupID { get; set; }
        public Int32 Sequence { get; set; }

        public List<MenuEntry> MenuEntries
        {
            get
            {
                if (_entries == null)
                {
                    _entries = new List<MenuEntry>();
                }
                return _entries;
            }
        }

        public bool ContainsMenuEntries
        {
            get { return _entries != null && _entries.Count > 0; }
        }

        public string DisplayName
        {
            get { return _displayName ?? string.Empty; }
            set { _displayName = value; }
        }

        public bool PerformAction()
        {
            var args = new MenuEntryEventArgs(this);
            if (EventHandler != null)
            {
                EventHandler(args);
            }

            // Returns whatever Handled holds after the handler runs. Without a handler, it is the
            // value MenuEntryEventArgs starts with.
            return args.Handled;
        }
    }
}
