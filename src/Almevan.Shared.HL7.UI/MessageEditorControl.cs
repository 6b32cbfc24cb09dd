/*
 * Hosts a message editing screen as a passive view: a menu strip, a profile line, a left tab
 * control, a message tab and a bottom tab control whose pages get child controls through the
 * internal Add…Control methods. User input is not acted on here; each menu, link or button click
 * becomes a public event for listeners such as the registered MessageEditorControlPresenter. State
 * such as the profile, the visible tabs and the apply mode comes in through the public properties.
 * The Show… methods pass their work to NavigationManager.Instance. Construction builds the
 * controls, applies display defaults and only then registers with the presenter, and Dispose
 * detaches handlers and unregisters before the base dispose.
 */
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Almevan.Shared.HL7.UI
{
    /// <summary>
    /// Represents the MessageEditorControl for "MessageEditor" module.
    /// </summary>
    public class MessageEditorControl : GenericDialogControl, IMessageEditorControlView
    {
        #region Fields

        /// <summary>
        /// Set once in the constructor; Dispose uses it to unregister this view, skipping the call
        /// when it is null.
        /// </summary>
        private MessageEditorControlPresenter _presenter;
        /// <summary>
        /// Backing field for SpecificationDocument; whenever it is assigned, the profile label is
        /// refreshed to match.
        /// </summary>
        private LibraryDocument _specificationDocument;
        /// <summary>
        /// Backing field for SpecificationDefinition; the first non-null value it receives also
        /// reveals the Validation tab.
        /// </summary>
        private SpecificationDefinition _specificationDefinition;
        /// <summary>
        /// Backing field for BasicAdvancedMode. Until the property is set, it holds the enum's
        /// default value, and UpdateBasicAdvancedModeVisibility reads it from the start.
        /// </summary>
        private BasicAdvancedMode _basicAdvancedMode;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the MessageEditorControl class.
        /// </summary>
        /// <param name="presenter">MessageEditorControlPresenter class instance.</param>
        public MessageEditorControl(MessageEditorControlPresenter presenter)
        {
            // Stored before InitializeComponent so that Dispose can reach the presenter even if a
            // later step throws.
            _presenter = presenter;
            
            // Creates every designer control and wires its handlers; InitializeDisplay and all the
            // properties below depend on those fields existing.
            InitializeComponent();
            // Applies runtime defaults over the designer values, for example switching the bottom
            // selection from Validation to Filter.
            InitializeDisplay();
            
            // Registration comes last, so any property the presenter sets while registering
            // overrides the defaults above instead of being overwritten by them.
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the specification document.
        /// </summary>
        public LibraryDocument SpecificationDocument
        {
            // Returns the stored document as it was assigned; the label text is derived from it,
            // not read back.
            get { return _specificationDocument; }
            set 
            {
                // The field is assigned first so that the getter already returns the new document
                // while the label is updated.
                _specificationDocument = value;

                // A null document clears the profile label instead of throwing; otherwise the
                // label shows GetRootNameAndName of the document.
                txtProfile.Text = (_specificationDocument != null) ? _specificationDocument.GetRootNameAndName() : string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the specification definition.
        /// </summary>
        /// 
        public SpecificationDefinition SpecificationDefinition
        {
            // Returns the stored definition unchanged.
            get { return _specificationDefinition; }
            set 
            {
                // Stored before the check below, because that check reads the property rather than
                // the argument.
                _specificationDefinition = value;

                // Display Validation tab if a specification is available
                if (!tabPageValidation.Displayed && (SpecificationDefinition != null))
                {
                    // This reveal happens only once: assigning null later leaves the Validation
                    // tab displayed, and assigning again while it is displayed does nothing.
                    tabPageValidation.Displayed = true;

                    // Moves the bottom selection to the newly shown tab, away from Filter, where
                    // InitializeDisplay put it.
                    tabControlBottom.SelectedTab = tabPageValidation;
                    // Called directly because the selection has just moved off Filter, so the
                    // Basic/Advanced links must be hidden even if no change event follows.
                    UpdateBasicAdvancedModeVisibility();
                }
            }
        }

        /// <summary>
        /// Gets or sets the message editor.
        /// </summary>
        public MessageEditorModel MessageEditor { get; set; }

        /// <summary>
        /// Gets or sets the selected tab bottom.
        /// </summary>
        public TabMessageEditorBottom SelectedTabBottom
        {
            // The selected index is cast straight to the enum, so the enum values must line up
            // with the order of the bottom pages as added by the designer: Validation 0, Filter 1,
            // Sort 2.
            get { return (TabMessageEditorBottom)tabControlBottom.SelectedIndex; }
            set 
            { 
                // The enum value is used directly as the index; an out-of-range value is passed
                // through as it stands.
                tabControlBottom.SelectedIndex = (int)value;
                // Refreshes the links explicitly, which keeps them right even when the index does
                // not change and no SelectedIndexChanged event is raised.
                UpdateBasicAdvancedModeVisibility();
            }
        }

        /// <summary>
        /// Gets or sets the value indicating whether the changes are automatically applied.
        /// </summary>
        public bool AutoApplyChanges
        {
            // Auto-apply is not stored anywhere; it is read back from the refresh button, which is
            // visible only when changes must be applied by hand.
            get { return !pbRefresh.Visible; }
            // Setting true hides the refresh button; setting false shows it.
            set { pbRefresh.Visible = !value; }
        }

        /// <summary>
        /// Sets the enabling state of the apply changes button.
        /// </summary>
        public bool ApplyChangesEnabled
        {
            // Only the image changes: Refresh when there are changes to apply, Refresh_Optional
            // otherwise. A click still raises ApplyChanges_Clicked in both cases.
            set { pbRefresh.Image = (value) ? Shared.UI.Resources.ResourceBranding.Refresh : Shared.UI.Resources.ResourceBranding.Refresh_Optional; }
        }

        /// <summary>
        /// Gets or sets the value indicating whether the 'Data Order' is enabled.
        /// </summary>
        public bool DataOrderEnabled
        {
            // Reads back whether the Sort tab is displayed; there is no separate backing field.
            get { return tabPageDataOrder.Displayed; }
            set 
            {
                // Skips the work when the value is unchanged, so repeated assignments do not force
                // a repaint.
                if (value != DataOrderEnabled)
                {
                    // Shows or hides the Sort tab page in the bottom tab control.
                    tabPageDataOrder.Displayed = value;

                    // Forces the bottom tab control to repaint so its headers reflect the page
                    // that was just shown or hidden.
                    tabControlBottom.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the value indicating the basic/advanced mode.
        /// </summary>
        public BasicAdvancedMode BasicAdvancedMode
        {
            // Returns the last assigned mode.
            get { return _basicAdvancedMode; }
            set 
            {
                // Clicking a mode link never sets this; it only raises
                // BasicAdvancedMode_SelectionChanged, so the links change only when a listener
                // assigns the property.
                _basicAdvancedMode = value;

                // Switches which mode link is visible so that the link always offers the other
                // mode.
                UpdateBasicAdvancedModeVisibility();
            }
        }

        #endregion

        #region Methods

        #region IViewMessageEditor

        /// <summary>
        /// Shows the message structure.
        /// </summary>
        /// <returns>MessageStructureControlPresenter class instance.</returns>
        public MessageStructureControlPresenter ShowMessageStructure()
        {
            // Passes this control itself, as do the MessageList, Validation, DataFilter and
            // DataOrder calls, whereas the dialog-style Show methods below pass TopForm.
            return NavigationManager.Instance.ShowMessageStructure(this);
        }

        /// <summary>
        /// Shows the message list.
        /// </summary>
        /// <returns>LogMessageListControlPresenter class instance.</returns>
        public LogMessageListControlPresenter ShowMessageList()
        {
            // Delegates to the shared NavigationManager instance with this control and returns the
            // presenter it creates.
            return NavigationManager.Instance.ShowMessageList(this);
        }

        /// <summary>
        /// Shows the reference selector.
        /// </summary>
        /// <param name="data">LogReferenceSelectionModel class instance.</param>
        /// <returns>HL7ReferenceSelectorPresenter class instance.</returns>
        public HL7ReferenceSelectorPresenter ShowHL7ReferenceSelector(LogReferenceSelectionModel data)
        {
            // The selection data and TopForm are handed over unchanged, and the resulting
            // presenter is returned to the caller.
            return NavigationManager.Instance.ShowHL7ReferenceSelector(data, TopForm);
        }

        /// <summary>
        /// Shows the message validation.
        /// </summary>
        /// <returns>MessageValidationControlPresenter class instance.</returns>
        public MessageValidationControlPresenter ShowMessageValidation()
        {
            // Delegates with this control; the result is the presenter for the validation view.
            return NavigationManager.Instance.ShowMessageValidation(this);
        }

        /// <summary>
        /// Shows the data filter.
        /// </summary>
        /// <returns>DataFilterControlPresenter class instance.</returns>
        public DataFilterControlPresenter ShowDataFilter()
        {
            // Delegates with this control; the result is the presenter for the filter view.
            return NavigationManager.Instance.ShowDataFilter(this);
        }

        /// <summary>
        /// Shows the data order.
        /// </summary>
        /// <returns>DataOrderControlPresenter class instance.</returns>
        public DataOrderControlPresenter ShowDataOrder()
        {
            // Delegates with this control; the result is the presenter for the sort view.
            return NavigationManager.Instance.ShowDataOrder(this);
        }

        /// <summary>
        /// Shows the HL7 content editor.
        /// </summary>
        /// <param name="data">HL7ContentEditorModel class instance.</param>
        /// <returns>HL7ContentEditorPresenter class instance.</returns>
        public HL7ContentEditorPresenter ShowHL7ContentEditor(HL7ContentEditorModel data)
        {
            // Uses TopForm, the form that contains this control, and passes the content model
            // through unchanged.
            return NavigationManager.Instance.ShowHL7ContentEditor(this.TopForm, data);
        }

        /// <summary>
        /// Shows the table editor.
        /// </summary>
        /// <param name="data">TableEditorModel class instance.</param>
        /// <returns>TableEditorPresenter class instance.</returns>
        public TableEditorPresenter ShowTableEditor(TableEditorModel data)
        {
            // Unlike its neighbours, this call names the NavigationManager in Shared.UI
            // explicitly.
            return Shared.UI.NavigationManager.Instance.ShowTableEditor(this.TopForm, data);
        }

        /// <summary>
        /// Shows the message select.
        /// </summary>
        /// <param name="selectedSpecification">Path of the specification.</param>
        /// <returns>SelectMessagePresenter class instance.</returns>
        public SelectMessagePresenter ShowSelectMessage(string selectedSpecification)
        {
            // The specification path is passed through unchanged, together with TopForm.
            return NavigationManager.Instance.ShowSelectMessage(this.TopForm, selectedSpecification);
        }

        /// <summary>
        /// Shows the De-Identification process.
        /// </summary>
        /// <returns>DeIdentificationProcessControlPresenter class instance.</returns>
        public DeIdentificationProcessControlPresenter ShowDeIdentificationProcess()
        {
            // Takes only TopForm; nothing from this control's own state is passed.
            return NavigationManager.Instance.ShowDeIdentificationProcess(this.TopForm);
        }

        /// <summary>
        /// Shows the HL7 message sender.
        /// </summary>
        /// <returns>HL7MessageSenderControlPresenter class instance.</returns>
        public HL7MessageSenderControlPresenter ShowHL7MessageSender()
        {
            // Takes only TopForm, like the de-identification call above.
            return NavigationManager.Instance.ShowHL7MessageSender(this.TopForm);
        }

        /// <summary>
        /// Shows the message editor option.
        /// </summary>
        /// <returns>MessageEditorOptionPresenter class instance.</returns>
        public MessageEditorOptionPresenter ShowMessageEditorOption()
        {
            // Takes only TopForm and returns the options presenter.
            return NavigationManager.Instance.ShowMessageEditorOption(this.TopForm);
        }

        #endregion

        #region IPartMessageEditor

        /// <summary>
        /// Adds the message structure control.
        /// </summary>
        /// <param name="newControl">MessageStructureControl class instance.</param>
        internal void AddMessageStructureControl(MessageStructureControl newControl)
        {
            // Dispose existing controls
            foreach (MessageStructureControl existingControl in CollectionUtil.GetListFromEnumerator<MessageStructureControl>(tabPageMessageStructure.Controls.GetEnumerator()))
            {
                // The existing controls are copied into a list before any Dispose call, because a
                // disposed control removes itself from its parent's Controls collection, which
                // would otherwise change while the loop is still running.
                existingControl.Dispose();
            }

            // Remove existing controls
            tabPageMessageStructure.Controls.Clear();

            // Add new control
            if (newControl != null)
            {
                // Fill makes the new control take up the whole Messages Structure tab page.
                newControl.Dock = DockStyle.Fill;

                // A null argument leaves the tab page empty after the clear above, which makes
                // this method usable for removing content as well.
                tabPageMessageStructure.Controls.Add(newControl);
            }
        }

        /// <summary>
        /// Adds the message list control.
        /// </summary>
        /// <param name="newControl">LogMessageListControl class instance.</param>
        internal void AddMessageListControl(LogMessageListControl newControl)
        {
            // Dispose existing controls
            foreach (LogMessageListControl existingControl in CollectionUtil.GetListFromEnumerator<LogMessageListControl>(tabPageMessage.Controls.GetEnumerator()))
            {
                // Each previous message list control is disposed, not just detached, so a caller
                // must not reuse one after replacing it.
                existingControl.Dispose();
            }

            // Remove existing controls
            tabPageMessage.Controls.Clear();

            // Add new control
            if (newControl != null)
            {
                // The message list fills the single Messages tab page.
                newControl.Dock = DockStyle.Fill;

                // The message tab page ends up holding at most the one control passed in.
                tabPageMessage.Controls.Add(newControl);
            }
        }

        /// <summary>
        /// Adds the message validation control.
        /// </summary>
        /// <param name="newControl">MessageValidationControl class instance.</param>
        internal void AddMessageValidationControl(MessageValidationControl newControl)
        {
            // Dispose existing controls
            foreach (MessageValidationControl existingControl in CollectionUtil.GetListFromEnumerator<MessageValidationControl>(tabPageValidation.Controls.GetEnumerator()))
            {
                // The Validation page is refilled whether or not it is currently displayed; its
                // visibility is controlled separately through SpecificationDefinition.
                existingControl.Dispose();
            }

            // Remove existing controls
            tabPageValidation.Controls.Clear();

            // Add new control
            if (newControl != null)
            {
                // The validation control fills its page.
                newControl.Dock = DockStyle.Fill;

                // Only the validation control passed in remains on the page.
                tabPageValidation.Controls.Add(newControl);
            }
        }

        /// <summary>
        /// Adds the data filter control.
        /// </summary>
        /// <param name="newControl">DataFilterControl class instance.</param>
        internal void AddDataFilterControl(DataFilterControl newControl)
        {
            // Dispose existing controls
            foreach (DataFilterControl existingControl in CollectionUtil.GetListFromEnumerator<DataFilterControl>(tabPageDataFilter.Controls.GetEnumerator()))
            {
                // Earlier filter controls are disposed before the page is cleared, the same
                // sequence as the other Add methods.
                existingControl.Dispose();
            }

            // Remove existing controls
            tabPageDataFilter.Controls.Clear();

            // Add new control
            if (newControl != null)
            {
                // The filter control fills the Filter page, which is the page where the
                // Basic/Advanced links appear.
                newControl.Dock = DockStyle.Fill;

                // After this call the Filter page holds only this control, or nothing if null was
                // passed.
                tabPageDataFilter.Controls.Add(newControl);
            }
        }

        /// <summary>
        /// Adds the data order control.
        /// </summary>
        /// <param name="newControl">DataOrderControl class instance.</param>
        internal void AddDataOrderControl(DataOrderControl newControl)
        {
            // Dispose existing controls
            foreach (DataOrderControl existingControl in CollectionUtil.GetListFromEnumerator<DataOrderControl>(tabPageDataOrder.Controls.GetEnumerator()))
            {
                // The Sort page is refilled even while DataOrderEnabled keeps it hidden.
                existingControl.Dispose();
            }

            // Remove existing controls
            tabPageDataOrder.Controls.Clear();

            // Add new control
            if (newControl != null)
            {
                // The sort control fills its page.
                newControl.Dock = DockStyle.Fill;

                // Leaves the Sort page holding this single control.
                tabPageDataOrder.Controls.Add(newControl);
            }
        }

        #endregion

        #region Special Methods

        /// <summary>
        /// Raises the RecentFiles_Needed event.
        /// </summary>
        /// <param name="e">RecentFilesNeededEventArgs class instance.</param>
        protected void OnRecentFiles_Needed(RecentFilesNeededEventArgs e)
        {
            // The null check lets the control run with no listeners attached; in that case the
            // event is simply skipped.
            if (RecentFiles_Needed != null)
                RecentFiles_Needed(this, e);
        }

        /// <summary>
        /// Raises the RecentFile_Clicked event.
        /// </summary>
        /// <param name="e">ObjectEventArgs class instance.</param>
        protected void OnRecentFile_Clicked(ObjectEventArgs e)
        {
            // Forwards the Tag of the clicked recent-file menu item to listeners.
            if (RecentFile_Clicked != null)
                RecentFile_Clicked(this, e);
        }

        /// <summary>
        /// Raises the New_Clicked event.
        /// </summary>
        /// <param name="e">EventArgs class instance.</param>
        protected void OnNew_Clicked(EventArgs e)
        {
            // Raised only when listeners exist; this class does not act on New itself.
            if (New_Clicked != null)
                New_Clicked(this, e);
        }

        /// <summary>
        /// Raises the Open_Clicked event.
        /// </summary>
        /// <param name="e">EventArgs class instance.</param>
        protected void OnOpen_Clicked(EventArgs e)
        {
            // Raised only when listeners exist; opening a file is left to listeners.
            if (Open_Clicked != null)
                Open_Clicked(this, e);
        }

        /// <summary>
        /// Raises the Save_Clicked event.
        /// </summary>
        /// <param name="e">EventArgs class instance.</param>
        protected void OnSave_Clicked(EventArgs e)
        {
            // Raised only when listeners exist; saving is left to listeners.
            if (Save_Clicked != null)
                Save_Clicked(this, e);
        }

        /// <summary>
        /// Raises the SaveAs_Clicked event.
        /// </summary>
        /// <param name="e">EventArgs class instance.</param>
        protected void OnSaveAs_Clicked(EventArgs e)
        {
            // Raised only when listeners exist; the menu item only signals the request.
            if (SaveAs_Clicked != null)
                SaveAs_Clicked(this, e);
        }

        /// <summary>
        /// Raises the Actions_Needed event.
        /// </summary>
        /// <param name="e">ActionsNeededEventArgs class instance.</param>
        protected bool OnActions_Needed(ActionsNeededEventArgs e)
        {
            // Listeners fill in the Actions on the args and can set Cancel to keep the menu empty.
            if (Actions_Needed != null)
                Actions_Needed(this, e);

            // With no listener, the result depends only on the Cancel value the args were created
            // with.
            return !e.Cancel;
        }

        /// <summary>
        /// Raises the Options_Clicked event.
        /// </summary>
        /// <param name="e">EventArgs class instance.</param>
        protected void OnOptions_Clicked(EventArgs e)
        {
            // Raised only when listeners exist; the options dialog is opened by whoever handles
            // it.
            if (Options_Clicked != null)
                Options_Clicked(this, e);
        }

        /// <summary>
        /// Raises the DeIdentify_Clicked event.
        /// </summary>
        /// <param name="e">EventArgs class instance.</param>
        protected void OnDeIdentify_Clicked(EventArgs e)
        {
            // Raised from the De-identify Messages link, and only when listeners exist.
            if (DeIdentify_Clicked != null)
                DeIdentify_Clicked(this, e);
        }

        /// <summary>
        /// Raises the ApplyChanges_Clicked event.
        /// </summary>
        /// <param name="e">EventArgs class instance.</param>
        protected void OnApplyChanges_Clicked(EventArgs e)
        {
            // Raised from the refresh picture box, the only apply-changes trigger in this control.
            if (ApplyChanges_Clicked != null)
                ApplyChanges_Clicked(this, e);
        }

        /// <summary>
        /// Raises the BrowseProfile_Clicked event.
        /// </summary>
        /// <param name="e">EventArgs class instance.</param>
        protected void OnBrowseProfile_Clicked(EventArgs e)
        {
            // Raised from the profile browse button, and only when listeners exist.
            if (BrowseProfile_Clicked != null)
                BrowseProfile_Clicked(this, e);
        }

        /// <summary>
        /// Raises the BasicAdvancedMode_SelectionChanged event.
        /// </summary>
        /// <param name="e">BasicAdvancedModeSelectionChangedEventArgs class instance.</param>
        protected void OnBasicAdvancedMode_SelectionChanged(BasicAdvancedModeSelectionChangedEventArgs e)
        {
            // The args carry the requested mode; the current BasicAdvancedMode is not changed
            // here.
            if (BasicAdvancedMode_SelectionChanged != null)
                BasicAdvancedMode_SelectionChanged(this, e);
        }

        #endregion

        #endregion

        #region Events

        /// <summary>
        /// Event occurs when the recent files are needed.
        /// </summary>
        public event EventHandler<RecentFilesNeededEventArgs> RecentFiles_Needed;

        /// <summary>
        /// Event occurs when the recent file is clicked.
        /// </summary>
        public event EventHandler<ObjectEventArgs> RecentFile_Clicked;

        /// <summary>
        /// Event occurs when the 'New' menu item is clicked.
        /// </summary>
        public event EventHandler<EventArgs> New_Clicked;

        /// <summary>
        /// Event occurs when the 'Open' menu item is clicked.
        /// </summary>
        public event EventHandler<EventArgs> Open_Clicked;

        /// <summary>
        /// Event occurs when the 'Save' menu item is clicked.
        /// </summary>
        public event EventHandler<EventArgs> Save_Clicked;

        /// <summary>
        /// Event occurs when the 'Save As' menu item is clicked.
        /// </summary>
        public event EventHandler<EventArgs> SaveAs_Clicked;

        /// <summary>
        /// Event occurs when the actions are needed.
        /// </summary>
        public event EventHandler<ActionsNeededEventArgs> Actions_Needed;

        /// <summary>
        /// Event occurs when the 'Options' menu item is clicked.
        /// </summary>
        public event EventHandler<EventArgs> Options_Clicked;

        /// <summary>
        /// Event occurs when the 'De-identify Messages' link label is clicked.
        /// </summary>
        public event EventHandler<EventArgs> DeIdentify_Clicked;

        /// <summary>
        /// Event occurs when the apply changes button is clicked.
        /// </summary>
        public event EventHandler<EventArgs> ApplyChanges_Clicked;

        /// <summary>
        /// Event occurs when the change profile button is clicked.
        /// </summary>
        public event EventHandler<EventArgs> BrowseProfile_Clicked;

        /// <summary>
        /// Event occurs when the Basic\Advanced mode selection needs to be changed.
        /// </summary>
        public event EventHandler<BasicAdvancedModeSelectionChangedEventArgs> BasicAdvancedMode_SelectionChanged;

        #endregion

        #region Event Handlers

        /// <summary>
        /// Rebuilds the recent files list each time the FILE menu opens, so the list always
        /// reflects what listeners return at that moment.
        /// </summary>
        private void mnuMenuFile_DropDownOpening(object sender, EventArgs e)
        {
            // Any failure is logged and swallowed, so the menu still opens with its fixed items.
            try
            {
                // A fresh args object is created on every opening, so nothing carries over from a
                // previous opening.
                RecentFilesNeededEventArgs arg = new RecentFilesNeededEventArgs();

                // Listeners fill arg.RecentFiles; if no one listens, the list is whatever the args
                // were created with.
                OnRecentFiles_Needed(arg);

                // Passes the Save As item and the separator to MenuUtil along with the menu and
                // the click handler that every generated entry will use.
                MenuUtil.UpdateRecentFiles(mnuMenuFile, arg.RecentFiles, new EventHandler(mnuMenuFile_RecentFile_Clicked), mnuMenuFileSaveAs, mnuMenuFileSeparator1);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Shared by every generated recent-file item; the clicked item's Tag identifies the file.
        /// </summary>
        private void mnuMenuFile_RecentFile_Clicked(object sender, EventArgs e)
        {
            // Errors from listeners are logged so that a failing open does not escape the menu
            // click.
            try
            {
                // Senders that are not menu items are ignored without raising anything.
                if (sender is ToolStripMenuItem)
                {
                    // The Tag is forwarded as it stands, including null.
                    OnRecentFile_Clicked(new ObjectEventArgs(((ToolStripMenuItem)sender).Tag));
                }
            }
            catch (Exception ex)
            {
                // Only logged; the user gets no message from this control.
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Raises New_Clicked without args; Ctrl+N reaches this handler through the item's
        /// shortcut.
        /// </summary>
        private void mnuMenuFileNew_Click(object sender, EventArgs e)
        {
            // Uses the shared EventArgs.Empty rather than a new instance.
            OnNew_Clicked(EventArgs.Empty);
        }

        /// <summary>
        /// Raises Open_Clicked; Ctrl+O reaches this handler through the item's shortcut.
        /// </summary>
        private void mnuMenuFileOpen_Click(object sender, EventArgs e)
        {
            // Uses the shared EventArgs.Empty rather than a new instance.
            OnOpen_Clicked(EventArgs.Empty);
        }

        /// <summary>
        /// Raises Save_Clicked; Ctrl+S reaches this handler through the item's shortcut.
        /// </summary>
        private void mnuMenuFileSave_Click(object sender, EventArgs e)
        {
            // Uses the shared EventArgs.Empty rather than a new instance.
            OnSave_Clicked(EventArgs.Empty);
        }

        /// <summary>
        /// Raises SaveAs_Clicked; Ctrl+Alt+S reaches this handler through the item's shortcut.
        /// </summary>
        private void mnuMenuFileSaveAs_Click(object sender, EventArgs e)
        {
            // Uses the shared EventArgs.Empty rather than a new instance.
            OnSaveAs_Clicked(EventArgs.Empty);
        }

        /// <summary>
        /// Close is the only menu command handled here directly instead of being raised as an
        /// event.
        /// </summary>
        private void mnuMenuFileClose_Click(object sender, EventArgs e)
        {
            // A failure while closing is logged and the control stays open.
            try
            {
                // CloseForm is inherited; no event is raised before closing.
                CloseForm();
            }
            catch (Exception ex)
            {
                // Logged only, with no message to the user.
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Rebuilds the ACTIONS menu on every opening from what listeners return.
        /// </summary>
        private void mnuMenuActions_DropDownOpening(object sender, EventArgs e)
        {
            // Errors are logged so that opening the menu cannot throw.
            try
            {
                // Old items are cleared together with the shared click handler, so handlers do not
                // pile up across openings.
                MenuUtil.ClearToolStripItemCollection(mnuMenuActions.DropDownItems, new EventHandler(mnuMenuAction_Action_Clicked));

                // A fresh args object is created on every opening.
                ActionsNeededEventArgs arg = new ActionsNeededEventArgs();

                // A cancelled request leaves the menu empty, because the old items were already
                // cleared above.
                if (OnActions_Needed(arg))
                {
                    // New items are wired to the same shared click handler that the clear above
                    // detaches.
                    MenuUtil.AddToolStripItemsToCollection(mnuMenuActions.DropDownItems, arg.Actions, false, new EventHandler(mnuMenuAction_Action_Clicked));
                }
            }
            catch (Exception ex)
            {
                // Logged only, with no message to the user.
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Shared by every generated action item; the item's Tag decides what runs.
        /// </summary>
        private void mnuMenuAction_Action_Clicked(object sender, EventArgs e)
        {
            // Errors thrown by the action are logged and do not escape the click.
            try
            {
                // The as cast yields null for other senders, and the check below then skips them.
                ToolStripMenuItem item = (sender as ToolStripMenuItem);

                // Items whose Tag is not a MenuEntry do nothing when clicked.
                if ((item != null) && (item.Tag is MenuEntry))
                {
                    ((MenuEntry)item.Tag).PerformAction();
                }
            }
            catch (Exception ex)
            {
                // Logged only, with no message to the user.
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Raises Options_Clicked from TOOLS &gt; Options.
        /// </summary>
        private void mnuMenuToolsOptions_Click(object sender, EventArgs e)
        {
            // Uses the shared EventArgs.Empty rather than a new instance.
            OnOptions_Clicked(EventArgs.Empty);
        }

        /// <summary>
        /// The link details in the event args are ignored; only the click matters.
        /// </summary>
        private void btnDeIdentifyMessages_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Uses the shared EventArgs.Empty rather than a new instance.
            OnDeIdentify_Clicked(EventArgs.Empty);
        }

        /// <summary>
        /// The picture box acts as the apply-changes button and is visible only when
        /// AutoApplyChanges is false.
        /// </summary>
        private void pbRefresh_Click(object sender, EventArgs e)
        {
            // Raised even when ApplyChangesEnabled is false, since that property changes only the
            // image.
            OnApplyChanges_Clicked(EventArgs.Empty);
        }

        /// <summary>
        /// The browse button only asks listeners for a new profile; the label changes when
        /// SpecificationDocument is assigned.
        /// </summary>
        private void btnChangeProfile_Click(object sender, EventArgs e)
        {
            // Uses the shared EventArgs.Empty rather than a new instance.
            OnBrowseProfile_Clicked(EventArgs.Empty);
        }

        /// <summary>
        /// Visible only in Advanced mode, so clicking it asks for Basic.
        /// </summary>
        private void btnBasicMode_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The current mode is left as it is; visibility changes only when the property is
            // assigned.
            OnBasicAdvancedMode_SelectionChanged(new BasicAdvancedModeSelectionChangedEventArgs(BasicAdvancedMode.Basic));
        }

        /// <summary>
        /// Visible only in Basic mode, so clicking it asks for Advanced.
        /// </summary>
        private void btnAdvancedMode_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The current mode is left as it is; visibility changes only when the property is
            // assigned.
            OnBasicAdvancedMode_SelectionChanged(new BasicAdvancedModeSelectionChangedEventArgs(BasicAdvancedMode.Advanced));
        }

        /// <summary>
        /// Keeps the Basic/Advanced links in step when the user switches bottom tabs.
        /// </summary>
        private void tabControlBottom_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Errors are logged so that switching tabs cannot throw.
            try
            {
                // Recomputes visibility from the newly selected tab and the current mode.
                UpdateBasicAdvancedModeVisibility();
            }
            catch (Exception ex)
            {
                // Logged only, with no message to the user.
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Runtime defaults applied once, right after InitializeComponent and before the presenter
        /// registers.
        /// </summary>
        private void InitializeDisplay()
        {
            // Replaces the strip's renderer with the shared MenuRenderer instance.
            mnuMenu.Renderer = MenuRenderer.Instance;

            // Disable actions menu
            mnuMenuActions.Available = false;

            // Select default left tab page
            tabControlLeft.SelectedTab = tabPageMessageStructure;

            // Select default bottom tab page
            tabControlBottom.SelectedTab = tabPageDataFilter;

            // Disable 'Validation' tab
            tabPageValidation.Displayed = false;

            // Disable 'De-Identification' tab
            tabPageDeIdentificationSettings.Displayed = false;

            // Auto apply changes by default
            AutoApplyChanges = true;

            // Set default apply changes button enabling state
            ApplyChangesEnabled = false;

            // Set default basic advanced mode visibility
            UpdateBasicAdvancedModeVisibility();
        }

        /// <summary>
        /// Derives the visibility of the mode links from two inputs: the selected bottom tab and
        /// the current mode.
        /// </summary>
        private void UpdateBasicAdvancedModeVisibility()
        {
            // Display or hide the controls
            flpBasicAdvancedMode.Visible = (tabControlBottom.SelectedTab == tabPageDataFilter);
            // Shown only in Advanced mode, offering a switch back to Basic.
            btnBasicMode.Visible = (BasicAdvancedMode == BasicAdvancedMode.Advanced);
            // Shown only in Basic mode. For example, with mode Basic on the Filter tab, only
            // "Advanced Mode" is visible; a mode that is neither value hides both links.
            btnAdvancedMode.Visible = (BasicAdvancedMode == BasicAdvancedMode.Basic);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Stays null because InitializeComponent never creates it; Dispose checks for null before
        /// disposing it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip mnuMenu;
        private Almevan.Shared.UI.ImageToolStripMenuItem mnuMenuFile;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileNew;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileOpen;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileSave;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileSaveAs;
        /// <summary>
        /// Passed to MenuUtil together with the Save As item when the recent files are laid out in
        /// the FILE menu.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator mnuMenuFileSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileClose;
        /// <summary>
        /// Its drop-down items are rebuilt on every opening and cleared again in Dispose.
        /// </summary>
        private Almevan.Shared.UI.ImageToolStripMenuItem mnuMenuActions;
        private System.Windows.Forms.FlowLayoutPanel flpSpecificationDefinition;
        private System.Windows.Forms.Label lblProfile;
        /// <summary>
        /// A Label, not an edit box; it shows the profile name set through SpecificationDocument
        /// and is empty when there is none.
        /// </summary>
        private System.Windows.Forms.Label txtProfile;
        private System.Windows.Forms.Panel panSpacer;
        private System.Windows.Forms.SplitContainer sptVertical;
        private System.Windows.Forms.SplitContainer sptHorizontal;
        private Almevan.Shared.UI.TabControl tabControlLeft;
        private Almevan.Shared.UI.TabPage tabPageMessageStructure;
        private Almevan.Shared.UI.TabPage tabPageDeIdentificationSettings;
        private Almevan.Shared.UI.TabControl tabControlMessage;
        private Almevan.Shared.UI.TabPage tabPageMessage;
        private Almevan.Shared.UI.TabControl tabControlBottom;
        private Almevan.Shared.UI.TabPage tabPageValidation;
        private Almevan.Shared.UI.TabPage tabPageDataFilter;
        private Almevan.Shared.UI.ImageToolStripMenuItem mnuMenuTools;
        private Almevan.Shared.UI.TabPage tabPageDataOrder;
        /// <summary>
        /// Serves as the apply-changes button; its visibility stores AutoApplyChanges and its image
        /// reflects ApplyChangesEnabled.
        /// </summary>
        private System.Windows.Forms.PictureBox pbRefresh;
        private Almevan.Shared.UI.CommonActionButton btnChangeProfile;
        private Almevan.Shared.UI.LinkLabel btnBasicMode;
        /// <summary>
        /// Holds the two mode links and is visible only while the Filter tab is selected.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel flpBasicAdvancedMode;
        private Almevan.Shared.UI.LinkLabel btnAdvancedMode;
        private System.Windows.Forms.FlowLayoutPanel flpMessagesActions;
        private Almevan.Shared.UI.LinkLabel btnDeIdentifyMessages;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuToolsOptions;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Handlers and the presenter are released only on explicit disposal, not from a
            // finalizer.
            if (disposing)
            {
                // Every step in this block is protected by an empty catch, so a failure is ignored
                // and base.Dispose still runs.
                try
                {
                    // Detaches the recent-file click handler from the items built in the FILE
                    // menu.
                    MenuUtil.UnbindEvent(mnuMenuFile, new EventHandler(mnuMenuFile_RecentFile_Clicked));
                    // Clears the generated action items, unbinding the handler as it does when the
                    // menu opens.
                    MenuUtil.ClearToolStripItemCollection(mnuMenuActions.DropDownItems, new EventHandler(mnuMenuAction_Action_Clicked));

                    // Removing with a new delegate works because delegates that point to the same
                    // target and method compare equal.
                    mnuMenuFile.DropDownOpening -= new EventHandler(mnuMenuFile_DropDownOpening);
                    // Detaches each handler that InitializeComponent attached, one control at a
                    // time.
                    mnuMenuFileNew.Click -= new EventHandler(mnuMenuFileNew_Click);
                    // Same removal for the Open item.
                    mnuMenuFileOpen.Click -= new EventHandler(mnuMenuFileOpen_Click);
                    // Same removal for the Save item.
                    mnuMenuFileSave.Click -= new EventHandler(mnuMenuFileSave_Click);
                    // Same removal for the Save As item.
                    mnuMenuFileSaveAs.Click -= new EventHandler(mnuMenuFileSaveAs_Click);
                    // Same removal for the Close item.
                    mnuMenuFileClose.Click -= new EventHandler(mnuMenuFileClose_Click);
                    // Detaches the handler that rebuilds the ACTIONS menu.
                    mnuMenuActions.DropDownOpening -= new EventHandler(mnuMenuActions_DropDownOpening);
                    // Same removal for TOOLS > Options.
                    mnuMenuToolsOptions.Click -= new EventHandler(mnuMenuToolsOptions_Click);
                    // Same removal for the de-identify link.
                    btnDeIdentifyMessages.LinkClicked -= new LinkLabelLinkClickedEventHandler(btnDeIdentifyMessages_LinkClicked);
                    // Same removal for the apply-changes picture box.
                    pbRefresh.Click -= new EventHandler(pbRefresh_Click);
                    // Same removal for the Basic mode link.
                    btnBasicMode.LinkClicked -= new LinkLabelLinkClickedEventHandler(btnBasicMode_LinkClicked);
                    // Same removal for the Advanced mode link.
                    btnAdvancedMode.LinkClicked -= new LinkLabelLinkClickedEventHandler(btnAdvancedMode_LinkClicked);
                    // Detaches the tab change handler so that disposing child pages cannot reach
                    // UpdateBasicAdvancedModeVisibility.
                    tabControlBottom.SelectedIndexChanged -= new EventHandler(tabControlBottom_SelectedIndexChanged);

                    // The presenter field may be null if the constructor received null.
                    if (_presenter != null)
                    {
                        // Unregisters only after all handlers are gone, so no further events reach
                        // the presenter during teardown.
                        _presenter.UnregisterView();
                    }
                }
                catch
                {
                }

                // Always null in this class, since InitializeComponent never assigns it.
                if (components != null)
                {
                    // Disposes the designer component container when one exists.
                    components.Dispose();
                }
            }

            // Runs for both disposing and non-disposing calls, after this class's own cleanup.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mnuMenu = new System.Windows.Forms.MenuStrip();
            this.mnuMenuFile = new Almevan.Shared.UI.ImageToolStripMenuItem();
            this.mnuMenuFileNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMenuFileClose = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuActions = new Almevan.Shared.UI.ImageToolStripMenuItem();
            this.mnuMenuTools = new Almevan.Shared.UI.ImageToolStripMenuItem();
            this.mnuMenuToolsOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.flpSpecificationDefinition = new System.Windows.Forms.FlowLayoutPanel();
            this.lblProfile = new System.Windows.Forms.Label();
            this.txtProfile = new System.Windows.Forms.Label();
            this.btnChangeProfile = new Almevan.Shared.UI.CommonActionButton();
            this.panSpacer = new System.Windows.Forms.Panel();
            this.sptVertical = new System.Windows.Forms.SplitContainer();
            this.tabControlLeft = new Almevan.Shared.UI.TabControl();
            this.tabPageMessageStructure = new Almevan.Shared.UI.TabPage();
            this.tabPageDeIdentificationSettings = new Almevan.Shared.UI.TabPage();
            this.sptHorizontal = new System.Windows.Forms.SplitContainer();
            this.flpMessagesActions = new System.Windows.Forms.FlowLayoutPanel();
            this.pbRefresh = new System.Windows.Forms.PictureBox();
            this.btnDeIdentifyMessages = new Almevan.Shared.UI.LinkLabel();
            this.tabControlMessage = new Almevan.Shared.UI.TabControl();
            this.tabPageMessage = new Almevan.Shared.UI.TabPage();
            this.flpBasicAdvancedMode = new System.Windows.Forms.FlowLayoutPanel();
            this.btnAdvancedMode = new Almevan.Shared.UI.LinkLabel();
            this.btnBasicMode = new Almevan.Shared.UI.LinkLabel();
            this.tabControlBottom = new Almevan.Shared.UI.TabControl();
            this.tabPageValidation = new Almevan.Shared.UI.TabPage();
            this.tabPageDataFilter = new Almevan.Shared.UI.TabPage();
            this.tabPageDataOrder = new Almevan.Shared.UI.TabPage();
            this.mnuMenu.SuspendLayout();
            this.flpSpecificationDefinition.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnChangeProfile)).BeginInit();
            this.sptVertical.Panel1.SuspendLayout();
            this.sptVertical.Panel2.SuspendLayout();
            this.sptVertical.SuspendLayout();
            this.tabControlLeft.SuspendLayout();
            this.sptHorizontal.Panel1.SuspendLayout();
            this.sptHorizontal.Panel2.SuspendLayout();
            this.sptHorizontal.SuspendLayout();
            this.flpMessagesActions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbRefresh)).BeginInit();
            this.tabControlMessage.SuspendLayout();
            this.flpBasicAdvancedMode.SuspendLayout();
            this.tabControlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnuMenu
            // 
            this.mnuMenu.AccessibleName = "mnuMenu";
            this.mnuMenu.AutoSize = false;
            this.mnuMenu.BackColor = System.Drawing.Color.FromArgb(234, 235, 235);
            this.mnuMenu.GripMargin = new System.Windows.Forms.Padding(0);
            this.mnuMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuFile,
            this.mnuMenuActions,
            this.mnuMenuTools});
            this.mnuMenu.Location = new System.Drawing.Point(0, 0);
            this.mnuMenu.Name = "mnuMenu";
            this.mnuMenu.Padding = new System.Windows.Forms.Padding(0);
            this.mnuMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.mnuMenu.Size = new System.Drawing.Size(1008, 20);
            this.mnuMenu.TabIndex = 1;
            // 
            // mnuMenuFile
            // 
            this.mnuMenuFile.AccessibleName = "mnuMenuFile";
            this.mnuMenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuFileNew,
            this.mnuMenuFileOpen,
            this.mnuMenuFileSave,
            this.mnuMenuFileSaveAs,
            this.mnuMenuFileSeparator1,
            this.mnuMenuFileClose});
            this.mnuMenuFile.Name = "mnuMenuFile";
            this.mnuMenuFile.Size = new System.Drawing.Size(56, 20);
            this.mnuMenuFile.Text = "FILE";
            this.mnuMenuFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mnuMenuFile.DropDownOpening += new System.EventHandler(this.mnuMenuFile_DropDownOpening);
            // 
            // mnuMenuFileNew
            // 
            this.mnuMenuFileNew.AccessibleName = "mnuMenuFileNew";
            this.mnuMenuFileNew.Name = "mnuMenuFileNew";
            this.mnuMenuFileNew.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.mnuMenuFileNew.ShowShortcutKeys = false;
            this.mnuMenuFileNew.Size = new System.Drawing.Size(180, 22);
            this.mnuMenuFileNew.Text = "New";
            this.mnuMenuFileNew.Click += new System.EventHandler(this.mnuMenuFileNew_Click);
            // 
            // mnuMenuFileOpen
            // 
            this.mnuMenuFileOpen.AccessibleName = "mnuMenuFileOpen";
            this.mnuMenuFileOpen.Name = "mnuMenuFileOpen";
            this.mnuMenuFileOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.mnuMenuFileOpen.ShowShortcutKeys = false;
            this.mnuMenuFileOpen.Size = new System.Drawing.Size(180, 22);
            this.mnuMenuFileOpen.Text = "Open...";
            this.mnuMenuFileOpen.Click += new System.EventHandler(this.mnuMenuFileOpen_Click);
            // 
            // mnuMenuFileSave
            // 
            this.mnuMenuFileSave.AccessibleName = "mnuMenuFileSave";
            this.mnuMenuFileSave.Name = "mnuMenuFileSave";
            this.mnuMenuFileSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.mnuMenuFileSave.ShowShortcutKeys = false;
            this.mnuMenuFileSave.Size = new System.Drawing.Size(180, 22);
            this.mnuMenuFileSave.Text = "Save";
            this.mnuMenuFileSave.Click += new System.EventHandler(this.mnuMenuFileSave_Click);
            // 
            // mnuMenuFileSaveAs
            // 
            this.mnuMenuFileSaveAs.AccessibleName = "mnuMenuFileSaveAs";
            this.mnuMenuFileSaveAs.Name = "mnuMenuFileSaveAs";
            this.mnuMenuFileSaveAs.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) 
            | System.Windows.Forms.Keys.S)));
            this.mnuMenuFileSaveAs.ShowShortcutKeys = false;
            this.mnuMenuFileSaveAs.Size = new System.Drawing.Size(180, 22);
            this.mnuMenuFileSaveAs.Text = "Save As...";
            this.mnuMenuFileSaveAs.Click += new System.EventHandler(this.mnuMenuFileSaveAs_Click);
            // 
            // mnuMenuFileSeparator1
            // 
            this.mnuMenuFileSeparator1.AccessibleName = "mnuMenuFileSeparator1";
            this.mnuMenuFileSeparator1.Name = "mnuMenuFileSeparator1";
            this.mnuMenuFileSeparator1.Size = new System.Drawing.Size(177, 6);
            // 
            // mnuMenuFileClose
            // 
            this.mnuMenuFileClose.AccessibleName = "mnuMenuFileClose";
            this.mnuMenuFileClose.Name = "mnuMenuFileClose";
            this.mnuMenuFileClose.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
            this.mnuMenuFileClose.ShowShortcutKeys = false;
            this.mnuMenuFileClose.Size = new System.Drawing.Size(180, 22);
            this.mnuMenuFileClose.Text = "Close";
            this.mnuMenuFileClose.Click += new System.EventHandler(this.mnuMenuFileClose_Click);
            // 
            // mnuMenuActions
            // 
            this.mnuMenuActions.AccessibleName = "mnuMenuActions";
            this.mnuMenuActions.Name = "mnuMenuActions";
            this.mnuMenuActions.Size = new System.Drawing.Size(84, 20);
            this.mnuMenuActions.Text = "ACTIONS";
            this.mnuMenuActions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mnuMenuActions.DropDownOpening += new System.EventHandler(this.mnuMenuActions_DropDownOpening);
            // 
            // mnuMenuTools
            // 
            this.mnuMenuTools.AccessibleName = "mnuMenuTools";
            this.mnuMenuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuToolsOptions});
            this.mnuMenuTools.Name = "mnuMenuTools";
            this.mnuMenuTools.Size = new System.Drawing.Size(70, 20);
            this.mnuMenuTools.Text = "TOOLS";
            this.mnuMenuTools.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mnuMenuToolsOptions
            // 
            this.mnuMenuToolsOptions.AccessibleName = "mnuMenuToolsOptions";
            this.mnuMenuToolsOptions.Name = "mnuMenuToolsOptions";
            this.mnuMenuToolsOptions.Size = new System.Drawing.Size(180, 22);
            this.mnuMenuToolsOptions.Text = "Options...";
            this.mnuMenuToolsOptions.Click += new System.EventHandler(this.mnuMenuToolsOptions_Click);
            // 
            // flpSpecificationDefinition
            // 
            this.flpSpecificationDefinition.AccessibleName = "flpSpecificationDefinition";
            this.flpSpecificationDefinition.AutoSize = true;
            this.flpSpecificationDefinition.Controls.Add(this.lblProfile);
            this.flpSpecificationDefinition.Controls.Add(this.txtProfile);
            this.flpSpecificationDefinition.Controls.Add(this.btnChangeProfile);
            this.flpSpecificationDefinition.Dock = System.Windows.Forms.DockStyle.Top;
            this.flpSpecificationDefinition.Location = new System.Drawing.Point(0, 35);
            this.flpSpecificationDefinition.Name = "flpSpecificationDefinition";
            this.flpSpecificationDefinition.Padding = new System.Windows.Forms.Padding(8, 5, 0, 5);
            this.flpSpecificationDefinition.Size = new System.Drawing.Size(1008, 31);
            this.flpSpecificationDefinition.TabIndex = 4;
            // 
            // lblProfile
            // 
            this.lblProfile.AccessibleName = "lblProfile";
            this.lblProfile.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblProfile.AutoSize = true;
            this.lblProfile.Location = new System.Drawing.Point(11, 9);
            this.lblProfile.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblProfile.Name = "lblProfile";
            this.lblProfile.Size = new System.Drawing.Size(39, 13);
            this.lblProfile.TabIndex = 0;
            this.lblProfile.Text = "Profile:";
            // 
            // txtProfile
            // 
            this.txtProfile.AccessibleName = "txtProfile";
            this.txtProfile.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtProfile.AutoSize = true;
            this.txtProfile.Location = new System.Drawing.Point(50, 9);
            this.txtProfile.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.txtProfile.Name = "txtProfile";
            this.txtProfile.Size = new System.Drawing.Size(0, 13);
            this.txtProfile.TabIndex = 1;
            // 
            // btnChangeProfile
            // 
            this.btnChangeProfile.ActionType = CommonActionType.Browse;
            this.btnChangeProfile.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnChangeProfile.Location = new System.Drawing.Point(56, 5);
            this.btnChangeProfile.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btnChangeProfile.Name = "btnChangeProfile";
            this.btnChangeProfile.Padding = new System.Windows.Forms.Padding(3);
            this.btnChangeProfile.Size = new System.Drawing.Size(21, 21);
            this.btnChangeProfile.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnChangeProfile.TabIndex = 14;
            this.btnChangeProfile.TabStop = false;
            this.btnChangeProfile.ToolTipDuration = 1500;
            this.btnChangeProfile.Click += new System.EventHandler(this.btnChangeProfile_Click);
            // 
            // panSpacer
            // 
            this.panSpacer.AccessibleName = "panSpacer";
            this.panSpacer.Dock = System.Windows.Forms.DockStyle.Top;
            this.panSpacer.Location = new System.Drawing.Point(0, 20);
            this.panSpacer.Name = "panSpacer";
            this.panSpacer.Size = new System.Drawing.Size(1008, 15);
            this.panSpacer.TabIndex = 5;
            // 
            // sptVertical
            // 
            this.sptVertical.AccessibleName = "sptVertical";
            this.sptVertical.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sptVertical.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.sptVertical.Location = new System.Drawing.Point(0, 66);
            this.sptVertical.Name = "sptVertical";
            // 
            // sptVertical.Panel1
            // 
            this.sptVertical.Panel1.Controls.Add(this.tabControlLeft);
            // 
            // sptVertical.Panel2
            // 
            this.sptVertical.Panel2.Controls.Add(this.sptHorizontal);
            this.sptVertical.Size = new System.Drawing.Size(1008, 644);
            this.sptVertical.SplitterDistance = 434;
            this.sptVertical.TabIndex = 6;
            // 
            // tabControlLeft
            // 
            this.tabControlLeft.AccessibleName = "tabControlLeft";
            this.tabControlLeft.Controls.Add(this.tabPageMessageStructure);
            this.tabControlLeft.Controls.Add(this.tabPageDeIdentificationSettings);
            this.tabControlLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlLeft.Location = new System.Drawing.Point(0, 0);
            this.tabControlLeft.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlLeft.Name = "tabControlLeft";
            this.tabControlLeft.SelectedIndex = 0;
            this.tabControlLeft.SelectedTab = this.tabPageMessageStructure;
            this.tabControlLeft.Size = new System.Drawing.Size(434, 644);
            this.tabControlLeft.TabIndex = 0;
            this.tabControlLeft.Text = "tabControl1";
            // 
            // tabPageMessageStructure
            // 
            this.tabPageMessageStructure.AccessibleName = "tabPageMessageStructure";
            this.tabPageMessageStructure.BackColor = System.Drawing.Color.White;
            this.tabPageMessageStructure.Displayed = true;
            this.tabPageMessageStructure.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageMessageStructure.ImageIndex = -1;
            this.tabPageMessageStructure.IsHighlighted = false;
            this.tabPageMessageStructure.Location = new System.Drawing.Point(4, 30);
            this.tabPageMessageStructure.Name = "tabPageMessageStructure";
            this.tabPageMessageStructure.Size = new System.Drawing.Size(426, 609);
            this.tabPageMessageStructure.TabIndex = 0;
            this.tabPageMessageStructure.Text = "Messages Structure";
            // 
            // tabPageDeIdentificationSettings
            // 
            this.tabPageDeIdentificationSettings.AccessibleName = "tabPageDeIdentificationSettings";
            this.tabPageDeIdentificationSettings.BackColor = System.Drawing.Color.White;
            this.tabPageDeIdentificationSettings.Displayed = true;
            this.tabPageDeIdentificationSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageDeIdentificationSettings.ImageIndex = -1;
            this.tabPageDeIdentificationSettings.IsHighlighted = false;
            this.tabPageDeIdentificationSettings.Location = new System.Drawing.Point(4, 30);
            this.tabPageDeIdentificationSettings.Name = "tabPageDeIdentificationSettings";
            this.tabPageDeIdentificationSettings.Size = new System.Drawing.Size(328, 614);
            this.tabPageDeIdentificationSettings.TabIndex = 1;
            this.tabPageDeIdentificationSettings.Text = "De-identification Rules";
            // 
            // sptHorizontal
            // 
            this.sptHorizontal.AccessibleName = "sptHorizontal";
            this.sptHorizontal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sptHorizontal.Location = new System.Drawing.Point(0, 0);
            this.sptHorizontal.Name = "sptHorizontal";
            this.sptHorizontal.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // sptHorizontal.Panel1
            // 
            this.sptHorizontal.Panel1.Controls.Add(this.flpMessagesActions);
            this.sptHorizontal.Panel1.Controls.Add(this.tabControlMessage);
            // 
            // sptHorizontal.Panel2
            // 
            this.sptHorizontal.Panel2.Controls.Add(this.flpBasicAdvancedMode);
            this.sptHorizontal.Panel2.Controls.Add(this.tabControlBottom);
            this.sptHorizontal.Size = new System.Drawing.Size(570, 644);
            this.sptHorizontal.SplitterDistance = 438;
            this.sptHorizontal.TabIndex = 0;
            // 
            // flpMessagesActions
            // 
            this.flpMessagesActions.AccessibleName = "flpMessagesActions";
            this.flpMessagesActions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.flpMessagesActions.Controls.Add(this.pbRefresh);
            this.flpMessagesActions.Controls.Add(this.btnDeIdentifyMessages);
            this.flpMessagesActions.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flpMessagesActions.Location = new System.Drawing.Point(431, 4);
            this.flpMessagesActions.Name = "flpMessagesActions";
            this.flpMessagesActions.Size = new System.Drawing.Size(136, 22);
            this.flpMessagesActions.TabIndex = 0;
            // 
            // pbRefresh
            // 
            this.pbRefresh.AccessibleName = "pbRefresh";
            this.pbRefresh.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.pbRefresh.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbRefresh.Location = new System.Drawing.Point(117, 3);
            this.pbRefresh.Name = "pbRefresh";
            this.pbRefresh.Size = new System.Drawing.Size(16, 16);
            this.pbRefresh.TabIndex = 1;
            this.pbRefresh.TabStop = false;
            this.pbRefresh.Click += new System.EventHandler(this.pbRefresh_Click);
            // 
            // btnDeIdentifyMessages
            // 
            this.btnDeIdentifyMessages.AccessibleName = "btnDeIdentifyMessages";
            this.btnDeIdentifyMessages.ActiveLinkColor = System.Drawing.Color.FromArgb(144, 180, 62);
            this.btnDeIdentifyMessages.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnDeIdentifyMessages.AutoSize = true;
            this.btnDeIdentifyMessages.DisabledLinkColor = System.Drawing.Color.FromArgb(208, 202, 194);
            this.btnDeIdentifyMessages.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnDeIdentifyMessages.LinkColor = System.Drawing.Color.FromArgb(22, 116, 178);
            this.btnDeIdentifyMessages.Location = new System.Drawing.Point(3, 4);
            this.btnDeIdentifyMessages.Name = "btnDeIdentifyMessages";
            this.btnDeIdentifyMessages.Size = new System.Drawing.Size(108, 13);
            this.btnDeIdentifyMessages.TabIndex = 2;
            this.btnDeIdentifyMessages.TabStop = true;
            this.btnDeIdentifyMessages.Text = "De-identify Messages";
            this.btnDeIdentifyMessages.VisitedLinkColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.btnDeIdentifyMessages.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnDeIdentifyMessages_LinkClicked);
            // 
            // tabControlMessage
            // 
            this.tabControlMessage.AccessibleName = "tabControlMessage";
            this.tabControlMessage.Controls.Add(this.tabPageMessage);
            this.tabControlMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlMessage.Location = new System.Drawing.Point(0, 0);
            this.tabControlMessage.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlMessage.Name = "tabControlMessage";
            this.tabControlMessage.SelectedIndex = 0;
            this.tabControlMessage.SelectedTab = this.tabPageMessage;
            this.tabControlMessage.Size = new System.Drawing.Size(570, 438);
            this.tabControlMessage.TabIndex = 0;
            this.tabControlMessage.Text = "tabControl1";
            // 
            // tabPageMessage
            // 
            this.tabPageMessage.AccessibleName = "tabPageMessage";
            this.tabPageMessage.BackColor = System.Drawing.Color.White;
            this.tabPageMessage.Displayed = true;
            this.tabPageMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageMessage.ImageIndex = -1;
            this.tabPageMessage.IsHighlighted = false;
            this.tabPageMessage.Location = new System.Drawing.Point(4, 30);
            this.tabPageMessage.Name = "tabPageMessage";
            this.tabPageMessage.Size = new System.Drawing.Size(562, 403);
            this.tabPageMessage.TabIndex = 0;
            this.tabPageMessage.Text = "Messages";
            // 
            // flpBasicAdvancedMode
            // 
            this.flpBasicAdvancedMode.AccessibleName = "flpBasicAdvancedMode";
            this.flpBasicAdvancedMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.flpBasicAdvancedMode.Controls.Add(this.btnAdvancedMode);
            this.flpBasicAdvancedMode.Controls.Add(this.btnBasicMode);
            this.flpBasicAdvancedMode.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flpBasicAdvancedMode.Location = new System.Drawing.Point(406, 11);
            this.flpBasicAdvancedMode.Name = "flpBasicAdvancedMode";
            this.flpBasicAdvancedMode.Size = new System.Drawing.Size(161, 13);
            this.flpBasicAdvancedMode.TabIndex = 2;
            // 
            // btnAdvancedMode
            // 
            this.btnAdvancedMode.AccessibleName = "btnAdvancedMode";
            this.btnAdvancedMode.ActiveLinkColor = System.Drawing.Color.FromArgb(144, 180, 62);
            this.btnAdvancedMode.AutoSize = true;
            this.btnAdvancedMode.DisabledLinkColor = System.Drawing.Color.FromArgb(208, 202, 194);
            this.btnAdvancedMode.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnAdvancedMode.LinkColor = System.Drawing.Color.FromArgb(22, 116, 178);
            this.btnAdvancedMode.Location = new System.Drawing.Point(72, 0);
            this.btnAdvancedMode.Name = "btnAdvancedMode";
            this.btnAdvancedMode.Size = new System.Drawing.Size(86, 13);
            this.btnAdvancedMode.TabIndex = 2;
            this.btnAdvancedMode.TabStop = true;
            this.btnAdvancedMode.Text = "Advanced Mode";
            this.btnAdvancedMode.VisitedLinkColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.btnAdvancedMode.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnAdvancedMode_LinkClicked);
            // 
            // btnBasicMode
            // 
            this.btnBasicMode.AccessibleName = "btnBasicMode";
            this.btnBasicMode.ActiveLinkColor = System.Drawing.Color.FromArgb(144, 180, 62);
            this.btnBasicMode.AutoSize = true;
            this.btnBasicMode.DisabledLinkColor = System.Drawing.Color.FromArgb(208, 202, 194);
            this.btnBasicMode.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnBasicMode.LinkColor = System.Drawing.Color.FromArgb(22, 116, 178);
            this.btnBasicMode.Location = new System.Drawing.Point(3, 0);
            this.btnBasicMode.Name = "btnBasicMode";
            this.btnBasicMode.Size = new System.Drawing.Size(63, 13);
            this.btnBasicMode.TabIndex = 1;
            this.btnBasicMode.TabStop = true;
            this.btnBasicMode.Text = "Basic Mode";
            this.btnBasicMode.VisitedLinkColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.btnBasicMode.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnBasicMode_LinkClicked);
            // 
            // tabControlBottom
            // 
            this.tabControlBottom.AccessibleName = "tabControlBottom";
            this.tabControlBottom.Controls.Add(this.tabPageValidation);
            this.tabControlBottom.Controls.Add(this.tabPageDataFilter);
            this.tabControlBottom.Controls.Add(this.tabPageDataOrder);
            this.tabControlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlBottom.Location = new System.Drawing.Point(0, 0);
            this.tabControlBottom.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlBottom.Name = "tabControlBottom";
            this.tabControlBottom.SelectedIndex = 0;
            this.tabControlBottom.SelectedTab = this.tabPageValidation;
            this.tabControlBottom.Size = new System.Drawing.Size(570, 202);
            this.tabControlBottom.TabIndex = 0;
            this.tabControlBottom.Text = "tabControl1";
            this.tabControlBottom.SelectedIndexChanged += new System.EventHandler(this.tabControlBottom_SelectedIndexChanged);
            // 
            // tabPageValidation
            // 
            this.tabPageValidation.AccessibleName = "tabPageValidation";
            this.tabPageValidation.BackColor = System.Drawing.Color.White;
            this.tabPageValidation.Displayed = true;
            this.tabPageValidation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageValidation.ImageIndex = -1;
            this.tabPageValidation.IsHighlighted = false;
            this.tabPageValidation.Location = new System.Drawing.Point(4, 30);
            this.tabPageValidation.Name = "tabPageValidation";
            this.tabPageValidation.Size = new System.Drawing.Size(562, 167);
            this.tabPageValidation.TabIndex = 0;
            this.tabPageValidation.Text = "Validation";
            // 
            // tabPageDataFilter
            // 
            this.tabPageDataFilter.AccessibleName = "tabPageDataFilter";
            this.tabPageDataFilter.BackColor = System.Drawing.Color.White;
            this.tabPageDataFilter.Displayed = true;
            this.tabPageDataFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageDataFilter.ImageIndex = -1;
            this.tabPageDataFilter.IsHighlighted = false;
            this.tabPageDataFilter.Location = new System.Drawing.Point(4, 30);
            this.tabPageDataFilter.Name = "tabPageDataFilter";
            this.tabPageDataFilter.Size = new System.Drawing.Size(562, 167);
            this.tabPageDataFilter.TabIndex = 1;
            this.tabPageDataFilter.Text = "Filter";
            // 
            // tabPageDataOrder
            // 
            this.tabPageDataOrder.AccessibleName = "tabPageDataOrder";
            this.tabPageDataOrder.BackColor = System.Drawing.Color.White;
            this.tabPageDataOrder.Displayed = true;
            this.tabPageDataOrder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageDataOrder.ImageIndex = -1;
            this.tabPageDataOrder.IsHighlighted = false;
            this.tabPageDataOrder.Location = new System.Drawing.Point(4, 30);
            this.tabPageDataOrder.Name = "tabPageDataOrder";
            this.tabPageDataOrder.Size = new System.Drawing.Size(562, 167);
            this.tabPageDataOrder.TabIndex = 2;
            this.tabPageDataOrder.Text = "Sort";
            // 
            // MessageEditorControl
            // 
            this.AccessibleName = "MessageEditorControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.sptVertical);
            this.Controls.Add(this.flpSpecificationDefinition);
            this.Controls.Add(this.panSpacer);
            this.Controls.Add(this.mnuMenu);
            this.Name = "MessageEditorControl";
            this.Size = new System.Drawing.Size(1008, 710);
            this.mnuMenu.ResumeLayout(false);
            this.mnuMenu.PerformLayout();
            this.flpSpecificationDefinition.ResumeLayout(false);
            this.flpSpecificationDefinition.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnChangeProfile)).EndInit();
            this.sptVertical.Panel1.ResumeLayout(false);
            this.sptVertical.Panel2.ResumeLayout(false);
            this.sptVertical.ResumeLayout(false);
            this.tabControlLeft.ResumeLayout(false);
            this.sptHorizontal.Panel1.ResumeLayout(false);
            this.sptHorizontal.Panel2.ResumeLayout(false);
            this.sptHorizontal.ResumeLayout(false);
            this.flpMessagesActions.ResumeLayout(false);
            this.flpMessagesActions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbRefresh)).EndInit();
            this.tabControlMessage.ResumeLayout(false);
            this.flpBasicAdvancedMode.ResumeLayout(false);
            this.flpBasicAdvancedMode.PerformLayout();
            this.tabControlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
