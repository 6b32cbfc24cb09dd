/*
 * Windows Forms window that serves as the passive view of a gap analysis, driven by a presenter.
 * Each wired menu click runs a private handler, then a protected On… raiser, then a public event
 * that the presenter subscribes to. The presenter drives the window back through write-only
 * properties and through Show/Close methods that hand dialogs and hosted controls to
 * NavigationManager. Registration with the presenter waits for the first idle after load. Setting
 * GapAnalysisData rebinds four option check items and recomputes which save entries exist. A user
 * close is vetoed and turned into a Quit request until CloseGapAnalysis sets a flag.
 */
using Almevan.Conformance.Shared.Presentation;
using Almevan.Conformance.Shared.Resources;
using Almevan.Shared;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;

namespace Almevan.Conformance.Shared
{
    /// <summary>
    /// The form holds no analysis logic of its own. It turns menu actions into IGapAnalysisView
    /// events and shows whatever controls and dialogs the presenter asks for.
    /// </summary>
    public class GapAnalysis : BaseForm, IGapAnalysisView
    {
        // IGapAnalysisView Events
        public event EventHandler<EventArgs> MenuFile_DropDownOpening;
        public event EventHandler<EventArgs> NewGapAnalysis_Clicked;
        public event EventHandler<EventArgs> OpenGapAnalysis_Clicked;
        public event EventHandler<EventArgs> SaveGapAnalysis_Clicked;
        public event EventHandler<EventArgs> SaveAsGapAnalysis_Clicked;
        public event EventHandler<EventArgs> SaveAll_Clicked;
        public event EventHandler<EventArgs> SaveReport_Clicked;
        /// <summary>
        /// The payload is a GapAnalysisSide for the Left and Right menu items. For the Both item it
        /// is ObjectEventArgs.Empty, so handlers must treat an empty argument as meaning both
        /// sides.
        /// </summary>
        public event EventHandler<ObjectEventArgs> SaveSpecification_Clicked;
        /// <summary>
        /// The payload is the Tag of the recent-file menu item that was clicked, passed on
        /// unchanged.
        /// </summary>
        public event EventHandler<ObjectEventArgs> RecentFile_Clicked;
        public event EventHandler<EventArgs> Quit_Clicked;
        public event EventHandler<EventArgs> CancelLoading_Clicked;
        public event EventHandler<EventArgs> SyncColumnsWithAttributes_Changed;
        public event EventHandler<EventArgs> ConfigureFilterElement_Clicked;
        public event EventHandler<EventArgs> ConfigureGapSettings_Clicked;
        public event EventHandler<EventArgs> SendingApplication_Clicked;
        public event EventHandler<EventArgs> IgnoreCase_Clicked;
        public event EventHandler<EventArgs> UseFuzzyMatching_Clicked;
        public event EventHandler<EventArgs> UseStrictUsageComparison_Clicked;
        public event EventHandler<EventArgs> FiltersImport_Clicked;
        public event EventHandler<EventArgs> FiltersExport_Clicked;
        /// <summary>
        /// As with RecentFile_Clicked, the payload is the Tag of the clicked item, here taken from
        /// the Filters submenu.
        /// </summary>
        public event EventHandler<ObjectEventArgs> RecentGapAnalysisFiltersFile_Clicked;

        // Member variables
        private GapAnalysisPresenter _presenter;

        /// <summary>
        /// Backing field for GapAnalysisData. ResetAllBindings reads it through the property, and
        /// Dispose clears the collections of its filter.
        /// </summary>
        private GapAnalysisModel _gapAnalysisData;

        /// <summary>
        /// Stays false until CloseGapAnalysis runs. While it is false, View_FormClosing cancels
        /// every close attempt and raises Quit_Clicked instead.
        /// </summary>
        private bool _handleClose;

        // Designer fields
        private IContainer components;
        private MenuStrip mnuMenu;
        private ImageToolStripMenuItem mnuMenuFile;
        private ToolStripMenuItem mnuMenuFileQuit;
        /// <summary>
        /// Holds mnuMenu. MenuVisible shows or hides this whole panel, which takes the menu strip
        /// with it.
        /// </summary>
        private Panel panHeader;
        private ToolStripMenuItem mnuMenuFileExportReport;
        /// <summary>
        /// Holds the single main control that ChangeControl swaps in. Dispose disposes whatever it
        /// still contains.
        /// </summary>
        private Panel panMain;
        /// <summary>
        /// Hidden whenever Progress is null or empty, so setting an empty string removes the line
        /// from view.
        /// </summary>
        private Label lblProgress;
        private ImageToolStripMenuItem mnuMenuOptions;
        private ToolStripMenuItem mnuMenuOptionsSendingApplication;
        /// <summary>
        /// Holds the current information box. AddInformationBox and HideInformationBox manage its
        /// contents together with the SizeChanged subscription.
        /// </summary>
        private Panel panInfo;
        private ToolStripSeparator mnuMenuOptionsSeparator1;
        private ToolStripMenuItem mnuMenuFileOpen;
        private ToolStripMenuItem mnuMenuFileSaveAs;
        private ToolStripSeparator mnuMenuFileSeparator3;
        private ToolStripSeparator mnuMenuFileSeparator1;
        private ToolStripMenuItem mnuMenuOptionsConfigureFilterElement;
        private ToolStripMenuItem mnuMenuOptionsConfigureGapSettings;
        private ToolStripMenuItem mnuMenuFileSaveAll;
        private ToolStripSeparator mnuMenuFileSeparator2;
        private ToolStripMenuItem mnuMenuFileNew;
        private ToolStripMenuItem mnuMenuFileSave;
        private ToolStripMenuItem mnuMenuFileSaveSpecification;
        /// <summary>
        /// One of four check items whose Checked state is data-bound to the model in
        /// ResetAllBindings and unbound in ClearAllBindings.
        /// </summary>
        private CxToolStripMenuItem mnuMenuOptionsIgnoreCase;
        private ToolStripMenuItem mnuMenuFileFilters;
        private ToolStripMenuItem mnuMenuFileFiltersExport;
        private ToolStripSeparator mnuMenuFileSeparator4;
        private CxToolStripMenuItem mnuMenuOptionsSyncColumnsWithAttributes;
        private CxToolStripMenuItem mnuMenuOptionsUseStrictUsageComparison;
        private CxToolStripMenuItem mnuMenuOptionsUseFuzzyMatching;
        private ToolStripMenuItem mnuMenuFileSaveSpecificationLeft;
        private ToolStripMenuItem mnuMenuFileSaveSpecificationRight;
        private ToolStripMenuItem mnuMenuFileSaveSpecificationBoth;
        private ToolStripMenuItem mnuMenuFileFiltersImport;

