// Stands in for Telerik WinControls (no registry serves it): the context menu of the controls, shown as a ContextMenuStrip.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A menu item: text, click.
    /// </summary>
    public class RadMenuItem : RadItem
    {
        public RadMenuItem()
        {
        }

        public RadMenuItem(string text)
        {
            Text = text;
        }

        public Image Image { get; set; }
        public bool IsChecked { get; set; }
    }

    /// <summary>
    /// A menu separator (its text is empty).
    /// </summary>
    public class RadMenuSeparatorItem : RadMenuItem
    {
    }

    /// <summary>
    /// A popup menu; its items are shown in a ContextMenuStrip and clicking one raises its Click.
    /// </summary>
    public class RadDropDownMenu : IDisposable
    {
        private readonly RadItemOwnerCollection _items = new RadItemOwnerCollection();
        private int _updateCount;

        /// <summary>The items.</summary>
        public RadItemOwnerCollection Items
        {
            get { return _items; }
        }

        public void SuspendLayout()
        {
        }

        public void ResumeLayout()
        {
        }

        public void ResumeLayout(bool performLayout)
        {
        }

        public void SuspendUpdate()
        {
            _updateCount++;
        }

        public void ResumeUpdate()
        {
            if (_updateCount > 0)
            {
                _updateCount--;
            }
        }

        /// <summary>Shows the visible items at a point of a control.</summary>
        public void Show(Control control, Point location)
        {
            ContextMenuStrip strip = new ContextMenuStrip();
            foreach (RadItem item in _items)
            {
                if (item.Visibility != ElementVisibility.Visible)
                {
                    continue;
                }
                if (item is RadMenuSeparatorItem || string.IsNullOrEmpty(item.Text))
                {
                    strip.Items.Add(new ToolStripSeparator());
                    continue;
                }
                RadItem target = item;
                ToolStripMenuItem menuItem = new ToolStripMenuItem(item.Text) { Enabled = item.Enabled };
                menuItem.Click += (sender, e) => target.PerformClick();
                strip.Items.Add(menuItem);
            }
            if (strip.Items.Count == 0)
            {
                strip.Dispose();
                return;
            }
            strip.Closed += (sender, e) => control.BeginInvoke(new Action(strip.Dispose));
            strip.Show(control, location);
        }

        public void Dispose()
        {
            _items.Clear();
        }
    }
}
