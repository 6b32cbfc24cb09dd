/*
 * Feedback dialog with a multi-line text box and Send and Cancel buttons, whose clicks are only
 * re-raised as events. The view registers with its presenter when the form loads, not in the
 * constructor, and unregisters in Dispose. Message and CloseSendFeedback are what a caller reads
 * and calls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Dialog in which the user writes a feedback message sent to the maker.
    /// </summary>
    public class SendFeedback : BaseForm, ISendFeedbackView
    {
        #region Member Variables
        private readonly SendFeedbackPresenter _presenter;
        private Label lblMessage;
        private TextBox txtMessage;
        private Panel panelMenu;
        private Button btnSend;
        private Button btnCancel;
        #endregion

        #region Events

        public event EventHandler<EventArgs> Send_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;

        #endregion

        #region Constructor

        public SendFeedback(SendFeedbackPresenter presenter)
        {
            _presenter = presenter;
            InitializeControls();
            // Registration waits for Load, so the presenter gets the view only once the form is
            // about to be shown.
            Load += View_Load;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The feedback written by the user.
        /// </summary>
        public string Message
        {
            get { return txtMessage.Text; }
        }

        #endregion

        #region Methods

        public void CloseSendFeedback()
        {
            Close();
        }

        private void InitializeControls()
        {
            lblMessage = new Label { Dock = DockStyle.Top, Height = 24, Name = "lblMessage", Text = "Your comments or suggestions:", Padding = new Padding(6, 6, 0, 0) };
            txtMessage = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical, Name = "txtMessage" };
            // The buttons sit at the right of the 390-wide panel, where 303 + 75 leaves a 12-pixel
            // margin. Their Top and Right anchors keep that distance from the right edge when the
            // form is resized.
            btnSend = new Button { Text = "Send", Name = "btnSend", Size = new Size(75, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(222, 8), ButtonStyle = ButtonStyle.Highlight };
            btnCancel = new Button { Text = "Cancel", Name = "btnCancel", Size = new Size(75, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(303, 8) };
            panelMenu = new Panel { Dock = DockStyle.Bottom, Size = new Size(390, 40), Name = "panelMenu" };
            panelMenu.Controls.Add(btnSend);
            panelMenu.Controls.Add(btnCancel);
            btnSend.Click += btnSend_Click;
            btnCancel.Click += btnCancel_Click;

            // Escape clicks btnCancel, which raises Cancel_Clicked as a mouse click would.
            CancelButton = btnCancel;
            BackColor = Color.White;
            ClientSize = new Size(390, 260);
            // The Fill control is added first so it docks last: panelMenu takes the bottom,
            // lblMessage the top and txtMessage the rest.
            Controls.Add(txtMessage);
            Controls.Add(lblMessage);
            Controls.Add(panelMenu);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SendFeedback";
            Text = "Send Feedback";
        }

        #endregion

        #region Event Handlers

        private void View_Load(object sender, EventArgs e)
        {
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            // The button's sender and arguments are passed on unchanged.
            Send_Clicked?.Invoke(sender, e);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancel_Clicked?.Invoke(sender, e);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Unhooks Load and unregisters from the presenter before base disposal.
                    Load -= View_Load;
                    _presenter?.UnregisterView();
                }
                base.Dispose(disposing);
            }
            catch { }
        }
    }
}
