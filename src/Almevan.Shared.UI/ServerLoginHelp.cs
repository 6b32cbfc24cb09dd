/*
 * Shows fixed help text above an Ok button; the click is re-raised as Ok_Clicked, and
 * CloseServerLoginHelp closes the window on request. Registration with the presenter waits for
 * Load and is undone in Dispose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Help window of the server login: what the user name, password and server address are.
    /// </summary>
    public class ServerLoginHelp : BaseForm, IServerLoginHelpView
    {
        #region Member Variables
        private readonly ServerLoginHelpPresenter _presenter;
        private Label lblHelp;
        private Button btnOk;
        #endregion

        #region Events

        public event EventHandler<EventArgs> Ok_Clicked;

        #endregion

        #region Constructor

        public ServerLoginHelp(ServerLoginHelpPresenter presenter)
        {
            _presenter = presenter;
            InitializeControls();
            Load += View_Load;
        }

        #endregion

        #region Methods

        public void CloseServerLoginHelp()
        {
            Close();
        }

        private void InitializeControls()
        {
            lblHelp = new Label
            {
                Dock = DockStyle.Fill,
                Padding = new Padding(10),
                Name = "lblHelp",
                Text = "Enter the user name and the password your administrator gave you for the library server. "
                     + "The server address is set in the options (library server settings)."
            };
            btnOk = new Button { Text = "Ok", Name = "btnOk", Dock = DockStyle.Bottom, Height = 28 };
            btnOk.Click += btnOk_Click;

            // Enter clicks btnOk, which raises Ok_Clicked as a mouse click would.
            AcceptButton = btnOk;
            BackColor = Color.White;
            ClientSize = new Size(360, 160);
            // lblHelp fills the form; btnOk, added later, docks first and takes the bottom strip.
            Controls.Add(lblHelp);
            Controls.Add(btnOk);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ServerLoginHelp";
            Text = "Server Login Help";
        }

        #endregion

        #region Event Handlers

        private void View_Load(object sender, EventArgs e)
        {
            // Registered at load, so the presenter gets the view only when the form is about to be
            // shown.
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Ok_Clicked?.Invoke(sender, e);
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
