/*
 * Hosts a swappable detail control inside a dialog and reports how the user left it through the
 * Quit_Clicked event. OK sends DialogResult.OK, Cancel sends DialogResult.Cancel, and closing from
 * the window frame sends DialogResult.Abort. Closing from the frame is cancelled, so the form only
 * goes away when CloseGeneratorsDetail is called. The presenter is registered on the first idle
 * after load and unregistered in Dispose.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Test.Shared.Presentation;
using Almevan.Test.Shared.Resources;

namespace Almevan.Test.Shared
{
    public partial class GeneratorsDetail : BaseForm, IGeneratorsDetailView
    {

        #region member fields

        // The presenter associated to this view.
        private GeneratorsDetailPresenter _presenter;

        #endregion

        #region Events

        // Event that indicate the OK/Cancel Button has been clicked.
        public event EventHandler<ObjectEventArgs> Quit_Clicked;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="presenter"></param>
        public GeneratorsDetail(GeneratorsDetailPresenter presenter)
        {
            // The presenter is stored before the designer setup runs, and is used later by
            // View_Load and Dispose.
            _presenter = presenter;

            InitializeComponent();
        }

        #endregion

        #region Public methods

        public GeneratorsDetailControlPresenter ShowGeneratorsDetailControl()
        {
            // Hands this form to the NavigationManager singleton and returns the detail-control
            // presenter that call produces.
            return NavigationManager.Instance.ShowVariablesDetailControl(this);
        }

        // Miscellaneous Methods
        public void CloseGeneratorsDetail()
        {
            // The FormClosing handler sets e.Cancel to true. Without detaching it first, Close
            // would be cancelled and would only raise Quit_Clicked again with Abort.
            this.FormClosing -= GeneratorsDetail_FormClosing;
            this.Close();
        }

        internal void AddVariablesDetailControl(GeneratorsDetailControl newControl)
        {
            // The list is a snapshot, because disposing a child control removes it from
            // panMain.Controls, and the live collection cannot change while it is being
            // enumerated.
            var controls = panMain.Controls.OfType<GeneratorsDetailControl>().ToList();
            foreach (var control in controls)
            {
                control.Dispose();
            }
            // Other kinds of children are only removed here, not disposed.
            panMain.Controls.Clear();
            newControl.Dock = DockStyle.Fill;
            panMain.Controls.Add(newControl);

        }

        #endregion

        #region Events

        /// <summary>
        /// Raises the event
        /// </summary>
        /// <param name="e"></param>
        private void OnQuit_Clicked(ObjectEventArgs e)
        {
            // With no subscribers, nothing is raised.
            if (Quit_Clicked != null)
                Quit_Clicked(this, e);
        }
        
        #endregion

        #region Override Methods

        protected override void OnLoad(EventArgs e)
        {
            // Registration waits for Application.Idle, so it runs once the message loop has
            // finished processing the load.
            base.OnLoad(e);
            // Register view to the presenter
            Application.Idle += View_Load;
        }

        #endregion

        #region UI EventHandlers

        private void View_Load(object sender, EventArgs e)
        {
            // Idle fires again and again, so the handler is detached first to make registration
            // happen just once.
            Application.Idle -= View_Load;
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        private void GeneratorsDetail_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancels the close; whoever handles Quit_Clicked decides whether to call
            // CloseGeneratorsDetail.
            e.Cancel = true;
            this.OnQuit_Clicked(new ObjectEventArgs(DialogResult.Abort));
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            OnQuit_Clicked(new ObjectEventArgs(DialogResult.OK));
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            OnQuit_Clicked(new ObjectEventArgs(DialogResult.Cancel));
        }
        #endregion

        #region Windows Members

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Any failure in unregistration is swallowed, so components and the base form
                    // are still disposed.
                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch
                {
                    // Ignore exceptions thrown by view unregistration during form closure
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
