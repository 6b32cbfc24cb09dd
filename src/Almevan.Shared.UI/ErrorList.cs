/*
 * Shows a title, a message and a block of error text in a modal, read-only dialog. The static
 * ShowErrorList builds the form, shows it over the given owner when there is one, and disposes it
 * once the dialog returns. The controls are built in code by InitializeControls before the
 * constructor fills in their texts, and a null title, message or errors argument becomes empty
 * text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Dialog showing a message above the list of errors it is about (read-only, can be copied).
    /// </summary>
    public class ErrorList : BaseForm
    {
        #region Member Variables
        private Label lblMessage;
        private TextBox txtErrors;
        private Panel panelMenu;
        private Button btnOk;
        #endregion

        #region Constructor

        /// <summary>
        /// InitializeControls must run first: the label and text box it creates are null until
        /// then, so setting their Text earlier would throw.
        /// </summary>
        public ErrorList(string title, string message, string errors)
        {
            InitializeControls();
            Text = title ?? string.Empty;
            lblMessage.Text = message ?? string.Empty;
            txtErrors.Text = errors ?? string.Empty;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Show the errors modally over a form.
        /// </summary>
        public static void ShowErrorList(Form owner, string title, string message, string errors)
        {
            // A form shown with ShowDialog is only hidden when it closes, not disposed, so the
            // using block releases it after the modal loop ends.
            using (ErrorList errorList = new ErrorList(title, message, errors))
            {
                if (owner != null)
                {
                    errorList.ShowDialog(owner);
                }
                else
                {
                    errorList.ShowDialog();
                }
            }
        }

        private void InitializeControls()
        {
            lblMessage = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 40, Padding = new Padding(8), Name = "lblMessage" };
            txtErrors = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, BackColor = Color.White, Name = "txtErrors" };
            // X = 407 is the client width 490 minus the button width 75 minus an 8 pixel margin;
            // the right anchor keeps that margin when the dialog is resized.
            btnOk = new Button { Text = "Ok", Name = "btnOk", DialogResult = DialogResult.OK, Size = new Size(75, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(407, 8) };
            panelMenu = new Panel { Dock = DockStyle.Bottom, Size = new Size(490, 40), Name = "panelMenu" };
            panelMenu.Controls.Add(btnOk);

            // Enter and Escape both press Ok, which closes the dialog with DialogResult.OK, since
            // the dialog has nothing to cancel.
            AcceptButton = btnOk;
            CancelButton = btnOk;
            BackColor = Color.White;
            ClientSize = new Size(490, 320);
            // Docking is laid out from the last added control back to the first, so the bottom
            // panel and top label claim their space before the Fill text box takes the rest.
            Controls.Add(txtErrors);
            Controls.Add(lblMessage);
            Controls.Add(panelMenu);
            MinimizeBox = false;
            Name = "ErrorList";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        #endregion
    }
}
