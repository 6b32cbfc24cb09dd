using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Almevan.Tests
{
    /// <summary>
    /// What a user finds wrong on a shown form laid out from its resources: a visible control of no size (but an empty
    /// label sized to its text) or outside the form, two labels, fields or buttons covering each other, and (for a
    /// dialog) a label or button without text.
    /// </summary>
    internal static class FormLayout
    {
        public static List<string> Problems(Form form, bool texts)
        {
            var problems = new List<string>();
            Rectangle client = form.RectangleToScreen(form.ClientRectangle);
            var shown = DialogWatcher.Descendants(form).Where(c => c.Visible).ToList();
            foreach (Control control in shown)
            {
                Rectangle bounds = ScreenBounds(control);
                if (bounds.Width <= 0 || bounds.Height <= 0)
                {
                    if (!control.AutoSize || !string.IsNullOrEmpty(control.Text))
                    {
                        problems.Add(Describe(form, control) + " has no size");
                    }
                }
                else if (!client.Contains(bounds))
                {
                    problems.Add(Describe(form, control) + " " + bounds + " lies outside the form " + client);
                }
            }

            var fields = shown.Where(c => c is Label || c is TextBoxBase || c is ButtonBase || c is ListControl).ToList();
            for (int i = 0; i < fields.Count; i++)
            {
                for (int j = i + 1; j < fields.Count; j++)
                {
                    if (ScreenBounds(fields[i]).IntersectsWith(ScreenBounds(fields[j])))
                    {
                        problems.Add(Describe(form, fields[i]) + " and " + fields[j].Name + " cover each other");
                    }
                }
            }

            if (texts)
            {
                foreach (Control control in fields.Where(c => (c is Label || c is ButtonBase) && string.IsNullOrEmpty(c.Text)))
                {
                    problems.Add(Describe(form, control) + " shows no text");
                }
            }
            return problems;
        }

        private static Rectangle ScreenBounds(Control control)
        {
            return control.Parent.RectangleToScreen(control.Bounds);
        }

        /// <summary>
        /// The control's name (its type when it has none) after the names of the controls around it.
        /// </summary>
        private static string Describe(Form form, Control control)
        {
            var path = new List<string>();
            for (Control c = control; c != null && c != form; c = c.Parent)
            {
                path.Insert(0, string.IsNullOrEmpty(c.Name) ? c.GetType().Name : c.Name);
            }
            return (string.IsNullOrEmpty(form.Name) ? form.GetType().Name : form.Name) + "." + string.Join(".", path);
        }
    }
}
