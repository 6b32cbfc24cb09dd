/*
 * Builds the main validation window: a File menu above a panel that hosts one validation control
 * at a time. The window is registered with its presenter once these controls exist. Menu commands
 * are only forwarded as events; the window acts on none of them itself. The recent files submenu
 * is rebuilt each time the File menu opens, from the list that a RecentFiles_Needed handler puts
 * into its event arguments. The Show methods leave the creation of the validation control and of
 * the web service dialogs to the navigation manager, pass this window as their owner and return
 * the presenter it gives back.
 */
using System;
using System.Windows.Forms;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI
{
    /// <summary>
    /// Main window of the HL7 message validation: the file menu (new, open, recent files, save results,
    /// web service configuration, quit) above the message validation control.
    /// </summary>
    public class HL7MessageValidation : BaseForm, IHL7MessageValidationView
    {
        #region Members

        private readonly HL7MessageValidationPresenter _presenter;
        /// <summary>
        /// Host of the validation control; AddHL7MessageValidationControl replaces its only child.
        /// </summary>
        private readonly Panel _panValidation;
        private readonly ToolStripMenuItem _mnuFile;
        /// <summary>
        /// Submenu whose items are thrown away and rebuilt on every opening of the File menu.
        /// </summary>
        private readonly ToolStripMenuItem _mnuRecentFiles;

        #endregion

        #region Events

        /// <summary>
        /// Raised on each opening of the File menu; the handler fills the list of recent files in
        /// the arguments it receives.
        /// </summary>
        public event EventHandler<RecentFilesNeededEventArgs> RecentFiles_Needed;
        /// <summary>
        /// Carries the path of the clicked recent file inside an ObjectEventArgs.
        /// </summary>
        public event EventHandler<ObjectEventArgs> RecentFile_Clicked;
        public event EventHandler<EventArgs> New_Clicked;
        public event EventHandler<EventArgs> Open_Clicked;
        public event EventHandler<EventArgs> SaveResults_Clicked;
        public event EventHandler<EventArgs> Quit_Clicked;
        public event EventHandler<EventArgs> ConfigureWebService_Clicked;

        #endregion

        #region Constructors

        public HL7MessageValidation(HL7MessageValidationPresenter presenter)
        {
            _presenter = presenter;
            Size = new System.Drawing.Size(1024, 768);

            _panValidation = new Panel { Dock = DockStyle.Fill };
            var menu = new MenuStrip { Dock = DockStyle.Top };
            _mnuFile = new ToolStripMenuItem("File");
            _mnuRecentFiles = new ToolStripMenuItem("Recent files");
            // Items added by text get a click handler that only raises the matching event.
            _mnuFile.DropDownItems.Add("New", null, (sender, e) => New_Clicked?.Invoke(this, EventArgs.Empty));
            _mnuFile.DropDownItems.Add("Open...", null, (sender, e) => Open_Clicked?.Invoke(this, EventArgs.Empty));
            _mnuFile.DropDownItems.Add(_mnuRecentFiles);
            _mnuFile.DropDownItems.Add("Save results...", null, (sender, e) => SaveResults_Clicked?.Invoke(this, EventArgs.Empty));
            _mnuFile.DropDownItems.Add("Configure web service...", null, (sender, e) => ConfigureWebService_Clicked?.Invoke(this, EventArgs.Empty));
            _mnuFile.DropDownItems.Add("Quit", null, (sender, e) => Quit_Clicked?.Invoke(this, EventArgs.Empty));
            // Refreshing on DropDownOpening makes the submenu show the list as it is at each
            // opening, not as it was when the window was built.
            _mnuFile.DropDownOpening += mnuFile_DropDownOpening;
            menu.Items.Add(_mnuFile);

            Controls.Add(_panValidation);
            // The menu strip is added last, so it is docked first at the top and the filling panel
            // takes only the space below it.
            Controls.Add(menu);
            // Makes this strip the form's main menu, the one that keyboard menu activation goes
            // to.
            MainMenuStrip = menu;

            // Registration comes after the menu and panel exist, so the presenter can work with a
            // complete view.
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Methods

        public void CloseMessageValidation()
        {
            Close();
        }

        public HL7MessageValidationControlPresenter ShowHL7MessageValidationControl()
        {
            // The navigation manager creates the control for this window and returns its
            // presenter; the control reaches the panel through AddHL7MessageValidationControl.
            return NavigationManager.Instance.ShowHL7MessageValidationControl(this);
        }

        public ConfigureWebServicePresenter ShowConfigureWebService(ConfigureWebServiceModel data)
        {
            return NavigationManager.Instance.ShowConfigureWebService(this, data);
        }

        public WebServiceStatisticsPresenter ShowWebServiceStatistics(WebServiceStatisticsModel data)
        {
            return NavigationManager.Instance.ShowWebServiceStatistics(this, data);
        }

        public ManageWebServiceLicensePresenter ShowManageWebServiceLicense(ConfigureWebServiceModel data)
        {
            return NavigationManager.Instance.ShowManageWebServiceLicense(this, data);
        }

        /// <summary>
        /// Shows the message validation control in the window.
        /// </summary>
        /// <param name="control">Message validation control.</param>
        public void AddHL7MessageValidationControl(Control control)
        {
            // Setting Dock before adding makes the control fill the panel as soon as it is placed;
            // clearing first leaves the given control as the panel's only child.
            control.Dock = DockStyle.Fill;
            _panValidation.Controls.Clear();
            _panValidation.Controls.Add(control);
        }

        #endregion

        #region Private methods

        private void mnuFile_DropDownOpening(object sender, EventArgs e)
        {
            // New arguments on each opening; with no handler attached they go unfilled, and the
            // submenu is built from whatever they hold by default.
            var args = new RecentFilesNeededEventArgs();
            RecentFiles_Needed?.Invoke(this, args);
            _mnuRecentFiles.DropDownItems.Clear();
            foreach (string file in args.RecentFiles)
            {
                // Each item's lambda captures its own path, so a click raises RecentFile_Clicked
                // with the path of that item.
                string path = file;
                _mnuRecentFiles.DropDownItems.Add(path, null, (s, a) => RecentFile_Clicked?.Invoke(this, new ObjectEventArgs(path)));
            }
            // With no recent files the submenu stays in the menu but is disabled rather than
            // hidden.
            _mnuRecentFiles.Enabled = args.ContainsRecentFiles;
        }

        #endregion
    }
}
