/*
 * Main window of the reader: it builds the menu from the designer layout, turns menu clicks into
 * view events for the presenter, and carries out view requests such as swapping the main content,
 * showing the server status control and updating the title. The presenter comes in through the
 * constructor but is attached to the view only when the application first goes idle after loading,
 * so it works with a fully loaded form. Closing the window is held back until CloseReader is
 * called: before that, a close attempt is cancelled and raised as a quit request instead. Dispose
 * unhooks the menu handlers and detaches the view from the presenter.
 */
using Almevan.Conformance.Shared.Presentation;
using Almevan.Reader.Presentation;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Almevan.Reader
{
    public partial class Main : BaseForm, IMainView
    {
        /// <summary>
        /// Presenter for this view; set once in the constructor, registered in View_Load and asked
        /// to unregister the view in Dispose.
        /// </summary>
        private MainPresenter _presenter;
        /// <summary>
        /// Stays false until CloseReader runs; while false, View_FormClosing cancels every close
        /// and raises Quit_Clicked instead.
        /// </summary>
        private bool _handleClose = false;

        /// <summary>
        /// Menu events for the presenter; the raiser methods in the View &amp; Presenter Events
        /// region invoke them only when a handler is attached.
        /// </summary>
        public event EventHandler<EventArgs> OpenLibrary_Clicked;
        public event EventHandler<EventArgs> Close_Clicked;
        public event EventHandler<EventArgs> Quit_Clicked;
        public event EventHandler<EventArgs> OpenOptions_Clicked;
        /// <summary>
        /// Carries the MenuEntry taken from the Tag of the clicked item in the Actions menu.
        /// </summary>
        public event EventHandler<MenuEntryEventArgs> MenuEntry_Clicked;
        public event EventHandler<EventArgs> OpenOnlineHelp_Clicked;
        public event EventHandler<EventArgs> OpenSendFeedback_Clicked;
        public event EventHandler<EventArgs> CheckForUpdate_Clicked;
        public event EventHandler<EventArgs> OpenAboutBox_Clicked;
        public event EventHandler<EventArgs> Login_Clicked;
        public event EventHandler<EventArgs> Logout_Clicked;
        public event EventHandler<EventArgs> ChangePassword_Clicked;
        /// <summary>
        /// Raised through ParseArguments with the arguments that a later start of the program
        /// forwarded to this one.
        /// </summary>
        public event EventHandler<ArgumentsReceivedEventArgs> Arguments_Received;

        /// <summary>
        /// Main class constructor
        /// </summary>
        /// <param name="presenter">The presenter of the main class</param>
        public Main(MainPresenter presenter)
        {
            // Kept here but not registered until View_Load, after the form has loaded.
            _presenter = presenter;

            // This call is required by the Windows Forms Designer.
            InitializeComponent();

            //Set the different renderers for the different controls
            mnuMenu.Renderer = MenuRenderer.Instance;

            // Hooked in code so that every close, including the window's own close button, passes
            // through the _handleClose check.
            this.FormClosing += new FormClosingEventHandler(View_FormClosing);
        }

        /// <summary>
        /// On Show override
        /// Chain events needed to be done on a specific order, 
        /// so that they are done before the Individual load methods are called
        /// </summary>
        /// <param name="e">event args.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Defers presenter registration until the message loop first goes idle, which is after
            // the load has been processed.
            Application.Idle += new EventHandler(View_Load);
        }

        /// <summary>
        /// View_load event
        /// </summary>
        /// <param name="sender">The object which raised the event</param>
        /// <param name="e">Event arguments</param>
        private void View_Load(object sender, EventArgs e)
        {
            // Unsubscribing first makes registration happen only on the first idle; removal works
            // with a fresh delegate because delegates compare equal by target and method.
            Application.Idle -= new EventHandler(View_Load);

            // Hands the presenter this view and the reader's resource manager; from here on the
            // presenter can subscribe to the events and call the view members.
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        /// <summary>
        /// View_FormClosing
        /// </summary>
        /// <param name="sender">The object which raised the event</param>
        /// <param name="e">Event arguments</param>
        private void View_FormClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Example: the user clicks the window's close button before CloseReader was called;
            // the close is cancelled and Quit_Clicked is raised, and the form stays open unless
            // CloseReader is called afterwards.
            if (!_handleClose)
            {
                e.Cancel = true;

                // The cancel arguments are passed on as the EventArgs of the quit event.
                OnQuit_Clicked(sender, e);
            }
        }

        #region Menu Actions
        private void mnuMenuFileOpenLibrary_Click(object sender, System.EventArgs e)
        {
            OnOpenLibrary_Clicked(sender, e);
        }

        private void mnuMenuFileClose_Click(object sender, System.EventArgs e)
        {
            OnClose_Clicked(sender, e);
        }

        private void mnuMenuFileQuit_Click(object sender, System.EventArgs e)
        {
            OnQuit_Clicked(sender, e);
        }

        private void mnuMenuToolsOptions_Click(object sender, System.EventArgs e)
        {
            OnOpenOptions_Clicked(sender, e);
        }

        /// <summary>
        /// Shared handler for every item MenuEntries_Actions adds to the Actions menu; the same
        /// handler is passed when those items are cleared.
        /// </summary>
        private void mnuMenuActions_Item_Click(object sender, EventArgs e)
        {
            ToolStripItem toolStritem = sender as ToolStripItem;
            // Clicks from something that is not a ToolStripItem, or from an item whose Tag is not
            // a MenuEntry, are ignored without raising anything.
            if (toolStritem == null)
                return;

            var entry = toolStritem.Tag as MenuEntry;

            if (entry == null)
                return;

            OnMenuEntry_Clicked(sender, new MenuEntryEventArgs(entry));
        }

        private void mnuMenuHelpOnlineHelp_Click(object sender, System.EventArgs e)
        {
            OnOpenOnlineHelp_Clicked(sender, e);
        }

        private void mnuMenuHelpSendFeedback_Click(object sender, System.EventArgs e)
        {
            OnOpenSendFeedback_Clicked(sender, e);
        }

        private void mnuMenuHelpCheckForUpdate_Click(object sender, System.EventArgs e)
        {
            OnCheckForUpdate_Clicked(sender, e);
        }

        private void mnuMenuHelpAbout_Click(object sender, System.EventArgs e)
        {
            OnOpenAboutBox_Clicked(sender, e);
        }
        #endregion Menu Actions

        #region IView Members

        public bool CloseEnabled
        {
            // Enables or disables File > Close; write-only, the state is not read back here.
            set { mnuMenuFileClose.Enabled = value; }
        }

        /// <summary>
        /// Replaces the whole Actions menu: old items are cleared with the shared click handler
        /// before the new list is added, so items from an earlier list do not stay behind.
        /// </summary>
        public List<Shared.MenuEntry> MenuEntries_Actions
        {
            set
            {
                // Clear ToolStrip Items for Actions and populate it.
                MenuUtil.ClearToolStripItemCollection(mnuMenuActions.DropDownItems, new EventHandler(mnuMenuActions_Item_Click));

                MenuUtil.AddToolStripItemsToCollection(mnuMenuActions.DropDownItems, value, false, new EventHandler(mnuMenuActions_Item_Click));
            }
        }

        /// <summary>
        /// The only path in this class that lets the form really close; a plain Close() without it
        /// is cancelled by View_FormClosing.
        /// </summary>
        public void CloseReader()
        {
            // ignore closing event
            _handleClose = true;

            Close();
        }

        public void ShowOptions()
        {
            NavigationManager.Instance.ShowOptions(this);
        }

        /// <summary>
        /// Shows the document library through NavigationManager with this form as owner and returns
        /// the presenter of the control it shows.
        /// </summary>
        public DocumentLibraryControlPresenter ShowDocumentLibraryControl()
        {
            return NavigationManager.Instance.ShowDocumentLibraryControl(this);
        }

        public AlmevanServerStatusControlPresenter ShowAlmevanServerStatus()
        {
            // The callback AddAlmevanServerStatusControl puts the created control into the
            // header's status panel instead of panMain, so it is not replaced when AddControl
            // swaps the main content.
            return Shared.UI.NavigationManager.Instance.ShowAlmevanServerStatus(false, AddAlmevanServerStatusControl);
        }

        /// <summary>
        /// Marks unsaved library changes with a trailing " *" in the title. Example: "Reader"
        /// becomes "Reader *" when true and back to "Reader" when false; a title that already
        /// contains a star is not changed again.
        /// </summary>
        public void UpdateLibraryChangeStatus(bool isLibraryChanged)
        {
            if (isLibraryChanged)
            {
                if (this.Text.Contains("*") == false)
                    this.Text = this.Text + " *";
                return;
            }
           
            // The check looks for any "*", but only the " *" pair with its leading space is
            // removed.
            if (this.Text.Contains("*"))
                this.Text = this.Text.Replace(" *", "");
        }

        /// <summary>
        /// Keeps the title as "name - rest", where rest is whatever follows the last hyphen.
        /// Example: "Reader" with name "Lab" gives "Lab - Reader"; then "Lab2" gives "Lab2 -
        /// Reader"; then null or empty gives "Reader". A change marker stays in the rest, so "Lab -
        /// Reader *" with "Lab2" gives "Lab2 - Reader *".
        /// </summary>
        public void UpdateLibraryNameHeader(string name)
        {
            try
            {
                if (!string.IsNullOrEmpty(name))
                {
                    if (this.Text.Contains('-'))
                    {
                        int indexOfHyphen = this.Text.LastIndexOf('-');
                        // Taking everything after the last hyphen and trimming its start drops the
                        // old name together with " - ".
                        this.Text = name + " - " + this.Text.Substring(indexOfHyphen + 1, this.Text.Length - indexOfHyphen - 1).TrimStart();
                    }
                    else
                    {
                        this.Text = name + " - " + this.Text;
                    }
                }
                else
                {
                    if (this.Text.Contains('-'))
                    {
                        int indexOfHyphen = this.Text.LastIndexOf('-');
                        this.Text = this.Text.Substring(indexOfHyphen + 1, this.Text.Length - indexOfHyphen - 1).TrimStart();
                    }
                }
            }
            catch (Exception exp)
            {
                ErrorUtil.LogError(exp);
                // Logged first, then rethrown as a new Exception with the same message and the
                // original as inner exception.
                throw new Exception(exp.Message, exp);
            }
        }

        /// <summary>
        /// Adds a control
        /// </summary>
        /// <param name="control">the control</param>
        public void AddControl(Control control)
        {
            // A null control leaves panMain and its current content unchanged.
            if (control != null)
            {
                // Fill docking makes the new control take the whole of panMain.
                control.Dock = DockStyle.Fill;
                // Existing content is disposed, not only removed, so the previous view's resources
                // are released before it is replaced; the loop walks the list CollectionUtil
                // returns rather than panMain.Controls itself.
                foreach (Control existingControl in CollectionUtil.GetListFromEnumerator<Control>(panMain.Controls.GetEnumerator()))
                {
                    existingControl.Dispose();
                }

                // Remove all controls. A main should contain only one control at a time.
                panMain.Controls.Clear();

                panMain.Controls.Add(control);
            }
        }

        /// <summary>
        /// Adds the control.
        /// </summary>
        /// <param name="newControl">The control.</param>
        internal void AddAlmevanServerStatusControl(AlmevanServerStatusControl newControl)
        {
            // Callback given to NavigationManager by ShowAlmevanServerStatus; unlike AddControl it
            // adds without removing what is already in the panel.
            panAlmevanServerStatus.Controls.Add(newControl);
        }
        #endregion IView Members

        #region View & Presenter Events
        /// <summary>
        /// Each raiser below checks its event for null before invoking it, so a click with no
        /// subscribed presenter does nothing.
        /// </summary>
        protected void OnOpenLibrary_Clicked(object sender, EventArgs e)
        {
            if (OpenLibrary_Clicked != null)
            {
                OpenLibrary_Clicked(sender, e);
            }
        }

        protected void OnClose_Clicked(object sender, EventArgs e)
        {
            if (Close_Clicked != null)
            {
                Close_Clicked(sender, e);
            }
        }

        protected void OnQuit_Clicked(object sender, EventArgs e)
        {
            if (Quit_Clicked != null)
            {
                Quit_Clicked(sender, e);
            }
        }

        protected void OnOpenOptions_Clicked(object sender, EventArgs e)
        {
            if (OpenOptions_Clicked != null)
            {
                OpenOptions_Clicked(sender, e);
            }
        }

        protected void OnMenuEntry_Clicked(object sender, MenuEntryEventArgs e)
        {
            if (MenuEntry_Clicked != null)
            {
                MenuEntry_Clicked(sender, e);
            }
        }

        protected void OnOpenOnlineHelp_Clicked(object sender, EventArgs e)
        {
            if (OpenOnlineHelp_Clicked != null)
            {
                OpenOnlineHelp_Clicked(sender, e);
            }
        }

        protected void OnOpenSendFeedback_Clicked(object sender, EventArgs e)
        {
            if (OpenSendFeedback_Clicked != null)
            {
                OpenSendFeedback_Clicked(sender, e);
            }
        }

        protected void OnCheckForUpdate_Clicked(object sender, EventArgs e)
        {
            if (CheckForUpdate_Clicked != null)
            {
                CheckForUpdate_Clicked(sender, e);
            }
        }

        protected void OnOpenAboutBox_Clicked(object sender, EventArgs e)
        {
            if (OpenAboutBox_Clicked != null)
            {
                OpenAboutBox_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Raised only through ParseArguments.
        /// </summary>
        protected void OnArguments_Received(object sender, ArgumentsReceivedEventArgs e)
        {
            if (Arguments_Received != null)
            {
                Arguments_Received(sender, e);
            }
        }
        #endregion View & Presenter Events

        /// <summary>
        /// Gets the assembly custom attributes of the executing assembly
        /// </summary>
        /// <param name="type">Type of the custom attribute</param>
        /// <param name="inherit">Whether should we search deeper into base types(true), or not(false)</param>
        /// <returns>Returnds the attribute list which has the passed in type</returns>
        private object[] GetAssemblyCustomAttributes(Type type, bool inherit)
        {
            return Assembly.GetExecutingAssembly().GetCustomAttributes(type, inherit);
        }

        /// <summary>
        /// Called by Program through Invoke when another start of the program passes its arguments;
        /// raises Arguments_Received with this form as sender.
        /// </summary>
        internal void ParseArguments(string[] args)
        {
            OnArguments_Received(this, new ArgumentsReceivedEventArgs(){Args = args});
        }

        protected override void Dispose(bool disposing)
        {
            // Handlers are detached and the view unregistered only when disposing managed
            // resources; any exception in that block is caught so that components and the base
            // form are still disposed.
            if (disposing)
            {
                // Deregister to Event Handlers
                try
                {
                    // Clear Tool Strip Items for Non-Custom Actions
                    MenuUtil.ClearToolStripItemCollection(mnuMenuActions.DropDownItems, new EventHandler(mnuMenuActions_Item_Click));

                    // Removal with new delegate instances works because delegates compare equal by
                    // target and method.
                    this.FormClosing -= new FormClosingEventHandler(View_FormClosing);

                    mnuMenuFileOpenLibrary.Click -= new EventHandler(mnuMenuFileOpenLibrary_Click);
                    mnuMenuFileClose.Click -= new EventHandler(mnuMenuFileClose_Click);
                    mnuMenuFileQuit.Click -= new EventHandler(mnuMenuFileQuit_Click);
                    mnuMenuToolsOptions.Click -= new EventHandler(mnuMenuToolsOptions_Click);

                    mnuMenuHelpOnlineHelp.Click -= new EventHandler(mnuMenuHelpOnlineHelp_Click);
                    mnuMenuHelpSendFeedback.Click -= new EventHandler(mnuMenuHelpSendFeedback_Click);
                    mnuMenuHelpCheckForUpdate.Click -= new EventHandler(mnuMenuHelpCheckForUpdate_Click);
                    mnuMenuHelpAbout.Click -= new EventHandler(mnuMenuHelpAbout_Click);

                    // With no presenter there is no view registration to undo.
                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch { }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Called whether disposing is true or false.
            base.Dispose(disposing);
        }
    }
}
