/*
 * Main application window that serves as the presenter's view (IMainView) and turns each WinForms
 * menu event into a matching On…_Clicked or On…_Opening call. The presenter is attached only after
 * the form has loaded: OnLoad hooks Application.Idle, and the first idle pass calls RegisterView
 * with this form and the resource manager. Closing is also routed through the quit path.
 * FormClosing is cancelled unless _handleClose is true, and OnQuit_Clicked is raised in its place.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Almevan.Conformance.Shared.Presentation;
using Almevan.Conformance.Presentation;
using Almevan.ServerAdapter;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Util;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Conformance
{
    public partial class Main : BaseForm, IMainView
    {
        #region Fields

        /// <summary>
        /// Holds this form typed as Main, so it is the object passed to the presenter as the view
        /// in View_Load.
        /// </summary>
        protected Main _view;
        private MainPresenter _presenter;
        /// <summary>
        /// While false, every FormClosing is cancelled and turned into a quit request, so the form
        /// can close only once this is true.
        /// </summary>
        private bool _handleClose;

        #endregion

        #region Constructor

        /// <summary>
        /// The presenter is stored but not registered here, because registration waits until the
        /// form has loaded and the application goes idle.
        /// </summary>
        public Main(MainPresenter presenter)
        {
            _view = this;
            _presenter = presenter;
            InitializeComponent();
            // Must follow InitializeComponent, which creates mnuMenu; before that call the field
            // is null.
            mnuMenu.Renderer = MenuRenderer.Instance;
            // Hooked last so the close interception is active for the form's whole lifetime.
            FormClosing += View_FormClosing;
        }

        #endregion

        #region Protected Methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Run the IDLE event to load the view, so the form will load first
            Application.Idle += View_Load;
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Application.Idle fires every time the message queue empties. Unsubscribing first limits
        /// registration to a single call, even if RegisterView causes further idle passes.
        /// </summary>
        private void View_Load(object sender, EventArgs e)
        {
            Application.Idle -= View_Load;
            _presenter.RegisterView(_view, Resources.Resource.ResourceManager);
        }

        private void View_FormClosing(object sender, CancelEventArgs e)
        {
            // FormClosing delivers FormClosingEventArgs, a subclass of CancelEventArgs, so this
            // signature can take it.
            if (!_handleClose)
            {
                // Cancelling before the quit handler runs leaves the form open, so whether and how
                // to quit is decided by that handler.
                e.Cancel = true;
                OnQuit_Clicked(sender, e);
            }
        }

        private void mnuMenu_MenuActivate(object sender, EventArgs e)
        {
            OnMenu_Activated(sender, e);
        }

        private void mnuMenuFileOpenLibrary_Click(object sender, EventArgs e)
        {
            OnOpenLibrary_Clicked(sender, e);
        }

        private void mnuMenuFileClose_Click(object sender, EventArgs e)
        {
            OnClose_Clicked(sender, e);
        }

        private void mnuMenuFileQuit_Click(object sender, EventArgs e)
        {
            OnQuit_Clicked(sender, e);
        }

        private void mnuMenuToolsOpenReverseEngineering_Click(object sender, EventArgs e)
        {
            OnOpenReverseEngineering_Clicked(sender, e);
        }

        private void mnuMenuToolsProfileEditor_DropDownOpening(object sender, EventArgs e)
        {
            OnProfileEditorMenu_Opening(sender, e);
        }

        private void mnuMenuToolsProfileEditorStartNew_Click(object sender, EventArgs e)
        {
            OnOpenNewProfile_Clicked(sender, e);
        }

        private void mnuMenuToolsProfileEditorOpenExisting_Click(object sender, EventArgs e)
        {
            OnOpenExistingProfile_Clicked(sender, e);
        }

        /// <summary>
        /// Recent-file items carry their file in Tag. A sender that is not a ToolStripMenuItem, or
        /// has a null Tag, is ignored with no event raised; otherwise the Tag travels onward
        /// wrapped in ObjectEventArgs.
        /// </summary>
        private void mnuMenuToolsProfileEditorRecentFile_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if (menuItem != null && menuItem.Tag != null)
            {
                OnOpenRecentProfile_Clicked(sender, new ObjectEventArgs(menuItem.Tag));
            }
        }

        private void mnuMenuToolsGapAnalysis_DropDownOpening(object sender, EventArgs e)
        {
            OnGapAnalysisMenu_Opening(sender, e);
        }

        private void mnuMenuToolsGapAnalysisStartNew_Click(object sender, EventArgs e)
        {
            OnOpenNewGapAnalysis_Clicked(sender, e);
        }

        private void mnuMenuToolsGapAnalysisOpenExisting_Click(object sender, EventArgs e)
        {
            OnOpenExistingGapAnalysis_Clicked(sender, e);
        }

        /// <summary>
        /// Same Tag rule as the recent-profile handler: items without a Tag raise nothing.
        /// </summary>
        private void mnuMenuToolsGapAnalysisRecentFile_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if (menuItem != null && menuItem.Tag != null)
            {
                OnOpenRecentGapAnalysis_Clicked(sender, new ObjectEventArgs(menuItem.Tag));
            }
        }

        private void mnuMenuToolsSynchronize_Click(object sender, EventArgs e)
        {
            OnOpenSynchronizer_Clicked(sender, e);
        }

        private void mnuMenuToolsOpenHL7MessageValidation_Click(object sender, EventArgs e)
        {
            OnOpenHL7MessageValidation_Clicked(sender, e);
        }

        private void mnuMenuToolsOpenPinpoint_Click(object sender, EventArgs e)
        {
            OnOpenPinpoint_Clicked(sender, e);
        }

        private void mnuMenuToolsManageExtraContent_Click(object sender, EventArgs e)
        {
            OnManageExtraContent_Clicked(sender, e);
        }

        private void mnuMenuToolsOptions_Click(object sender, EventArgs e)
        {
            OnOpenOptions_Clicked(sender, e);
        }

        /// <summary>
        /// Action items are matched by a MenuEntry stored in Tag; the is test also rejects a null
        /// Tag. Only the entry is forwarded, without sender or event args.
        /// </summary>
        private void mnuMenuActions_Item_Click(object sender, EventArgs e)
        {
            ToolStripItem menuItem = sender as ToolStripItem;
            if (menuItem != null && menuItem.Tag is MenuEntry)
            {
                OnMenuEntry_Clicked(menuItem.Tag as MenuEntry);
            }
        }

        /// <summary>
        /// The Help menu handlers below forward sender and args unchanged.
        /// </summary>
        private void mnuMenuHelpOnlineHelp_Click(object sender, EventArgs e)
        {
            OnOpenOnlineHelp_Clicked(sender, e);
        }

        private void mnuMenuHelpSendFeedback_Click(object sender, EventArgs e)
        {
            OnOpenSendFeedback_Clicked(sender, e);
        }

        private void mnuMenuHelpCheckForUpdate_Click(object sender, EventArgs e)
        {
            OnCheckForUpdate_Clicked(sender, e);
        }

        private void mnuMenuHelpAbout_Click(object sender, EventArgs e)
        {
            OnOpenAboutBox_Clicked(sender, e);
        }

        #endregion Private Methods
    }
}
