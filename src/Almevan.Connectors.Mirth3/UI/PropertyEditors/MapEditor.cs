using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Almevan.Connectors.Mirth3.UI.PropertyEditors
{
    /// <summary>
    /// Edits the entries of a connector's set (HTTP headers, parameters), one entry a line, in a window.
    /// </summary>
    public class MapEditor : UITypeEditor
    {
        #region Methods
        /// <summary>
        /// The entries are edited in a window.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Shows the entries, one a line, and puts the accepted lines back into the set.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var entries = value as LinkedHashSet;
            var editorService = provider != null ? provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService : null;
            if (entries == null || editorService == null)
            {
                return value;
            }

            using (var form = new Form())
            using (var textBox = new TextBox())
            using (var okButton = new Button())
            {
                form.Text = context != null && context.PropertyDescriptor != null ? context.PropertyDescriptor.DisplayName : string.Empty;
                form.Width = 480;
                form.Height = 360;
                textBox.Multiline = true;
                textBox.AcceptsReturn = true;
                textBox.ScrollBars = ScrollBars.Both;
                textBox.Dock = DockStyle.Fill;
                textBox.Lines = entries.Entries.ToArray();
                okButton.Text = "OK";
                okButton.Dock = DockStyle.Bottom;
                okButton.DialogResult = DialogResult.OK;
                form.Controls.Add(textBox);
                form.Controls.Add(okButton);

                if (editorService.ShowDialog(form) == DialogResult.OK)
                {
                    entries.Entries = textBox.Lines.Where(line => line.Length > 0).ToList();
                }
            }

            return entries;
        }
        #endregion
    }
}
