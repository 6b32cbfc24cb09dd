using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Almevan.Shared.UI.Util
{
    /// <summary>
    /// Builds menus from the <see cref="MenuEntry"/> lists the presenters give (actions), and the recent file lists of the File menus.
    /// </summary>
    public static class MenuUtil
    {
        #region Constants
        private const string RECENT_FILE_ITEM_NAME = "mnuRecentFile_";
        #endregion

        #region Actions

        /// <summary>
        /// Remove all items of a collection (and of their sub menus), unbinding the click handler they were given.
        /// </summary>
        public static void ClearToolStripItemCollection(this ToolStripItemCollection items, EventHandler itemClicked)
        {
            if (items == null)
            {
                return;
            }

            foreach (ToolStripItem item in items.Cast<ToolStripItem>().ToList())
            {
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                if (menuItem != null)
                {
                    ClearToolStripItemCollection(menuItem.DropDownItems, itemClicked);
                }
                if (itemClicked != null)
                {
                    item.Click -= itemClicked;
                }
                items.Remove(item);
                item.Dispose();
            }
        }

        /// <summary>
        /// Add an item per menu entry (a sub menu for an entry with entries, a separator between entry groups);
        /// each item holds its entry in its Tag and calls the click handler.
        /// </summary>
        /// <param name="items">the collection to fill</param>
        /// <param name="entries">the entries</param>
        /// <param name="isContextMenu">true for a context menu: the shortcut keys are only shown, the main menu handles them</param>
        /// <param name="itemClicked">the click handler of the items</param>
        public static void AddToolStripItemsToCollection(this ToolStripItemCollection items, List<MenuEntry> entries, bool isContextMenu, EventHandler itemClicked)
        {
            if (items == null || entries == null)
            {
                return;
            }

            int? groupID = null;
            foreach (MenuEntry entry in entries)
            {
                if (entry == null)
                {
                    continue;
                }

                if (groupID.HasValue && groupID.Value != entry.GroupID)
                {
                    items.Add(new ToolStripSeparator());
                }
                groupID = entry.GroupID;

                // The display name is shown as written: an ampersand is not a mnemonic ("Find & Replace").
                ToolStripMenuItem item = new ToolStripMenuItem(entry.DisplayName != null ? entry.DisplayName.Replace("&", "&&") : null)
                {
                    Enabled = entry.Enabled,
                    Checked = entry.Checked,
                    Tag = entry
                };

                if (entry.ShortcutKeys != Keys.None)
                {
                    if (isContextMenu)
                    {
                        item.ShortcutKeyDisplayString = new KeysConverter().ConvertToString(entry.ShortcutKeys);
                    }
                    else
                    {
                        item.ShortcutKeys = entry.ShortcutKeys;
                    }
                }

                if (entry.ContainsMenuEntries)
                {
                    AddToolStripItemsToCollection(item.DropDownItems, entry.MenuEntries, isContextMenu, itemClicked);
                }
                else if (itemClicked != null)
                {
                    item.Click += itemClicked;
                }

                items.Add(item);
            }
        }

        /// <summary>
        /// Click handler of action items: performs the action of the item's entry.
        /// </summary>
        public static void ItemClickEventHandler(object sender, EventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;
            MenuEntry entry = item != null ? item.Tag as MenuEntry : null;
            if (entry != null)
            {
                entry.PerformAction();
            }
        }

        #endregion

        #region Recent Files

        /// <summary>
        /// Show the recent files in a menu: one item per file (its path in the Tag), after <paramref name="insertAfter"/>
        /// (at the top of the menu when null); <paramref name="separator"/> is shown only when there are recent files.
        /// A menu that holds only recent files is disabled when there are none.
        /// </summary>
        public static void UpdateRecentFiles(ToolStripMenuItem menu, List<string> recentFiles, EventHandler recentFileClicked, ToolStripItem insertAfter, ToolStripItem separator)
        {
            if (menu == null)
            {
                return;
            }

            UnbindEvent(menu, recentFileClicked);

            int index = insertAfter != null ? menu.DropDownItems.IndexOf(insertAfter) + 1 : 0;
            int count = 0;
            foreach (string recentFile in recentFiles ?? new List<string>())
            {
                if (string.IsNullOrEmpty(recentFile))
                {
                    continue;
                }

                count++;
                ToolStripMenuItem item = new ToolStripMenuItem(string.Format("&{0} {1}", count, Path.GetFileName(recentFile)))
                {
                    Name = RECENT_FILE_ITEM_NAME + count,
                    Tag = recentFile,
                    ToolTipText = recentFile
                };
                if (recentFileClicked != null)
                {
                    item.Click += recentFileClicked;
                }
                menu.DropDownItems.Insert(index++, item);
            }

            if (separator != null)
            {
                separator.Visible = count > 0;
            }
            if (insertAfter == null)
            {
                menu.Enabled = count > 0;
            }
        }

        /// <summary>
        /// Remove the recent file items of a menu, unbinding their click handler.
        /// </summary>
        public static void UnbindEvent(ToolStripMenuItem menu, EventHandler recentFileClicked)
        {
            if (menu == null)
            {
                return;
            }

            foreach (ToolStripItem item in menu.DropDownItems.Cast<ToolStripItem>().Where(entry => entry.Name != null && entry.Name.StartsWith(RECENT_FILE_ITEM_NAME)).ToList())
            {
                if (recentFileClicked != null)
                {
                    item.Click -= recentFileClicked;
                }
                menu.DropDownItems.Remove(item);
                item.Dispose();
            }
        }

        #endregion
    }
}
