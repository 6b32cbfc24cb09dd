using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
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
                List<Form> open;
                try
                {
                    open = Application.OpenForms.Cast<Form>().ToList();
                }
                catch (InvalidOperationException)
                {
                    // A wait icon's thread opened or closed its form meanwhile: the next tick looks again.
                    return;
                }
                foreach (Form form in open.Where(f => !_expected(f) && !f.GetType().Name.EndsWith("Icon") && f.Visible))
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
        /// Clicks a link of a dialog (a LinkLabel named so) as the user does.
        /// </summary>
        public static void ClickLink(Form dialog, string name)
        {
            var link = (LinkLabel)Descendants(dialog).Single(c => c.Name == name);
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
            Application.DoEvents();
        }

        /// <summary>
        /// Clicks a cell of a grid with the mouse (xdotool, at the cell's middle on the screen) and runs the forms' events.
        /// </summary>
        public static void ClickCell(Telerik.WinControls.UI.RadGridView grid, Telerik.WinControls.UI.GridViewRowInfo row, string column)
        {
            var view = Descendants(grid).OfType<DataGridView>().First();
            System.Drawing.Rectangle cell = view.GetCellDisplayRectangle(view.Columns[column].Index, grid.ChildRows.ToList().IndexOf(row), false);
            System.Drawing.Point point = view.PointToScreen(new System.Drawing.Point(cell.X + cell.Width / 2, cell.Y + cell.Height / 2));
            Process.Start("xdotool", "mousemove " + point.X + " " + point.Y + " click 1").WaitForExit();
            for (int i = 0; i < 25; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Sends the mouse and keys given through X (xdotool) from the program's message loop (Application.Run) at its first
        /// half-second tick; the loop then runs on for the ticks given, so that what they raise goes where the program sends it.
        /// </summary>
        public static void XdotoolInLoop(string arguments, int ticksAfter)
        {
            var loop = new ApplicationContext();
            int ticks = 0;
            using (var timer = new Timer { Interval = 500 })
            {
                timer.Tick += (sender, e) =>
                {
                    if (ticks++ == 0)
                    {
                        Process.Start("xdotool", arguments).WaitForExit();
                    }
                    else if (ticks > ticksAfter)
                    {
                        loop.ExitThread();
                    }
                };
                timer.Start();
                Application.Run(loop);
            }
        }

        /// <summary>
        /// Runs the forms' events, idle included, until the value is there (20 seconds at most).
        /// </summary>
        public static T WaitFor<T>(Func<T> value) where T : class
        {
            var stopwatch = Stopwatch.StartNew();
            T found;
            while ((found = value()) == null && stopwatch.Elapsed < TimeSpan.FromSeconds(20))
            {
                // Dialogs register with their presenters when the program's message loop is idle.
                Application.RaiseIdle(EventArgs.Empty);
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.NotNull(found);
            return found;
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
