using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Almevan.Connectors.Mirth3.UI.PropertyEditors
{
    /// <summary>
    /// Edits a connector's template (the script or velocity text Mirth sends) in a multi-line text window.
    /// </summary>
    public class CodeTemplateEditor : UITypeEditor
    {
        #region Methods
        /// <summary>
        /// The template is edited in a window.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Shows the template in a window and returns the edited text when accepted.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var editorService = provider != null ? provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService : null;
            if (editorService == null)
            {
                return value;
            }

            using (var form = new Form())
            using (var textBox = new TextBox())
            using (var okButton = new Button())
            {
                form.Text = context != null && context.PropertyDescriptor != null ? context.PropertyDescriptor.DisplayName : string.Empty;
                form.Width = 640;
                form.Height = 480;
                textBox.Multiline = true;
                textBox.AcceptsReturn = true;
                textBox.AcceptsTab = true;
                textBox.ScrollBars = ScrollBars.Both;
                textBox.WordWrap = false;
                textBox.Dock = DockStyle.Fill;
                textBox.Text = value as string ?? string.Empty;
                okButton.Text = "OK";
                okButton.Dock = DockStyle.Bottom;
                okButton.DialogResult = DialogResult.OK;
                form.Controls.Add(textBox);
                form.Controls.Add(okButton);

                if (editorService.ShowDialog(form) == DialogResult.OK)
                {
                    return textBox.Text;
                }
            }

            return value;
        }
        #endregion
    }
}
