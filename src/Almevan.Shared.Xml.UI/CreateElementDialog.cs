/*
 * Builds a small form with a name box, a type combo box and OK/Cancel buttons, and after it
 * closes, CreateDialogResult gathers what was entered and how the form was closed.
 */
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Shared.Xml.UI.Presentation;

namespace Almevan.Shared.Xml.UI
{
    /// <summary>
    /// Asks the name (and the type, when asked for) of an element or item to create.
    /// </summary>
    public class CreateElementDialog : BaseForm
    {
        #region Private Variables

        private TextBox txtName;
        private ComboBox cboType;

        #endregion

        #region Constructors

        public CreateElementDialog(CreateElementDialogArgs args)
        {
            InitializeComponent();
            // Hiding the combo box also makes CreateDialogResult return a null Type.
            cboType.Visible = args.IsTypeVisible;

            if (args.Types != null)
            {
                // With a null Types list the combo box simply stays empty.
                cboType.Items.AddRange(args.Types.ToArray());
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns what the user entered and how the dialog was closed.
        /// </summary>
        public CreateElementDialogResult CreateDialogResult()
        {
            // InheritanceType is always Local here, whatever the user entered.
            return new CreateElementDialogResult
            {
                DialogResult = DialogResult,
                Name = txtName.Text,
                Type = cboType.Visible ? cboType.Text : null,
                InheritanceType = InheritanceType.Local
            };
        }

        #endregion

        #region Private Methods

        private void InitializeComponent()
        {
            txtName = new TextBox { Dock = DockStyle.Top, Name = "txtName" };
            cboType = new ComboBox { Dock = DockStyle.Top, Name = "cboType" };
            System.Windows.Forms.Button btnOK = new System.Windows.Forms.Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK };
            System.Windows.Forms.Button btnCancel = new System.Windows.Forms.Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel flpActions = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Name = "flpActions" };
            flpActions.Controls.AddRange(new Control[] { btnCancel, btnOK });
            Controls.Add(cboType);
            Controls.Add(txtName);
            Controls.Add(flpActions);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(320, 110);
            Name = "CreateElementDialog";
        }

        #endregion
    }
}
