/*
 * Builds the main window of the de-identification program from two docked panels: a strip at the
 * top for the server status control and a fill panel for the de-identification control. Once the
 * form loads, it registers itself and the program's text resources with its presenter. The
 * presenter can then call the two Show methods to place those controls and get their presenters
 * back. Closing goes to the first GenericDialogControl in the fill panel, if there is one, which
 * can cancel it, and disposing the form unregisters the view from the presenter.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Almevan.Cloak.Presentation;
using Almevan.Cloak.Shared;
using Almevan.Cloak.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Cloak
{
    /// <summary>
    /// Main form of Cloak: the server status at the top and the HL7 de-identification control below.
    /// </summary>
    public class Main : BaseForm, IMainView
    {
        #region Member Variables

        private MainPresenter _presenter;
        private Panel panAlmevanServerStatus;
        private Panel panMain;

        #endregion

        #region Constructors

        public Main(MainPresenter presenter)
        {
            _presenter = presenter;

            // The fill panel is added before the top panel because WinForms docks controls in
            // reverse order of addition. That way the top strip claims its height first and the
            // fill panel takes whatever remains.
            panMain = new Panel { Name = "panMain", Dock = DockStyle.Fill };
            panAlmevanServerStatus = new Panel { Name = "panAlmevanServerStatus", Dock = DockStyle.Top, AutoSize = true };
            Controls.Add(panMain);
            Controls.Add(panAlmevanServerStatus);
            Text = "Almevan Cloak";
            Size = new System.Drawing.Size(1024, 768);
            MinimumSize = new System.Drawing.Size(800, 600);

            Load += Main_Load;
            FormClosing += Main_FormClosing;
            FormClosed += Main_FormClosed;
        }

        #endregion

        #region Events

        public event EventHandler<ObjectEventArgs> OpenFile_Clicked;

        #endregion

        #region IMainView Members

        /// <summary>
        /// The presenter is created first and passed to the new control along with the window
        /// title, so the presenter returned here is already tied to a control placed in the fill
        /// panel.
        /// </summary>
        public DeIdentificationControlPresenter ShowDeIdentificationControl()
        {
            var presenter = new DeIdentificationControlPresenter();
            var deIdentificationControl = new DeIdentificationControl(presenter, Text) { Dock = DockStyle.Fill };
            panMain.Controls.Add(deIdentificationControl);
            return presenter;
        }

        public AlmevanServerStatusControlPresenter ShowAlmevanServerStatus()
        {
            // The shared navigation manager builds the status control and hands it back through
            // the callback, which adds it to the top strip; AutoSize on that strip lets it grow to
            // the control's height.
            return Almevan.Shared.UI.NavigationManager.Instance.ShowAlmevanServerStatus(false, control => panAlmevanServerStatus.Controls.Add(control));
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Returns null until a GenericDialogControl has been added to the fill panel, which is why
        /// both closing handlers check for null.
        /// </summary>
        private GenericDialogControl GenericDialogContentControl
        {
            get { return panMain.Controls.OfType<GenericDialogControl>().FirstOrDefault(); }
        }

        private void Main_Load(object sender, EventArgs e)
        {
            _presenter.RegisterView(this, Program.ResourceManager);
        }

        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            GenericDialogControl gdc = GenericDialogContentControl;
            if (gdc != null)
            {
                // A false result from Closing keeps the window open by setting Cancel.
                e.Cancel = !gdc.Closing();
            }
        }

        private void Main_FormClosed(object sender, FormClosedEventArgs e)
        {
            GenericDialogControl gdc = GenericDialogContentControl;
            if (gdc != null)
            {
                gdc.Closed();
            }
        }

        protected void OnOpenFile_Clicked(object sender, ObjectEventArgs e)
        {
            if (OpenFile_Clicked != null)
            {
                OpenFile_Clicked(sender, e);
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && _presenter != null)
            {
                _presenter.UnregisterView();
            }

            base.Dispose(disposing);
        }
    }
}