        #region Constructors
        /// <summary>
        /// The presenter is only stored here. It is not told about the view until View_Load runs on
        /// the first idle after loading. The FormClosing subscription made here is undone in
        /// Dispose.
        /// </summary>
        public GapAnalysis(GapAnalysisPresenter presenter) : base()
        {
            // Initialize member variables
            this._presenter = presenter;

            // Init GUI
            InitializeComponent();
            
            // Set appearance
            mnuMenu.Renderer = MenuRenderer.Instance;

            // Events
            this.FormClosing += View_FormClosing;
        }
        #endregion

        #region Event Handlers
        #region Form events
        /// <summary>
        /// Registration is deferred to Application.Idle so that it runs after loading has finished
        /// and pending messages are processed. ProgressUtil.Cancel_Clicked is a static event, so it
        /// would keep a reference to this form; Dispose removes that subscription.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            Application.Idle += View_Load;
            ProgressUtil.Cancel_Clicked += ProgressUtil_Cancel_Clicked;
        }

        /// <summary>
        /// Application.Idle fires repeatedly, so the handler removes itself first. This makes
        /// registration happen exactly once per form.
        /// </summary>
        private void View_Load(object sender, EventArgs e)
        {
            Application.Idle -= View_Load;

            // Register view
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        /// <summary>
        /// Until _handleClose is set, the close is cancelled and the decision goes to Quit_Clicked
        /// subscribers. A real close has to come back through CloseGapAnalysis, which sets the flag
        /// before it calls Close.
        /// </summary>
        private void View_FormClosing(object sender, CancelEventArgs e)
        {
            if (!_handleClose)
            {
                e.Cancel = true;
                OnQuit_Clicked(sender, e);
            }
        }
        #endregion

        #region Menu File events
        /// <summary>
        /// Lets the presenter refresh the File menu just before it drops down.
        /// </summary>
        private void mnuMenuFile_DropDownOpening(object sender, EventArgs e)
        {
            OnMenuFile_DropDownOpening(sender, e);
        }

        private void mnuMenuFileNew_Click(object sender, EventArgs e)
        {
            OnNewGapAnalysis_Clicked(sender, e);
        }

        private void mnuMenuFileOpen_Click(object sender, EventArgs e)
        {
            OnOpenGapAnalysis_Clicked(sender, e);
        }

        private void mnuMenuFileSave_Click(object sender, EventArgs e)
        {
            OnSaveGapAnalysis_Clicked(sender, e);
        }

        private void mnuMenuFileSaveAs_Click(object sender, EventArgs e)
        {
            OnSaveAsGapAnalysis_Clicked(sender, e);
        }

        private void mnuMenuFileSaveAll_Click(object sender, EventArgs e)
        {
            OnSaveAll_Clicked(sender, e);
        }

        private void mnuMenuFileExportReport_Click(object sender, EventArgs e)
        {
            OnSaveReport_Clicked(sender, e);
        }

        /// <summary>
        /// Both sides are requested by sending ObjectEventArgs.Empty rather than a side value.
        /// </summary>
        private void mnuMenuFileSaveSpecificationBoth_Click(object sender, EventArgs e)
        {
            OnSaveSpecification_Clicked(sender, ObjectEventArgs.Empty);
        }

        /// <summary>
        /// Tags the request with GapAnalysisSide.Left. ResetAllBindings makes this item available
        /// only when the reference document exists and is not read-only.
        /// </summary>
        private void mnuMenuFileSaveSpecificationLeft_Click(object sender, EventArgs e)
        {
            OnSaveSpecification_Clicked(sender, new ObjectEventArgs(GapAnalysisSide.Left));
        }

        /// <summary>
        /// Tags the request with GapAnalysisSide.Right. ResetAllBindings makes this item available
        /// only when the query document exists and is not read-only.
        /// </summary>
        private void mnuMenuFileSaveSpecificationRight_Click(object sender, EventArgs e)
        {
            OnSaveSpecification_Clicked(sender, new ObjectEventArgs(GapAnalysisSide.Right));
        }

        /// <summary>
        /// The clicked item's Tag is wrapped in ObjectEventArgs, so the presenter receives whatever
        /// value was stored on that generated recent-file item.
        /// </summary>
        private void mnuMenuFileRecentFile_Click(object sender, EventArgs e)
        {
            ToolStripItem send = sender as ToolStripItem;
            OnRecentFile_Clicked(sender, new ObjectEventArgs(send.Tag));
        }

        private void mnuMenuFileQuit_Click(object sender, EventArgs e)
        {
            OnQuit_Clicked(sender, e);
        }

        /// <summary>
        /// A cancel in the shared ProgressUtil is reported to the presenter as
        /// CancelLoading_Clicked.
        /// </summary>
        private void ProgressUtil_Cancel_Clicked(object sender, EventArgs e)
        {
            OnCancelLoading_Clicked(sender, e);
        }
        #endregion

        #region Menu Options events

        /// <summary>
        /// This item has CheckOnClick and a Checked binding with OnPropertyChanged, so the model's
        /// SyncColumnsWithAttributes follows the check mark. The event only signals that the value
        /// changed.
        /// </summary>
        private void mnuMenuOptionsSyncColumnsWithAttributes_Click(object sender, EventArgs e)
        {
            OnSyncColumnsWithAttributes_Changed(sender, e);
        }

        private void mnuMenuOptionsConfigureFilterElement_Click(object sender, EventArgs e)
        {
            OnConfigureFilterElement_Clicked(sender, e);
        }

        private void mnuMenuOptionsConfigureGapSettings_Clicked(object sender, EventArgs e)
        {
            OnConfigureGapSettings_Clicked(sender, e);
        }

        private void mnuMenuOptionsSendingApplication_Click(object sender, EventArgs e)
        {
            OnSendingApplication_Clicked(sender, e);
        }

        private void mnuMenuOptionsIgnoreCase_Click(object sender, EventArgs e)
        {
            OnIgnoreCase_Clicked(sender, e);
        }

        /// <summary>
        /// Unlike the other forwarders, this one passes the form, not the menu item, as the sender.
        /// </summary>
        private void mnuMenuOptionsUseFuzzyMatching_Click(object sender, EventArgs e)
        {
            OnUseFuzzyMatching_Clicked(this, e);
        }

        private void mnuMenuOptionsUseStrictUsageComparison_Click(object sender, EventArgs e)
        {
            OnUseStrictUsageComparison_Clicked(sender, e);
        }

        private void mnuMenuFileFiltersImport_Click(object sender, EventArgs e)
        {
            OnFiltersImport_Clicked(sender, e);
        }

        private void mnuMenuFileFiltersExport_Click(object sender, EventArgs e)
        {
            OnFiltersExport_Clicked(sender, e);
        }

        /// <summary>
        /// Same pattern as the File recent list, but for the recent-filters items under the Filters
        /// submenu.
        /// </summary>
        private void mnuMenuFileFiltersRecentGapAnalysisFiltersFile_Click(object sender, EventArgs e)
        {
            ToolStripItem send = sender as ToolStripItem;
            OnRecentGapAnalysisFiltersFile_Click(sender, new ObjectEventArgs(send.Tag));
        }
        #endregion
        #endregion

        #region Public Properties
        /// <summary>
        /// Write-only. Hiding the header panel hides the whole menu strip.
        /// </summary>
        public bool MenuVisible
        {
            set
            {
                panHeader.Visible = value;
            }
        }

        /// <summary>
        /// The setter also controls visibility. For example, "Loading" shows the label, while null
        /// or "" hides it.
        /// </summary>
        public string Progress
        {
            get
            {
                return this.lblProgress.Text;
            }
            set
            {
                this.lblProgress.Text = value;
                this.lblProgress.Visible = !string.IsNullOrEmpty(value);
            }
        }

        /// <summary>
        /// The field is assigned before the bindings are rebuilt. If rebinding throws, the new
        /// model stays stored, and the error is logged and rethrown to the caller.
        /// </summary>
        public GapAnalysisModel GapAnalysisData
        {
            get { return _gapAnalysisData; }
            set
            {
                try
                {
                    this._gapAnalysisData = value;
                    ResetAllBindings();
                }
                catch (Exception ex)
                {
                    ErrorUtil.LogError(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Save All is enabled only when both Save and Save Specification are enabled. Both setters
        /// recompute it from the two current states, so the order of setting does not matter. For
        /// example, Save true and specification false gives Save All false; setting specification
        /// true afterwards makes it true.
        /// </summary>
        public bool SaveGapAnalysisEnabled
        {
            set
            {
                this.mnuMenuFileSave.Enabled = value;
                this.mnuMenuFileSaveAll.Enabled = mnuMenuFileSave.Enabled && mnuMenuFileSaveSpecification.Enabled;
            }
        }

        /// <summary>
        /// Mirrors SaveGapAnalysisEnabled: it recomputes Save All from the same two flags after
        /// changing the specification item.
        /// </summary>
        public bool SaveProfilesEnabled
        {
            set
            {
                mnuMenuFileSaveSpecification.Enabled = value;
                mnuMenuFileSaveAll.Enabled = mnuMenuFileSave.Enabled && mnuMenuFileSaveSpecification.Enabled;
            }
        }

        /// <summary>
        /// MenuUtil receives the File menu, the new list, the click handler and two neighbouring
        /// items. Dispose later detaches the same handler from the same menu through
        /// MenuUtil.UnbindEvent.
        /// </summary>
        public List<string> RecentFiles
        {
            set
            {
                // Update Recent Files part of the menu with available items
                MenuUtil.UpdateRecentFiles(mnuMenuFile, value, mnuMenuFileRecentFile_Click, mnuMenuFileExportReport, mnuMenuFileSeparator4);
            }
        }

        /// <summary>
        /// Unlike RecentFiles, this passes null instead of a separator for the second neighbouring
        /// item.
        /// </summary>
        public List<string> RecentGapAnalysisFiltersFiles
        {
            set
            {
                // Update Recent Gap Analysis Filters Files part of the menu with available items
                MenuUtil.UpdateRecentFiles(mnuMenuFileFilters, value, mnuMenuFileFiltersRecentGapAnalysisFiltersFile_Click, mnuMenuFileFiltersExport, null);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// The flag must be set before Close so that View_FormClosing lets the close through. Owned
        /// forms are closed first so that no child window outlives this one.
        /// </summary>
        public void CloseGapAnalysis()
        {
            _handleClose = true;

            foreach (Form ownedForm in OwnedForms)
            {
                ownedForm.Close();
            }

            this.Close();
        }
        /// <summary>
        /// Virtual so that a derived view can change how the selector is shown. It gives the form
        /// focus and returns the presenter that NavigationManager creates for this form.
        /// </summary>
        public virtual LogReferenceSelectorControlPresenter ShowLogReferenceSelectorControl()
        {
            // Show log and reference selector
            this.Focus();
            LogReferenceSelectorControlPresenter presenter = NavigationManager.Instance.ShowLogReferenceSelector(this);

            // Return presenter
            return presenter;
        }

        /// <summary>
        /// Same pattern as ShowLogReferenceSelectorControl, but for the result view.
        /// </summary>
        public virtual GapAnalysisResultControlPresenter ShowGapAnalysisResultControl()
        {
            // Show analysis results
            this.Focus();
            GapAnalysisResultControlPresenter presenter = NavigationManager.Instance.ShowGapAnalysisResultControl(this);

            // Return presenter
            return presenter;
        }

        /// <summary>
        /// This dialog and the other dialogs below are given TopForm, not this, as their owner.
        /// Each Close… method goes back to NavigationManager without a form reference.
        /// </summary>
        public ReverseEngineeringProgressControlPresenter ShowReverseEngineeringProgress(string formTitle)
        {
            return NavigationManager.Instance.ShowReverseEngineeringProgress(this.TopForm, formTitle);
        }

        public void CloseReverseEngineeringProgress()
        {
            NavigationManager.Instance.CloseReverseEngineeringProgress();
        }

        /// <summary>
        /// The panel's current size is passed along with the tooltip type and text parts.
        /// </summary>
        public InformationBoxPresenter ShowInformationBox(ToolTipType toolTipType, StringPart[] stringParts)
        {
            InformationBoxPresenter presenter = NavigationManager.Instance.ShowInformationBox(this, toolTipType, stringParts, panInfo.Size);
            return presenter;
        }

        /// <summary>
        /// The boxes are copied with ToList because disposing a control removes it from its
        /// parent's Controls. Each box's SizeChanged handler, added in AddInformationBox, is
        /// removed first. Clear then empties the panel, including any controls that are not
        /// information boxes.
        /// </summary>
        public void HideInformationBox()
        {
            // Hide all information boxes
            foreach (InformationBox ib in panInfo.Controls.OfType<InformationBox>().ToList())
            {
                panInfo.SizeChanged -= ib.panelInfo_SizeChanged;
                ib.Dispose();
            }
            panInfo.Controls.Clear();
        }

        public SendingSystemSpecificationPresenter ShowSendingSystemSpecificationDialog(string formTitle)
        {
            SendingSystemSpecificationPresenter presenter = NavigationManager.Instance.ShowSendingSystemSpecificationDialog(this.TopForm, formTitle);

            // Return presenter
            return presenter;
        }

        public void CloseSendingSystemSpecificationDialog()
        {
            NavigationManager.Instance.CloseSendingSystemSpecificationDialog();
        }

        public ConfigureGapSettingsPresenter ShowConfigureGapSettingsDialog(string formTitle)
        {
            ConfigureGapSettingsPresenter presenter = NavigationManager.Instance.ShowConfigureGapSettingsDialog(this.TopForm, formTitle);

            // Return presenter
            return presenter;
        }

        public ConfigureFilterElementPresenter ShowConfigureFilterElementDialog(string formTitle)
        {
            ConfigureFilterElementPresenter presenter = NavigationManager.Instance.ShowConfigureFilterElementDialog(this.TopForm, formTitle);

            // Return presenter
            return presenter;
        }

        public void CloseConfigureGapSettingsDialog()
        {
            NavigationManager.Instance.CloseConfigureGapSettingsDialog();
        }

        public void CloseConfigureFilterElementDialog()
        {
            NavigationManager.Instance.CloseConfigureFilterElementDialog();
        }

        public GapAnalysisFiltersSelectorControlPresenter ShowGapAnalysisFiltersSelector(string formTitle)
        {
            GapAnalysisFiltersSelectorControlPresenter presenter = NavigationManager.Instance.ShowGapAnalysisFiltersSelector(this.TopForm, formTitle);
            return presenter;
        }

        /// <summary>
        /// A null control is ignored and the current content stays. Otherwise every previous child
        /// is disposed, not just removed, so callers must not reuse a control after replacing it.
        /// Layout is suspended so the swap is laid out once.
        /// </summary>
        public void ChangeControl(Control control)
        {
            if (control != null)
            {
                panMain.SuspendLayout();

                // Dock to fill 
                control.Dock = DockStyle.Fill;

                // Detach previous control
                foreach (object o in panMain.Controls)
                {
                    ((Control)o).Dispose();
                }
                panMain.Controls.Clear();

                // Attach new control
                panMain.Controls.Add(control);

                panMain.ResumeLayout();
            }
        }

        /// <summary>
        /// Only one box is shown at a time, because HideInformationBox removes and disposes the old
        /// ones first. The new box sits at x = ApplicationUI.BorderOffset, y = 0. Its size handler
        /// is registered after it is added, and HideInformationBox undoes that.
        /// </summary>
        public void AddInformationBox(InformationBox control)
        {
            if (control != null)
            {
                SuspendLayout();

                // Hide all information boxes
                HideInformationBox();

                // Reposition
                control.Location = new System.Drawing.Point(ApplicationUI.BorderOffset, 0);

                // Add control
                panInfo.Controls.Add(control);

                ResumeLayout();

                // Register for PanelInfo size change
                panInfo.SizeChanged += control.panelInfo_SizeChanged;
            }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Every raiser below follows this pattern. The delegate is copied to a local so that a
        /// handler removed between the null check and the call cannot cause a null invocation. With
        /// no subscribers, nothing happens.
        /// </summary>
        protected void OnMenuFile_DropDownOpening(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = MenuFile_DropDownOpening;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        protected void OnNewGapAnalysis_Clicked(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = NewGapAnalysis_Clicked;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        protected void OnOpenGapAnalysis_Clicked(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = OpenGapAnalysis_Clicked;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        protected void OnSaveGapAnalysis_Clicked(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = SaveGapAnalysis_Clicked;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        protected void OnSaveAsGapAnalysis_Clicked(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = SaveAsGapAnalysis_Clicked;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        protected void OnSaveAll_Clicked(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = SaveAll_Clicked;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        protected void OnSaveReport_Clicked(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = SaveReport_Clicked;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// The same raiser pattern, with ObjectEventArgs so that the side chosen in the Save
        /// Specification submenu reaches the handler.
        /// </summary>
        protected void OnSaveSpecification_Clicked(object sender, ObjectEventArgs e)
        {
            EventHandler<ObjectEventArgs> handler = SaveSpecification_Clicked;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        protected void OnRecentFile_Clicked(object sender, ObjectEventArgs e)
        {
            EventHandler<ObjectEventArgs> handler = RecentFile_Clicked;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Raised both by the Quit menu item and by View_FormClosing when a close is vetoed, so
        /// subscribers handle both paths.
        /// </summary>
        protected void OnQuit_Clicked(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = Quit_Clicked;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        protected void OnCancelLoading_Clicked(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = CancelLoading_Clicked;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        protected void OnSyncColumnsWithAttributes_Changed(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = SyncColumnsWithAttributes_Changed;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        protected void OnConfigureFilterElement_Clicked(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = ConfigureFilterElement_Clicked;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        protected void OnConfigureGapSettings_Clicked(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = ConfigureGapSettings_Clicked;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        protected void OnSendingApplication_Clicked(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = SendingApplication_Clicked;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        protected void OnIgnoreCase_Clicked(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = IgnoreCase_Clicked;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        protected void OnUseFuzzyMatching_Clicked(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = UseFuzzyMatching_Clicked;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        protected void OnUseStrictUsageComparison_Clicked(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = UseStrictUsageComparison_Clicked;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        protected void OnFiltersImport_Clicked(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = FiltersImport_Clicked;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        protected void OnFiltersExport_Clicked(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = FiltersExport_Clicked;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        protected void OnRecentGapAnalysisFiltersFile_Click(object sender, ObjectEventArgs e)
        {
            EventHandler<ObjectEventArgs> handler = RecentGapAnalysisFiltersFile_Clicked;
            if (handler != null)
            {
                handler(sender, e);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Clears the four Checked bindings. This is required before ResetAllBindings adds them
        /// again, because WinForms rejects a second binding to the same property of a control.
        /// </summary>
        private void ClearAllBindings()
        {
            mnuMenuOptionsIgnoreCase.DataBindings.Clear();
            mnuMenuOptionsUseStrictUsageComparison.DataBindings.Clear();
            mnuMenuOptionsSyncColumnsWithAttributes.DataBindings.Clear();
            mnuMenuOptionsUseFuzzyMatching.DataBindings.Clear();
        }

        /// <summary>
        /// With a null model the bindings stay cleared, and the save items keep their last
        /// availability and texts. For example, with an editable reference and a read-only query:
        /// Left available, Right hidden, Both hidden, the Save Specification submenu, Save All and
        /// separator 1 shown.
        /// </summary>
        private void ResetAllBindings()
        {
            ClearAllBindings();

            if (GapAnalysisData != null)
            {
                bool isLeftEditable = GapAnalysisData.ReferenceLibraryDocument != null && !GapAnalysisData.ReferenceLibraryDocument.IsReadOnly;
                bool isRightEditable = GapAnalysisData.QueryLibraryDocument != null && !GapAnalysisData.QueryLibraryDocument.IsReadOnly;

                mnuMenuFileSaveSpecificationLeft.Available = isLeftEditable;
                mnuMenuFileSaveSpecificationRight.Available = isRightEditable;

                mnuMenuFileSaveSpecificationBoth.Available = isLeftEditable && isRightEditable;
                mnuMenuFileSaveSpecification.Available = isLeftEditable || isRightEditable;

                mnuMenuFileSaveAll.Available = isLeftEditable || isRightEditable;
                mnuMenuFileSeparator1.Available = isLeftEditable || isRightEditable;

                // Setup Menu check boxes
                mnuMenuFileSaveSpecificationLeft.Text = GapAnalysisData.LeftSpecificationName;
                mnuMenuFileSaveSpecificationRight.Text = GapAnalysisData.RightSpecificationName;
                // With formatting disabled and DataSourceUpdateMode.OnPropertyChanged, toggling
                // the check item writes CompareIgnoreCase to the model immediately, not when
                // validation happens.
                mnuMenuOptionsIgnoreCase.DataBindings.Add("Checked", GapAnalysisData, "CompareIgnoreCase", false, DataSourceUpdateMode.OnPropertyChanged);
                mnuMenuOptionsUseStrictUsageComparison.DataBindings.Add("Checked", GapAnalysisData, "UseStrictUsageComparison", false, DataSourceUpdateMode.OnPropertyChanged);
                mnuMenuOptionsSyncColumnsWithAttributes.DataBindings.Add("Checked", GapAnalysisData, "SyncColumnsWithAttributes", false, DataSourceUpdateMode.OnPropertyChanged);
                mnuMenuOptionsUseFuzzyMatching.DataBindings.Add("Checked", GapAnalysisData, "UseFuzzyMatching", false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        /// <summary>
        /// The cleanup is wrapped in a try whose catch swallows exceptions, so the components
        /// container and the base class are still disposed if any step fails. The presenter is
        /// unregistered and the reference dropped, so it no longer reaches this view.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    //unsubscribe merhod to events in order to Dispose
                    ClearAllBindings();
                    ProgressUtil.Cancel_Clicked -= ProgressUtil_Cancel_Clicked;
                    this.FormClosing -= View_FormClosing;

                    mnuMenuFile.DropDownOpening -= mnuMenuFile_DropDownOpening;
                    mnuMenuFileNew.Click -= mnuMenuFileNew_Click;
                    mnuMenuFileOpen.Click -= mnuMenuFileOpen_Click;
                    mnuMenuFileSave.Click -= mnuMenuFileSave_Click;
                    mnuMenuFileSaveAs.Click -= mnuMenuFileSaveAs_Click;
                    mnuMenuFileSaveAll.Click -= mnuMenuFileSaveAll_Click;
                    mnuMenuFileExportReport.Click -= mnuMenuFileExportReport_Click;

                    mnuMenuFileSaveSpecificationLeft.Click -= mnuMenuFileSaveSpecificationLeft_Click;
                    mnuMenuFileSaveSpecificationRight.Click -= mnuMenuFileSaveSpecificationRight_Click;
                    mnuMenuFileSaveSpecificationBoth.Click -= mnuMenuFileSaveSpecificationBoth_Click;

                    mnuMenuFileQuit.Click -= mnuMenuFileQuit_Click;

                    mnuMenuOptionsSyncColumnsWithAttributes.Click -= mnuMenuOptionsSyncColumnsWithAttributes_Click;
                    mnuMenuOptionsSendingApplication.Click -= mnuMenuOptionsSendingApplication_Click;
                    mnuMenuOptionsConfigureFilterElement.Click -= mnuMenuOptionsConfigureFilterElement_Click;
                    mnuMenuOptionsConfigureGapSettings.Click -= mnuMenuOptionsConfigureGapSettings_Clicked;


                    mnuMenuOptionsIgnoreCase.Click -= mnuMenuOptionsIgnoreCase_Click;
                    mnuMenuOptionsUseFuzzyMatching.Click -= mnuMenuOptionsUseFuzzyMatching_Click;
                    mnuMenuOptionsUseStrictUsageComparison.Click -= mnuMenuOptionsUseStrictUsageComparison_Click;


                    mnuMenuFileFiltersImport.Click -= mnuMenuFileFiltersImport_Click;
                    mnuMenuFileFiltersExport.Click -= mnuMenuFileFiltersExport_Click;

                    // Unbind events
                    MenuUtil.UnbindEvent(mnuMenuFile, mnuMenuFileRecentFile_Click);
                    MenuUtil.UnbindEvent(mnuMenuFileFilters, mnuMenuFileFiltersRecentGapAnalysisFiltersFile_Click);

                    // Unregister view
                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                        _presenter = null;
                    }
                    // MsgTypeNodes and TableTypeNodes are cleared directly, while the four All…
                    // collections use null-conditional calls and are skipped when null.
                    if (_gapAnalysisData != null && _gapAnalysisData.GapAnalysisFilter != null)
                    {
                        _gapAnalysisData.GapAnalysisFilter.MsgTypeNodes.Clear();
                        _gapAnalysisData.GapAnalysisFilter.TableTypeNodes.Clear();
                        _gapAnalysisData.GapAnalysisFilter.AllMessages?.Clear();
                        _gapAnalysisData.GapAnalysisFilter.AllSegments?.Clear();
                        _gapAnalysisData.GapAnalysisFilter.AllDataTypes?.Clear();
                        _gapAnalysisData.GapAnalysisFilter.AllTables?.Clear();
                    }       
                    // The controls are copied into a list before disposing, because each Dispose
                    // removes the control from panInfo.Controls during the loop.
                    foreach (Control innerItem in CollectionUtil.GetListFromEnumerator<Control>(panInfo.Controls.GetEnumerator()))
                    {
                        innerItem.Dispose();
                    }
                    foreach (var item in CollectionUtil.GetListFromEnumerator<Control>(panMain.Controls.GetEnumerator()))
                    {
                        item.Dispose();
                    }
                }
                catch
                {
                }
                // Disposes the designer container, which is kept separate from the handler cleanup
                // above.
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two menus and the three panels. Texts, images and layout come from the form's
        /// resources. Every Click and DropDownOpening subscription made here has a matching removal
        /// in Dispose. The four option items get CheckOnClick so that their bound Checked state
        /// toggles on click.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GapAnalysis));
            this.mnuMenu = new System.Windows.Forms.MenuStrip();
            this.mnuMenuFile = new Almevan.Shared.UI.ImageToolStripMenuItem();
            this.mnuMenuFileNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSaveAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMenuFileSaveSpecification = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSaveSpecificationLeft = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSaveSpecificationRight = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSaveSpecificationBoth = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMenuFileFilters = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileFiltersImport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileFiltersExport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMenuFileExportReport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMenuFileQuit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuOptions = new Almevan.Shared.UI.ImageToolStripMenuItem();
            this.mnuMenuOptionsSyncColumnsWithAttributes = new Almevan.Shared.UI.CxToolStripMenuItem();
            this.mnuMenuOptionsSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMenuOptionsIgnoreCase = new Almevan.Shared.UI.CxToolStripMenuItem();
            this.mnuMenuOptionsUseFuzzyMatching = new Almevan.Shared.UI.CxToolStripMenuItem();
            this.mnuMenuOptionsUseStrictUsageComparison = new Almevan.Shared.UI.CxToolStripMenuItem();
            this.mnuMenuOptionsConfigureFilterElement = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuOptionsConfigureGapSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuOptionsSendingApplication = new System.Windows.Forms.ToolStripMenuItem();
            this.panHeader = new System.Windows.Forms.Panel();
            this.panMain = new System.Windows.Forms.Panel();
            this.lblProgress = new System.Windows.Forms.Label();
            this.panInfo = new System.Windows.Forms.Panel();
            this.mnuMenu.SuspendLayout();
            this.panHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnuMenu
            // 
            resources.ApplyResources(this.mnuMenu, "mnuMenu");
            this.mnuMenu.BackColor = Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.mnuMenu.GripMargin = new System.Windows.Forms.Padding(0);
            this.mnuMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuFile,
            this.mnuMenuOptions});
            this.mnuMenu.Name = "mnuMenu";
            this.mnuMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // mnuMenuFile
            // 
            resources.ApplyResources(this.mnuMenuFile, "mnuMenuFile");
            this.mnuMenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuFileNew,
            this.mnuMenuFileOpen,
            this.mnuMenuFileSave,
            this.mnuMenuFileSaveAs,
            this.mnuMenuFileSaveAll,
            this.mnuMenuFileSeparator1,
            this.mnuMenuFileSaveSpecification,
            this.mnuMenuFileSeparator2,
            this.mnuMenuFileFilters,
            this.mnuMenuFileSeparator3,
            this.mnuMenuFileExportReport,
            this.mnuMenuFileSeparator4,
            this.mnuMenuFileQuit});
            this.mnuMenuFile.Name = "mnuMenuFile";
            this.mnuMenuFile.DropDownOpening += new System.EventHandler(this.mnuMenuFile_DropDownOpening);
            // 
            // mnuMenuFileNew
            // 
            resources.ApplyResources(this.mnuMenuFileNew, "mnuMenuFileNew");
            this.mnuMenuFileNew.Name = "mnuMenuFileNew";
            this.mnuMenuFileNew.Click += new System.EventHandler(this.mnuMenuFileNew_Click);
            // 
            // mnuMenuFileOpen
            // 
            resources.ApplyResources(this.mnuMenuFileOpen, "mnuMenuFileOpen");
            this.mnuMenuFileOpen.Name = "mnuMenuFileOpen";
            this.mnuMenuFileOpen.Click += new System.EventHandler(this.mnuMenuFileOpen_Click);
            // 
            // mnuMenuFileSave
            // 
            resources.ApplyResources(this.mnuMenuFileSave, "mnuMenuFileSave");
            this.mnuMenuFileSave.Name = "mnuMenuFileSave";
            this.mnuMenuFileSave.Click += new System.EventHandler(this.mnuMenuFileSave_Click);
            // 
            // mnuMenuFileSaveAs
            // 
            resources.ApplyResources(this.mnuMenuFileSaveAs, "mnuMenuFileSaveAs");
            this.mnuMenuFileSaveAs.Name = "mnuMenuFileSaveAs";
            this.mnuMenuFileSaveAs.Click += new System.EventHandler(this.mnuMenuFileSaveAs_Click);
            // 
            // mnuMenuFileSaveAll
            // 
            resources.ApplyResources(this.mnuMenuFileSaveAll, "mnuMenuFileSaveAll");
            this.mnuMenuFileSaveAll.Name = "mnuMenuFileSaveAll";
            this.mnuMenuFileSaveAll.Click += new System.EventHandler(this.mnuMenuFileSaveAll_Click);
            // 
            // mnuMenuFileSeparator1
            // 
            resources.ApplyResources(this.mnuMenuFileSeparator1, "mnuMenuFileSeparator1");
            this.mnuMenuFileSeparator1.Name = "mnuMenuFileSeparator1";
            // 
            // mnuMenuFileSaveSpecification
            // 
            resources.ApplyResources(this.mnuMenuFileSaveSpecification, "mnuMenuFileSaveSpecification");
            this.mnuMenuFileSaveSpecification.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuFileSaveSpecificationLeft,
            this.mnuMenuFileSaveSpecificationRight,
            this.mnuMenuFileSaveSpecificationBoth});
            this.mnuMenuFileSaveSpecification.Name = "mnuMenuFileSaveSpecification";
            // 
            // mnuMenuFileSaveSpecificationLeft
            // 
            resources.ApplyResources(this.mnuMenuFileSaveSpecificationLeft, "mnuMenuFileSaveSpecificationLeft");
            this.mnuMenuFileSaveSpecificationLeft.Name = "mnuMenuFileSaveSpecificationLeft";
            this.mnuMenuFileSaveSpecificationLeft.Click += new System.EventHandler(this.mnuMenuFileSaveSpecificationLeft_Click);
            // 
            // mnuMenuFileSaveSpecificationRight
            // 
            resources.ApplyResources(this.mnuMenuFileSaveSpecificationRight, "mnuMenuFileSaveSpecificationRight");
            this.mnuMenuFileSaveSpecificationRight.Name = "mnuMenuFileSaveSpecificationRight";
            this.mnuMenuFileSaveSpecificationRight.Click += new System.EventHandler(this.mnuMenuFileSaveSpecificationRight_Click);
            // 
            // mnuMenuFileSaveSpecificationBoth
            // 
            resources.ApplyResources(this.mnuMenuFileSaveSpecificationBoth, "mnuMenuFileSaveSpecificationBoth");
            this.mnuMenuFileSaveSpecificationBoth.Name = "mnuMenuFileSaveSpecificationBoth";
            this.mnuMenuFileSaveSpecificationBoth.Click += new System.EventHandler(this.mnuMenuFileSaveSpecificationBoth_Click);
            // 
            // mnuMenuFileSeparator2
            // 
            resources.ApplyResources(this.mnuMenuFileSeparator2, "mnuMenuFileSeparator2");
            this.mnuMenuFileSeparator2.Name = "mnuMenuFileSeparator2";
            // 
            // mnuMenuFileFilters
            // 
            resources.ApplyResources(this.mnuMenuFileFilters, "mnuMenuFileFilters");
            this.mnuMenuFileFilters.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuFileFiltersImport,
            this.mnuMenuFileFiltersExport});
            this.mnuMenuFileFilters.Name = "mnuMenuFileFilters";
            // 
            // mnuMenuFileFiltersImport
            // 
            resources.ApplyResources(this.mnuMenuFileFiltersImport, "mnuMenuFileFiltersImport");
            this.mnuMenuFileFiltersImport.Name = "mnuMenuFileFiltersImport";
            this.mnuMenuFileFiltersImport.Click += new System.EventHandler(this.mnuMenuFileFiltersImport_Click);
            // 
            // mnuMenuFileFiltersExport
            // 
            resources.ApplyResources(this.mnuMenuFileFiltersExport, "mnuMenuFileFiltersExport");
            this.mnuMenuFileFiltersExport.Name = "mnuMenuFileFiltersExport";
            this.mnuMenuFileFiltersExport.Click += new System.EventHandler(this.mnuMenuFileFiltersExport_Click);
            // 
            // mnuMenuFileSeparator3
            // 
            resources.ApplyResources(this.mnuMenuFileSeparator3, "mnuMenuFileSeparator3");
            this.mnuMenuFileSeparator3.Name = "mnuMenuFileSeparator3";
            // 
            // mnuMenuFileExportReport
            // 
            resources.ApplyResources(this.mnuMenuFileExportReport, "mnuMenuFileExportReport");
            this.mnuMenuFileExportReport.Name = "mnuMenuFileExportReport";
            this.mnuMenuFileExportReport.Click += new System.EventHandler(this.mnuMenuFileExportReport_Click);
            // 
            // mnuMenuFileSeparator4
            // 
            resources.ApplyResources(this.mnuMenuFileSeparator4, "mnuMenuFileSeparator4");
            this.mnuMenuFileSeparator4.Name = "mnuMenuFileSeparator4";
            // 
            // mnuMenuFileQuit
            // 
            resources.ApplyResources(this.mnuMenuFileQuit, "mnuMenuFileQuit");
            this.mnuMenuFileQuit.Name = "mnuMenuFileQuit";
            this.mnuMenuFileQuit.Click += new System.EventHandler(this.mnuMenuFileQuit_Click);
            // 
            // mnuMenuOptions
            // 
            resources.ApplyResources(this.mnuMenuOptions, "mnuMenuOptions");
            this.mnuMenuOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuOptionsSyncColumnsWithAttributes,
            this.mnuMenuOptionsSeparator1,
            this.mnuMenuOptionsIgnoreCase,
            this.mnuMenuOptionsUseFuzzyMatching,
            this.mnuMenuOptionsUseStrictUsageComparison,
            this.mnuMenuOptionsConfigureFilterElement,
            this.mnuMenuOptionsConfigureGapSettings,
            this.mnuMenuOptionsSendingApplication});
            this.mnuMenuOptions.Name = "mnuMenuOptions";
            // 
            // mnuMenuOptionsSyncColumnsWithAttributes
            // 
            resources.ApplyResources(this.mnuMenuOptionsSyncColumnsWithAttributes, "mnuMenuOptionsSyncColumnsWithAttributes");
            this.mnuMenuOptionsSyncColumnsWithAttributes.CheckOnClick = true;
            this.mnuMenuOptionsSyncColumnsWithAttributes.Name = "mnuMenuOptionsSyncColumnsWithAttributes";
            this.mnuMenuOptionsSyncColumnsWithAttributes.Click += new System.EventHandler(this.mnuMenuOptionsSyncColumnsWithAttributes_Click);
            // 
            // mnuMenuOptionsSeparator1
            // 
            this.mnuMenuOptionsSeparator1.Name = "mnuMenuOptionsSeparator1";
            resources.ApplyResources(this.mnuMenuOptionsSeparator1, "mnuMenuOptionsSeparator1");
            // 
            // mnuMenuOptionsIgnoreCase
            // 
            resources.ApplyResources(this.mnuMenuOptionsIgnoreCase, "mnuMenuOptionsIgnoreCase");
            this.mnuMenuOptionsIgnoreCase.CheckOnClick = true;
            this.mnuMenuOptionsIgnoreCase.Name = "mnuMenuOptionsIgnoreCase";
            this.mnuMenuOptionsIgnoreCase.Click += new System.EventHandler(this.mnuMenuOptionsIgnoreCase_Click);
            // 
            // mnuMenuOptionsUseFuzzyMatching
            // 
            resources.ApplyResources(this.mnuMenuOptionsUseFuzzyMatching, "mnuMenuOptionsUseFuzzyMatching");
            this.mnuMenuOptionsUseFuzzyMatching.CheckOnClick = true;
            this.mnuMenuOptionsUseFuzzyMatching.Name = "mnuMenuOptionsUseFuzzyMatching";
            this.mnuMenuOptionsUseFuzzyMatching.Click += new System.EventHandler(this.mnuMenuOptionsUseFuzzyMatching_Click);
            // 
            // mnuMenuOptionsUseStrictUsageComparison
            // 
            resources.ApplyResources(this.mnuMenuOptionsUseStrictUsageComparison, "mnuMenuOptionsUseStrictUsageComparison");
            this.mnuMenuOptionsUseStrictUsageComparison.CheckOnClick = true;
            this.mnuMenuOptionsUseStrictUsageComparison.Name = "mnuMenuOptionsUseStrictUsageComparison";
            this.mnuMenuOptionsUseStrictUsageComparison.Click += new System.EventHandler(this.mnuMenuOptionsUseStrictUsageComparison_Click);
            // 
            // mnuMenuOptionsConfigureFilterElement
            // 
            resources.ApplyResources(this.mnuMenuOptionsConfigureFilterElement, "mnuMenuOptionsConfigureFilterElement");
            this.mnuMenuOptionsConfigureFilterElement.Name = "mnuMenuOptionsConfigureFilterElement";
            this.mnuMenuOptionsConfigureFilterElement.Click += new System.EventHandler(this.mnuMenuOptionsConfigureFilterElement_Click);
            // 
            // mnuMenuOptionsConfigureGapSettings
            // 
            resources.ApplyResources(this.mnuMenuOptionsConfigureGapSettings, "mnuMenuOptionsConfigureGapSettings");
            this.mnuMenuOptionsConfigureGapSettings.Name = "mnuMenuOptionsConfigureGapSettings";
            this.mnuMenuOptionsConfigureGapSettings.Click += new System.EventHandler(this.mnuMenuOptionsConfigureGapSettings_Clicked);
            // 
            // mnuMenuOptionsSendingApplication
            // 
            resources.ApplyResources(this.mnuMenuOptionsSendingApplication, "mnuMenuOptionsSendingApplication");
            this.mnuMenuOptionsSendingApplication.Name = "mnuMenuOptionsSendingApplication";
            this.mnuMenuOptionsSendingApplication.Click += new System.EventHandler(this.mnuMenuOptionsSendingApplication_Click);
            // 
            // panHeader
            // 
            resources.ApplyResources(this.panHeader, "panHeader");
            this.panHeader.Controls.Add(this.mnuMenu);
            this.panHeader.Name = "panHeader";
            // 
            // panMain
            // 
            resources.ApplyResources(this.panMain, "panMain");
            this.panMain.Name = "panMain";
            // 
            // lblProgress
            // 
            resources.ApplyResources(this.lblProgress, "lblProgress");
            this.lblProgress.Name = "lblProgress";
            // 
            // panInfo
            // 
            resources.ApplyResources(this.panInfo, "panInfo");
            this.panInfo.Name = "panInfo";
            // 
            // GapAnalysis
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.panMain);
            this.Controls.Add(this.panInfo);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.panHeader);
            this.MainMenuStrip = this.mnuMenu;
            this.Name = "GapAnalysis";
            this.UseAutoSizeSetting = true;
            this.mnuMenu.ResumeLayout(false);
            this.mnuMenu.PerformLayout();
            this.panHeader.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
