/*
 * Acts as the passive view of a presenter-driven message generator screen: the constructor hands
 * the control to a MessageGeneratorControlPresenter, and from then on every menu item, the
 * Generate button and the refresh picture box are turned into view events that the presenter
 * handles. The presenter drives the screen back through the view interface, asking for child
 * panels (rules, template list, generated list) and dialogs through the NavigationManager
 * singleton, and pushing a MessageGeneratorModel whose GenerationNumber is bound to the count text
 * box. The internal Add methods dock those child controls into their panels and tie the two
 * message lists together so that scrolling one scrolls the other. Most handlers catch and log
 * exceptions through ErrorUtil rather than letting them escape into the WinForms event loop.
 * Dispose detaches every handler and unregisters the view before releasing components.
 */
using System;
using System.Windows.Forms;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using Almevan.Shared.HL7.UI.Resources;

namespace Almevan.Shared.HL7.UI
{
    public partial class MessageGeneratorControl : GenericDialogControl, IMessageGeneratorControlView
    {
        #region Private attributes

        /// <summary>
        /// Presenter that owns this view; set once in the constructor and used again only in
        /// Dispose to unregister.
        /// </summary>
        MessageGeneratorControlPresenter _presenter = null;
        /// <summary>
        /// Backing store for MessageGenerator; null until something assigns the property, and only
        /// that setter keeps it in step with the text box binding.
        /// </summary>
        MessageGeneratorModel _messageGenerator = null;      

        #endregion

        #region Events

        /// <summary>
        /// View events the presenter subscribes to; each is raised by a matching protected On
        /// method that does nothing when no one is subscribed.
        /// </summary>
        public event EventHandler<EventArgs> New_Clicked;
        public event EventHandler<EventArgs> OpenRules_Clicked;
        public event EventHandler<EventArgs> OpenTemplate_Clicked;
        public event EventHandler<EventArgs> SaveRules_Clicked;
        public event EventHandler<EventArgs> GenerateMessages_Clicked;
        /// <summary>
        /// Raised with an empty RecentFilesNeededEventArgs; subscribers are expected to fill its
        /// RecentFiles list, which is then read back to rebuild the matching submenu.
        /// </summary>
        public event EventHandler<RecentFilesNeededEventArgs> RecentRules_Needed;
        public event EventHandler<ObjectEventArgs<string>> RecentRule_Clicked;
        public event EventHandler<RecentFilesNeededEventArgs> RecentTemplate_Needed;
        public event EventHandler<ObjectEventArgs<string>> RecentTemplate_Clicked;
        public event EventHandler<EventArgs> Options_Clicked;
        public event EventHandler<EventArgs> OnlineHelp_Clicked;
        public event EventHandler<EventArgs> SendFeedback_Clicked;
        public event EventHandler<EventArgs> CheckForUpdate_Clicked;
        public event EventHandler<EventArgs> About_Clicked;
        public event EventHandler<EventArgs> ViewExample_Clicked;

        #endregion

        #region Constructors

