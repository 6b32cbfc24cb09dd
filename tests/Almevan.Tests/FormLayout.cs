using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Almevan.Tests
{
    /// <summary>
    /// What a user finds wrong on a shown form laid out from its resources: a visible control of no size (but an empty
    /// label sized to its text), outside the form or mostly outside its parent (but a scrolled one), an auto-sized label
    /// held to a width but not as tall as its wrapped text, a button narrower than its text, a link with a left or top
    /// padding (Mono offsets and clips its text by it twice), two labels, fields or buttons covering each other, an
    /// expand/collapse button's white text on a light face, and (for a dialog) a label or button without text.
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
                else if (!(control.Parent is ScrollableControl && ((ScrollableControl)control.Parent).AutoScroll) && IsMostlyHidden(Rectangle.Intersect(control.Parent.ClientRectangle, control.Bounds), control.Size))
                {
                    problems.Add(Describe(form, control) + " " + control.Bounds + " lies outside its parent " + control.Parent.ClientRectangle);
                }
                if (control is Label && control.AutoSize && control.MaximumSize.Width > 0 && control.Height < control.GetPreferredSize(new Size(control.Width, 0)).Height)
                {
                    problems.Add(Describe(form, control) + " shows " + control.Height + " px of its " + control.GetPreferredSize(new Size(control.Width, 0)).Height + " px text");
                }
                if (control is Button && !control.AutoSize && TextRenderer.MeasureText(control.Text, control.Font).Width > control.ClientSize.Width)
                {
                    problems.Add(Describe(form, control) + " " + control.Size + " cuts its text '" + control.Text + "'");
                }
                if (control is LinkLabel && (control.Padding.Left > 0 || control.Padding.Top > 0))
                {
                    problems.Add(Describe(form, control) + " cuts its text by its padding " + control.Padding);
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

            // The expand/collapse buttons draw their text white over their background image.
            foreach (Almevan.Shared.UI.ButtonExpandCollapse button in shown.OfType<Almevan.Shared.UI.ButtonExpandCollapse>())
            {
                using (var bitmap = new Bitmap(button.Width, button.Height))
                {
                    button.DrawToBitmap(bitmap, new Rectangle(Point.Empty, button.Size));
                    if (bitmap.GetPixel(button.Width / 2, 2).GetBrightness() > 0.5f)
                    {
                        problems.Add(Describe(form, button) + " draws its white text on a light face");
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

        private static bool IsMostlyHidden(Rectangle shown, Size size)
        {
            return shown.Width * 2 < size.Width || shown.Height * 2 < size.Height;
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
