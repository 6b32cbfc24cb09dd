/*
 * Collects a custom template name and hands the work to a NameCustomTemplatePresenter. The view
 * registers itself with the presenter when the form loads and forwards the Ok and Cancel clicks as
 * events. It exposes the title and the entered name as properties and unregisters from the
 * presenter when disposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Dialog asking the name of a custom template.
    /// </summary>
    public class NameCustomTemplate : BaseForm, INameCustomTemplateView
    {
        #region Member Variables
        private readonly NameCustomTemplatePresenter _presenter;
        private Label lblName;
        private TextBox txtName;
        private Button btnOk;
        private Button btnCancel;
        #endregion

        #region Events

        /// <summary>
        /// Raised with the clicked button as sender and the original click arguments.
        /// </summary>
        public event EventHandler<EventArgs> Ok_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;

        #endregion

        #region Constructor

        public NameCustomTemplate(NameCustomTemplatePresenter presenter)
        {
            _presenter = presenter;
            InitializeControls();
            // Registration waits until Load, so the presenter meets a view whose controls were
            // already built by InitializeControls.
            Load += View_Load;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets the title of the dialog.
        /// </summary>
        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// Gets/sets the name entered.
        /// </summary>
        public string CustomTemplateName
        {
            get { return txtName.Text; }
            // Null is stored as an empty string.
            set { txtName.Text = value ?? string.Empty; }
        }

        #endregion

        #region Methods

        public void CloseNameCustomTemplate()
        {
            Close();
        }

        private void InitializeControls()
        {
            lblName = new Label { AutoSize = true, Location = new Point(10, 15), Name = "lblName", Text = "Name:" };
            // Anchored left and right so the box widens with the form, while the buttons, anchored
            // top and right, keep to the right edge.
            txtName = new TextBox { Location = new Point(60, 12), Size = new Size(270, 20), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, Name = "txtName" };
            btnOk = new Button { Text = "Ok", Name = "btnOk", Size = new Size(75, 23), Location = new Point(174, 45), Anchor = AnchorStyles.Top | AnchorStyles.Right, ButtonStyle = ButtonStyle.Highlight };
            btnCancel = new Button { Text = "Cancel", Name = "btnCancel", Size = new Size(75, 23), Location = new Point(255, 45), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            btnOk.Click += btnOk_Click;
            btnCancel.Click += btnCancel_Click;

            // Enter clicks Ok and Escape clicks Cancel, both through the same Click handlers as a
            // mouse click.
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            BackColor = Color.White;
            ClientSize = new Size(340, 80);
            Controls.Add(lblName);
            Controls.Add(txtName);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "NameCustomTemplate";
        }

        #endregion

        #region Event Handlers

        private void View_Load(object sender, EventArgs e)
        {
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Ok_Clicked?.Invoke(sender, e);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancel_Clicked?.Invoke(sender, e);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // On disposal the Load handler is removed and the presenter released before the base
            // form is disposed; any exception thrown during these steps is swallowed.
            try
            {
                if (disposing)
                {
                    Load -= View_Load;
                    _presenter?.UnregisterView();
                }
                base.Dispose(disposing);
            }
            catch { }
        }
    }
}