        /// <summary>
        /// InitializeComponent must run before RegisterView so that any control the presenter
        /// touches during registration, such as the count text box, already exists.
        /// </summary>
        public MessageGeneratorControl(MessageGeneratorControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            //
            // Create custom menu's renderer.
            mnuMenu.RenderMode = ToolStripRenderMode.Professional;
            // Installs the shared menu renderer on top of the designer settings; without it the
            // menu uses the standard Professional look.
            mnuMenu.Renderer = MenuRenderer.Instance;
            //
            // Register the view with this presenter.
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region IMessageGeneratorControlView Members

        /// <summary>
        /// Assigning a model, including the same one again, rebinds the count text box so it edits
        /// the new model's GenerationNumber.
        /// </summary>
        public MessageGeneratorModel MessageGenerator
        {
            get { return _messageGenerator; }
            set
            {
                _messageGenerator = value;
                ResetMessageGeneratorBindings();
            }
        }

        /// <summary>
        /// This and the next two methods pass this control as the host, so the returned presenters
        /// belong to panels embedded inside this screen.
        /// </summary>
        public MessageGeneratorRulesControlPresenter ShowMessageGeneratorRulesControl()
        {
            return NavigationManager.Instance.ShowMessageGeneratorRules(this);
        }

        public LogMessageListControlPresenter ShowMessageTemplateControl()
        {
            return NavigationManager.Instance.ShowMessageTemplateControl(this);
        }

        public LogMessageListControlPresenter ShowGeneratedMessageControl()
        {
            return NavigationManager.Instance.ShowGeneratedMessageControl(this);
        }

        /// <summary>
        /// This and the following Show methods pass TopForm instead of this control, so what they
        /// open is tied to the top-level form rather than to a panel of this screen.
        /// </summary>
        public SplittedResultsFilePresenter ShowSaveResult(SplittedResultsFileModel data)
        {
            return NavigationManager.Instance.ShowSplittedResultsFile(TopForm, data);
        }

        public Almevan.Shared.HL7.UI.Presentation.MessageGeneratorOptionsControlPresenter ShowMessageGeneratorOptions()
        {
            return NavigationManager.Instance.ShowMessageGeneratorOptions(TopForm);
        }

        public SelectMessagePresenter ShowSelectMessage(string specificationDefinition)
        {
            return NavigationManager.Instance.ShowSelectMessage(TopForm, specificationDefinition);
        }

        public HL7MessageEditorPresenter ShowHl7MessageEditor(HL7MessageEditorModel data)
        {
            return NavigationManager.Instance.ShowHL7MessageEditor(TopForm, data);
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Event raised when the drop down menu "File" is opening. Update the "File > Recent" menu items.
        /// </summary>
        private void mnuMenuFile_DropDownOpening(object sender, EventArgs e)
        {
            // Runs every time the File menu opens, so both recent-file submenus always show the
            // lists as they stand at that moment.
            try
            {
                // Example: if the RecentRules_Needed handler adds two paths to RecentFiles,
                // MenuUtil rebuilds the rules submenu with those two entries, each wired to
                // mnuMenuFileRecentRule_Click.
                RecentFilesNeededEventArgs rulesArgs = new RecentFilesNeededEventArgs();
                OnRecentRules_Needed(rulesArgs);
                MenuUtil.UpdateRecentFiles(mnuMenuFileRecentRules, rulesArgs.RecentFiles, new EventHandler(mnuMenuFileRecentRule_Click), null, null);

                RecentFilesNeededEventArgs templateArgs = new RecentFilesNeededEventArgs();
                OnRecentTemplate_Needed(templateArgs);
                MenuUtil.UpdateRecentFiles(mnuMenuFileRecentMessage, templateArgs.RecentFiles, new EventHandler(mnuMenuFileRecentMessage_Click), null, null);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Event raised when the "File > New" menu item is clicked. Raise the New_Clicked event.
        /// </summary>
        private void mnuMenuFileNew_Click(object sender, EventArgs e)
        {
            OnNew_Clicked(e);
        }

        private void mnuMenuFileOpenRules_Click(object sender, EventArgs e)
        {
            OnOpenRules_Clicked(e);
        }

        private void mnuMenuFileOpenMessage_Click(object sender, EventArgs e)
        {
            OnOpenTemplate_Clicked(e);
        }

        private void mnuMenuFileSaveRules_Click(object sender, EventArgs e)
        {
            OnSaveRules_Clicked(e);
        }

        /// <summary>
        /// The "Generated Messages..." save item raises GenerateMessages_Clicked, the same event as
        /// the Generate button, so the presenter receives both actions through one handler.
        /// </summary>
        private void mnuMenuFileSaveMessage_Click(object sender, EventArgs e)
        {
            OnGenerateMessages_Clicked(e);
        }

        /// <summary>
        /// Event raised when the "File > Recent > Rule" menu item is clicked. Open an existing rule files.
        /// </summary>
        private void mnuMenuFileRecentRule_Click(object sender, EventArgs e)
        {
            try
            {
                // The file path is taken from the clicked item's Tag; a non-string Tag gives a
                // null path, and a sender that is not a ToolStripMenuItem causes a
                // NullReferenceException that the catch below logs.
                ToolStripMenuItem menuItem = (sender as ToolStripMenuItem);
                OnRecentRule_Clicked(new ObjectEventArgs<string>(menuItem.Tag as string));
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Event raised when the "File > Recent > Message" menu item is clicked. Open an existing template files.
        /// </summary>
        private void mnuMenuFileRecentMessage_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem menuItem = (sender as ToolStripMenuItem);
                OnRecentTemplate_Clicked(new ObjectEventArgs<string>(menuItem.Tag as string));
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Event raised when the "File > Close" menu item is clicked. Close the form.
        /// </summary>
        private void mnuMenuFileClose_Click(object sender, EventArgs e)
        {
            try
            {
                // Closing is done here directly and not sent to the presenter as an event.
                CloseForm();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Event raised when the "Tools > Options" menu item is clicked. Show the option dialog.
        /// </summary>
        private void mnuMenuToolsOptions_Click(object sender, EventArgs e)
        {
            OnOptions_Clicked(e);
        }

        private void mnuMenuHelpOnlineHelp_Click(object sender, EventArgs e)
        {
            OnOnlineHelp_Clicked(e);
        }

        private void mnuMenuHelpSendFeedback_Click(object sender, EventArgs e)
        {
            OnSendFeedback_Clicked(e);
        }

        private void mnuMenuHelpCheckForUpdate_Click(object sender, EventArgs e)
        {
            OnCheckForUpdate_Clicked(e);
        }

        /// <summary>
        /// Event raised when the "Help > About" menu item is clicked. Show the about dialog.
        /// </summary>
        private void mnuMenuHelpAbout_Click(object sender, EventArgs e)
        {
            OnAbout_Clicked(e);
        }

        private void btnViewExample_Click(object sender, EventArgs e)
        {
            OnViewExample_Clicked(e);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Raises the same event as File &gt; Save &gt; Generated Messages.
        /// </summary>
        private void btnGenerateMessages_Click(object sender, EventArgs e)
        {
            OnGenerateMessages_Clicked(e);
        }

        private void MessageTemplateControl_Scroll(object sender, ScrollEventArgs e)
        {
            try
            {
                // Copies this list's scroll position to the other list; if the generated list has
                // not been added yet the null reference is caught and logged instead of breaking
                // scrolling.
                generatedMessageControl.ScrollPosition = messageTemplateControl.ScrollPosition;
            }
            catch (Exception ex)
            {    
                ErrorUtil.LogError(ex);
            }
        }

        private void GeneratedMessageControl_Scroll(object sender, ScrollEventArgs e)
        {
            try
            {
                messageTemplateControl.ScrollPosition = generatedMessageControl.ScrollPosition;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion
        
        #region Internal Interface

        /// <summary>
        /// Docks the rules editor into the left panel so it fills whatever space the bottom action
        /// bar leaves.
        /// </summary>
        internal void AddMessageGeneratorRulesControl(MessageGeneratorRulesControl control)
        {
            try
            {
                control.Dock = DockStyle.Fill;
                panMessageGeneratorRules.Controls.Add(control);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Add the LogMessageListControl in the MessageTemplateControl tab as UserControl.
        /// </summary>
        /// <param name="control">Reference a LogMessageListControl object</param>
        internal void AddMessageTemplateControl(LogMessageListControl control)
        {
            try
            {
                // Kept in a field because the scroll handlers and Dispose need this exact instance
                // later.
                messageTemplateControl = control;
                messageTemplateControl.Dock = DockStyle.Fill;
                tabPageMessageTemplate.Controls.Add(messageTemplateControl);

                // Paired with GeneratedMessageControl_Scroll so the template and generated lists
                // stay aligned row for row while either one scrolls.
                messageTemplateControl.Scroll += new EventHandler<ScrollEventArgs>(MessageTemplateControl_Scroll);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Add the LogMessageListControl in the Result tab as UserControl.
        /// </summary>
        /// <param name="control">Reference a LogMessageListControl object</param>
        internal void AddGeneratedMessageControl(LogMessageListControl control)
        {
            try
            {
                // Calling this a second time replaces the field but leaves the first control in
                // the tab and still subscribed, since nothing here removes it.
                generatedMessageControl = control;
                generatedMessageControl.Dock = DockStyle.Fill;
                tabPageGeneratedMessage.Controls.Add(generatedMessageControl);

                generatedMessageControl.Scroll += new EventHandler<ScrollEventArgs>(GeneratedMessageControl_Scroll);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }


        #endregion

        #region Protected Interface

        /// <summary>
        /// Each On method checks for subscribers first because invoking a null event delegate would
        /// throw; with no subscriber the click has no effect.
        /// </summary>
        protected void OnNew_Clicked(EventArgs e)
        {
            if (New_Clicked != null)
            {
                New_Clicked(this, e);
            }
        }

        protected void OnOpenRules_Clicked(EventArgs e)
        {
            if (OpenRules_Clicked != null)
            {
                OpenRules_Clicked(this, e);
            }
        }

        protected void OnOpenTemplate_Clicked(EventArgs e)
        {
            if (OpenTemplate_Clicked != null)
            {
                OpenTemplate_Clicked(this, e);
            }
        }

        protected void OnSaveRules_Clicked(EventArgs e)
        {
            if (SaveRules_Clicked != null)
            {
                SaveRules_Clicked(this, e);
            }
        }

        protected void OnGenerateMessages_Clicked(EventArgs e)
        {
            if (GenerateMessages_Clicked != null)
            {
                GenerateMessages_Clicked(this, e);
            }
        }

         /// <summary>
        /// Raise the RecentRules_Needed event.
        /// </summary>
         protected void OnRecentRules_Needed(RecentFilesNeededEventArgs e)
        {
            // With no subscriber RecentFiles is left as the event args created it, and the submenu
            // is rebuilt from that.
            if (RecentRules_Needed != null)
            {
                RecentRules_Needed(this, e);
            }
        }

         /// <summary>
        /// Raise the RecentRule_Clicked event.
        /// </summary>
         protected void OnRecentRule_Clicked(ObjectEventArgs<string> e)
        {
            if (RecentRule_Clicked != null)
            {
                RecentRule_Clicked(this, e);
            }
        }

          /// <summary>
        /// Raise the RecentTemplate_Needed event.
        /// </summary>
       protected void OnRecentTemplate_Needed(RecentFilesNeededEventArgs e)
        {
            if (RecentTemplate_Needed != null)
            {
                RecentTemplate_Needed(this, e);
            }
        }

         /// <summary>
        /// Raise the RecentTemplate_Clicked event.
        /// </summary>
         protected void OnRecentTemplate_Clicked(ObjectEventArgs<string> e)
        {
            if (RecentTemplate_Clicked != null)
            {
                RecentTemplate_Clicked(this, e);
            }
        }

        protected void OnOptions_Clicked(EventArgs e)
        {
            if (Options_Clicked != null)
            {
                Options_Clicked(this, e);
            }
        }

        protected void OnOnlineHelp_Clicked(EventArgs e)
        {
            if (OnlineHelp_Clicked != null)
            {
                OnlineHelp_Clicked(this, e);
            }
        }

        protected void OnSendFeedback_Clicked(EventArgs e)
        {
            if (SendFeedback_Clicked != null)
            {
                SendFeedback_Clicked(this, e);
            }
        }

        /// <summary>
        /// Raise the CheckForUpdate_Clicked event.
        /// </summary>
        protected void OnCheckForUpdate_Clicked(EventArgs e)
        {
            if (CheckForUpdate_Clicked != null)
            {
                CheckForUpdate_Clicked(this, e);
            }
        }

        /// <summary>
        /// Raise the About_Clicked event.
        /// </summary>
        protected void OnAbout_Clicked(EventArgs e)
        {
            if (About_Clicked != null)
            {
                About_Clicked(this, e);
            }
        }

        protected void OnViewExample_Clicked(EventArgs e)
        {
            if (ViewExample_Clicked != null)
            {
                ViewExample_Clicked(this, e);
            }
        }

        /// <summary>
        /// Unbind all control for the current rule and bind all control to display the choosen rule
        /// </summary>
        private void ResetMessageGeneratorBindings()
        {
            try
            {
                // Clearing first is required because adding a second binding for the same "Text"
                // property throws, which would happen on any reassignment of MessageGenerator.
                txtMessageCount.DataBindings.Clear();
                // OnPropertyChanged pushes each edit to GenerationNumber as the user types,
                // instead of waiting for the text box to lose focus; formatting is disabled, so
                // the value is converted without format strings.
                txtMessageCount.DataBindings.Add("Text", MessageGenerator, "GenerationNumber", false, DataSourceUpdateMode.OnPropertyChanged);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region IDisposable members

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A new delegate for the same method and instance compares equal to the one
                // attached in InitializeComponent, so these removals detach the designer's
                // handlers.
                mnuMenuFile.DropDownOpening -= new EventHandler(mnuMenuFile_DropDownOpening);
                mnuMenuFileNew.Click -= new EventHandler(mnuMenuFileNew_Click);
                mnuMenuFileOpenRules.Click -= new EventHandler(mnuMenuFileOpenRules_Click);
                mnuMenuFileOpenMessage.Click -= new EventHandler(mnuMenuFileOpenMessage_Click);
                mnuMenuFileSaveRules.Click -= new EventHandler(mnuMenuFileSaveRules_Click);
                mnuMenuFileSaveMessage.Click -= new EventHandler(mnuMenuFileSaveMessage_Click);
                mnuMenuFileClose.Click -= new EventHandler(mnuMenuFileClose_Click);
                mnuMenuToolsOptions.Click -= new EventHandler(mnuMenuToolsOptions_Click);
                mnuMenuHelpOnlineHelp.Click -= new EventHandler(mnuMenuHelpOnlineHelp_Click);
                mnuMenuHelpSendFeedback.Click -= new EventHandler(mnuMenuHelpSendFeedback_Click);
                mnuMenuHelpCheckForUpdate.Click -= new EventHandler(mnuMenuHelpCheckForUpdate_Click);
                mnuMenuHelpAbout.Click -= new EventHandler(mnuMenuHelpAbout_Click);
                btnGenerateMessages.Click -= new EventHandler(btnGenerateMessages_Click);
                btnViewExample.Click -= new EventHandler(btnViewExample_Click);
                // The recent-file items are rebuilt each time the menu opens, so their click
                // handlers are removed through MenuUtil rather than one item at a time here.
                MenuUtil.UnbindEvent(mnuMenuFileRecentRules, new EventHandler(mnuMenuFileRecentRule_Click));
                MenuUtil.UnbindEvent(mnuMenuFileRecentMessage, new EventHandler(mnuMenuFileRecentMessage_Click));

                // The list controls are null when the presenter never requested them, so both
                // unsubscriptions are guarded.
                if (messageTemplateControl != null)
                {
                    messageTemplateControl.Scroll -= new EventHandler<ScrollEventArgs>(MessageTemplateControl_Scroll);
                }

                if (generatedMessageControl != null)
                {
                    generatedMessageControl.Scroll -= new EventHandler<ScrollEventArgs>(GeneratedMessageControl_Scroll);
                }

                // Unregister the view with this presenter.
                if (_presenter != null)
                    _presenter.UnregisterView();

                // Releases designer-owned components; components stays null unless the designer
                // adds any.
                if (components != null)
                    components.Dispose();
            }
            // Runs for both disposing and finalizer paths, after the managed cleanup above when
            // disposing is true.
            base.Dispose(disposing);
        }


        #endregion
    }
}
