/*
 * Shows a server status icon whose look follows IsConnected, and turns clicks on it into events
 * for subscribers. When disconnected, a click raises Login_Clicked. When connected, it opens the
 * account menu under the icon, and each menu item raises its own parameterless event. Setting
 * IsConnected swaps the normal and hover images and repaints. The presenter is handed in, is
 * registered once the designer components and images are ready, and is unregistered on dispose.
 */
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using System;
using System.Windows.Forms;

namespace Almevan.Shared.UI
{
    public partial class AlmevanServerStatusControl : BaseControl, IAlmevanServerStatusControlView
    {
        private readonly AlmevanServerStatusControlPresenter _presenter;
        /// <summary>
        /// Defaults to false, so the control starts with the disconnected images until IsConnected
        /// is set.
        /// </summary>
        private bool _isConnected;

        public event EventHandler<EventArgs> Login_Clicked;
        public event EventHandler<EventArgs> UserAccount_Clicked;
        public event EventHandler<EventArgs> OpenLibrary_Clicked;
        public event EventHandler<EventArgs> ManageLibrary_Clicked;
        public event EventHandler<EventArgs> Logout_Clicked;

        public AlmevanServerStatusControl(AlmevanServerStatusControlPresenter presenter)
        {
            _presenter = presenter;

            // Must run before InitialiseDisplay, which uses the picture box and menu this creates;
            // registering last gives the presenter a fully built view.
            InitializeComponent();
            InitialiseDisplay();

            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #region Events
        private void pbAlmevanServerStatus_Click(object sender, EventArgs e)
        {
            try
            {
                if (IsConnected)
                {
                    // The point is relative to the picture box. Because the box is docked to fill,
                    // its Location is (0,0), so at the designed 44x36 size the menu opens at
                    // (0,36), on the icon's bottom edge.
                    mnuMenu.Show(pbAlmevanServerStatus, new System.Drawing.Point(pbAlmevanServerStatus.Location.X, pbAlmevanServerStatus.Location.Y + pbAlmevanServerStatus.Height));
                }
                else
                {
                    // No menu is offered while disconnected; with no subscriber the click does
                    // nothing.
                    Login_Clicked?.Invoke(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                // Logged here so that a failing handler or menu display does not escape into the
                // message loop.
                ErrorUtil.LogError(ex);
            }
        }

        private void mnuMenuUserAccount_Click(object sender, EventArgs e)
        {
            UserAccount_Clicked?.Invoke(this, EventArgs.Empty);
        }

        private void mnuMenuOpenLibrary_Click(object sender, EventArgs e)
        {
            OpenLibrary_Clicked?.Invoke(this, EventArgs.Empty);
        }

        private void mnuMenuManageLibrary_Click(object sender, EventArgs e)
        {
            ManageLibrary_Clicked?.Invoke(this, EventArgs.Empty);
        }

        private void mnuMenuLogout_Click(object sender, EventArgs e)
        {
            Logout_Clicked?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        /// <summary>
        /// The setter repaints on every assignment, even when the value is unchanged.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                return _isConnected;
            }
            set
            {
                _isConnected = value;
                UpdateAlmevanServerStatus();
            }
        }

        /// <summary>
        /// Only the Manage Library item can be hidden; the other three items stay visible.
        /// </summary>
        public void SetManageLibraryVisibility(bool isVisible)
        {
            mnuMenuManageLibrary.Visible = isVisible;
        }

        private void InitialiseDisplay()
        {
            try
            {
                UpdateAlmevanServerStatus();
                mnuMenu.Renderer = MenuRenderer.Instance;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void UpdateAlmevanServerStatus()
        {
            if (IsConnected)
            {
                pbAlmevanServerStatus.InitialImage = ResourceBranding.AlmevanServerConnected;
                pbAlmevanServerStatus.ImageHovered = ResourceBranding.AlmevanServerConnected_Hovered;
            }
            else
            {
                pbAlmevanServerStatus.InitialImage = ResourceBranding.AlmevanServerDisconnected;
                pbAlmevanServerStatus.ImageHovered = ResourceBranding.AlmevanServerDisconnected_Hovered;
            }

            // Forces an immediate repaint so the swapped images show without waiting for the next
            // invalidation.
            pbAlmevanServerStatus.Refresh();
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The presenter is released before the components container, which owns the
                // context menu, is disposed.
                if (_presenter != null) { _presenter.UnregisterView(); }
                if (components != null) { components.Dispose(); }
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
