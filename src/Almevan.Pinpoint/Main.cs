/*
 * Hosts the application's main window, which registers itself with its presenter once it is first
 * shown and then swaps whole screens in and out of a single panel on request. Content controls are
 * placed through ChangeControl, and the server status control is placed in its own panel through a
 * callback. A WM_COPYDATA message sent to the window is turned into an OpenFile_Clicked event
 * carrying the message's data. Closing is vetoed or confirmed by a GenericDialogControl if one is
 * the current content.
 */
using Almevan.Pinpoint.Presentation;
using Almevan.Pinpoint.Resources;
using Almevan.Pinpoint.Shared;
using Almevan.Pinpoint.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Almevan.Pinpoint
{
    public partial class Main : BaseForm, IMainView
    {
        #region Member Variables

        /// <summary>
        /// Windows message id that WndProc reacts to.
        /// </summary>
        private const int WM_COPYDATA = 0x004A;

        private MainPresenter _presenter;

        #endregion


        #region Constructors

        public Main(MainPresenter presenter)
        {
            this._presenter = presenter;
            this.InitializeComponent();

            // Presenter registration waits for the Shown event, so the presenter only talks to a
            // fully created, visible window.
            this.Shown += this.View_Activated;
        }

        #endregion


        #region Events

        public event EventHandler<ObjectEventArgs> OpenFile_Clicked;

        #endregion


        protected override void WndProc(ref Message message)
        {
            if (message.Msg == WM_COPYDATA)
            {
                // The message's LParam is marshalled into the shared COPYDATASTRUCT; only its
                // lpData field is forwarded as the event payload.
                ProcessMessageUtil.COPYDATASTRUCT cds = (ProcessMessageUtil.COPYDATASTRUCT)message.GetLParam(typeof(ProcessMessageUtil.COPYDATASTRUCT));
                OnOpenFile_Clicked(this, new ObjectEventArgs(cds.lpData));
            }

            // Every message, WM_COPYDATA included, still goes to the base handler so normal window
            // processing is unchanged.
            base.WndProc(ref message);
        }


        private void View_Activated(object sender, EventArgs e)
        {
            // The handler removes itself first, so registration happens once even if Shown were
            // raised again.
            this.Shown -= this.View_Activated;

            this._presenter.RegisterView(this, Almevan.Pinpoint.Resources.Resource.ResourceManager);
        }

        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            GenericDialogControl gdc = this.GenericDialogContentControl;

            if (gdc != null)
            {
                // A hosted dialog control can veto the close: Closing returning false sets Cancel
                // to true and the window stays open.
                e.Cancel = !gdc.Closing();
            }
        }

        private void Main_FormClosed(object sender, FormClosedEventArgs e)
        {
            GenericDialogControl gdc = this.GenericDialogContentControl;

            if (gdc != null)
            {
                gdc.Closed();
            }
        }


        #region IMainView Members

        public SearchAndFilterControlPresenter ShowSearchAndFilterControl()
        {
            return NavigationManager.Instance.ShowSearchAndFilterControl(this);
        }

        public AlmevanServerStatusControlPresenter ShowAlmevanServerStatus()
        {
           return Almevan.Shared.UI.NavigationManager.Instance.ShowAlmevanServerStatus(false, AddAlmevanServerStatusControl);
        }

        /// <summary>
        /// Replaces whatever fills panMain; old children are disposed before the collection is
        /// cleared, and any exception is logged rather than thrown to the caller.
        /// </summary>
        public void ChangeControl(Control newControl)
        {
            try
            {
                foreach (Control control in this.panMain.Controls)
                {
                    control.Dispose();
                }

                this.panMain.Controls.Clear();
                // Fill docking makes the new screen take the whole panel.
                newControl.Dock = DockStyle.Fill;
                this.panMain.Controls.Add(newControl);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Passed as a callback to the shared navigation manager, which hands back the status
        /// control it created.
        /// </summary>
        internal void AddAlmevanServerStatusControl(AlmevanServerStatusControl newControl)
        {
            this.panAlmevanServerStatus.Controls.Add(newControl);
        }

        #endregion


        #region Protected Functions

        protected void OnOpenFile_Clicked(object sender, ObjectEventArgs e)
        {
            // With no subscribers the event is simply not raised.
            if (this.OpenFile_Clicked != null)
            {
                OpenFile_Clicked(sender, e);
            }
        }

        #endregion

        #region Private Functions
        private object[] GetAssemblyCustomAttributes(Type type, bool inherit)
        {
            return Assembly.GetExecutingAssembly().GetCustomAttributes(type, inherit);
        }

        private GenericDialogControl GenericDialogContentControl
        {
            // Null when the current content is not a GenericDialogControl, which makes both close
            // handlers do nothing.
            get { return panMain.Controls.OfType<GenericDialogControl>().FirstOrDefault(); }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Exceptions while detaching are swallowed so that the designer components are
                // still disposed.
                try
                {
                    this.FormClosing -= this.Main_FormClosing;
                    this.FormClosed -= this.Main_FormClosed;

                    if (this._presenter != null)
                    {
                        this._presenter.UnregisterView();
                    }
                }
                catch { }

                if ((components != null))
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
    }
}
