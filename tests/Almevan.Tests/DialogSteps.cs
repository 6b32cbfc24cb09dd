using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace Almevan.Tests
{
    /// <summary>
    /// Answers a dialog as a user does: each step runs on a timer tick while a dialog of that type is shown, until it
    /// says it is done; the run ends once the steps are taken and the dialog is closed (30 s at most).
    /// </summary>
    public static class DialogSteps
    {
        /// <summary>
        /// Runs the action that shows the dialog, taking the steps in the dialog it shows; gives the number of steps taken.
        /// </summary>
        public static int Run<T>(Action open, params Func<T, bool>[] steps) where T : Form
        {
            int step = 0;
            bool busy = false;
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) =>
                {
                    T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(p => p.Visible);
                    if (busy || dialog == null || step >= steps.Length)
                    {
                        return;
                    }
                    busy = true;
                    try
                    {
                        if (steps[step](dialog))
                        {
                            step++;
                        }
                    }
                    finally
                    {
                        busy = false;
                    }
                };
                timer.Start();
                open();

                // Most dialogs are shown modeless (BaseForm.ShowModal disables their owner): they are answered here, the idle
                // moments raised as a message loop does (dialogs register with their presenter then).
                DateTime end = DateTime.Now.AddSeconds(30);
                while ((step < steps.Length || Application.OpenForms.OfType<T>().Any(p => p.Visible)) && DateTime.Now < end)
                {
                    Application.DoEvents();
                    Application.RaiseIdle(EventArgs.Empty);
                    System.Threading.Thread.Sleep(20);
                }
            }
            return step;
        }

        /// <summary>
        /// Gets the control of that name in a form.
        /// </summary>
        public static TControl Get<TControl>(Control form, string name) where TControl : Control
        {
            return (TControl)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Types a text in a text box of the form and leaves it (its binding takes the text when validated).
        /// </summary>
        public static void Type(Form form, string name, string text)
        {
            Get<Control>(form, name).Text = text;
            form.ValidateChildren();
        }

        /// <summary>
        /// Clicks a link label of the form.
        /// </summary>
        public static void ClickLink(Form form, string name)
        {
            var link = Get<LinkLabel>(form, name);
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
        }

        /// <summary>
        /// Clicks a button of the form.
        /// </summary>
        public static void Click(Form form, string name)
        {
            Get<Button>(form, name).PerformClick();
        }
    }
}
