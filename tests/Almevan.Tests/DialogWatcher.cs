using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace Almevan.Tests
{
    /// <summary>
    /// Closes every form a job opens besides the ones the test expects and the progress, wait and loading
    /// indicators (an error or warning box, say) and keeps what it said, so that no modal dialog is left
    /// waiting and the test can assert none came.
    /// </summary>
    public sealed class DialogWatcher : IDisposable
    {
        private readonly Timer _timer = new Timer { Interval = 200 };
        private readonly Func<Form, bool> _expected;

        public DialogWatcher(Func<Form, bool> expected)
        {
            _expected = expected;
            _timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => !_expected(f) && !f.GetType().Name.EndsWith("Icon") && f.Visible).ToList())
                {
                    Closed.Add(form.Text + ": " + string.Join(" ", Descendants(form).Select(c => c.Text).Where(t => !string.IsNullOrEmpty(t))));
                    form.Close();
                }
            };
            _timer.Start();
        }

        /// <summary>
        /// Gets the title and texts of each dialog closed.
        /// </summary>
        public List<string> Closed { get; } = new List<string>();

        public void Dispose()
        {
            _timer.Dispose();
        }

        public static IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control descendant in Descendants(child))
                {
                    yield return descendant;
                }
            }
        }

        /// <summary>
        /// Gets the items of a menu and of all its sub-menus.
        /// </summary>
        public static IEnumerable<ToolStripItem> MenuItems(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                yield return item;
                var menuItem = item as ToolStripMenuItem;
                if (menuItem != null)
                {
                    foreach (ToolStripItem child in MenuItems(menuItem.DropDownItems))
                    {
                        yield return child;
                    }
                }
            }
        }
    }
}
