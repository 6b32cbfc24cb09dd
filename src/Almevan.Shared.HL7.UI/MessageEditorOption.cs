/*
 * A presenter-driven options dialog: after loading, on the first idle moment it registers itself
 * with its presenter, and the Show* methods pass it to NavigationManager to obtain presenters for
 * the delimiter, search-and-filter and de-identification sub-controls. The Add* methods place
 * those sub-controls into the delimiter tab and the two settings group boxes. Property changes of
 * the assigned model are re-raised through MessageEditorOption_PropertyChanged. OK, Cancel and the
 * window's own close all become Quit_Clicked events carrying a DialogResult, and the form actually
 * closes only through CloseMessageEditorOption.
 */
using System;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.UI.Resources;
using System.ComponentModel;
using System.Windows.Forms;
using Almevan.Shared.UI;
using System.Linq;
using System.Drawing;

namespace Almevan.Shared.HL7.UI
{
    public partial class MessageEditorOption : BaseForm, IMessageEditorOptionView
    {
        #region Fields
        /// <summary>
        /// Supplied by the constructor; RegisterView is called on it once after load, and
        /// UnregisterView is called in Dispose.
        /// </summary>
        private MessageEditorOptionPresenter _presenter;
        /// <summary>
        /// The setter keeps at most one PropertyChanged subscription, always on the model currently
        /// held.
        /// </summary>
        private MessageEditorOptionModel _messageEditorOption;

        public event EventHandler<PropertyChangedEventArgs> MessageEditorOption_PropertyChanged;
        public event EventHandler<QuitClickedEventArgs> Quit_Clicked;
        #endregion
        #region Constructors
        public MessageEditorOption(MessageEditorOptionPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            tabControl.SelectedIndex = 0;
        }
        #endregion
        #region Event Handlers
        private void messageEditorOption_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnMessageEditorOption_PropertyChanged(sender, e);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Registration waits until the message queue is first empty after loading; View_Load
            // removes itself at once, so it runs a single time.
            Application.Idle += View_Load;
            base.OnLoad(e);
        }

        private void View_Load(object sender, EventArgs e)
        {
            Application.Idle -= View_Load;
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        private void View_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close attempt is cancelled and reported as Abort to Quit_Clicked subscribers,
            // who decide whether to call CloseMessageEditorOption.
            e.Cancel = true;
            this.OnQuit_Clicked(new QuitClickedEventArgs(DialogResult.Abort));
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.OnQuit_Clicked(new QuitClickedEventArgs(DialogResult.OK));
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.OnQuit_Clicked(new QuitClickedEventArgs(DialogResult.Cancel));
        }
        #endregion
        #region IView Members
        public MessageEditorOptionModel MessageEditorOptionModel
        {
            get { return _messageEditorOption; }
            set
            {
                // Unsubscribing from the old model first stops a replaced model from still raising
                // events through this view; assigning null leaves no subscription.
                if (_messageEditorOption != null)
                    _messageEditorOption.PropertyChanged -= messageEditorOption_PropertyChanged;

                _messageEditorOption = value;
                ResetMessageEditorOptionBindings();

                if (_messageEditorOption != null)
                    _messageEditorOption.PropertyChanged += messageEditorOption_PropertyChanged;
            }
        }

        public void CloseMessageEditorOption()
        {
            // Without detaching, Close would raise FormClosing, which would cancel the close and
            // raise Quit_Clicked again.
            this.FormClosing -= View_FormClosing;
            this.Close();
        }

        public MessageDelimitersOptionControlPresenter ShowMessageDelimitersOption()
        {
            return NavigationManager.Instance.ShowMessageDelimitersOption(this);
        }

        public SearchAndFilterConfigurationControlPresenter ShowSearchAndFilterConfiguration()
        {
            return NavigationManager.Instance.ShowSearchAndFilterConfiguration(this);
        }

        public DeIdentificationConfigurationControlPresenter ShowDeIdentificationConfiguration()
        {
            return NavigationManager.Instance.ShowDeIdentificationConfiguration(this);
        }

        internal void AddMessageDelimitersOption(MessageDelimitersOptionControl newControl)
        {
            // The children are copied to a list first, because disposing a control removes it from
            // its parent's Controls and would change the collection during enumeration. Passing
            // null just empties the tab.
            foreach (Control item in tabPageDelimiters.Controls.OfType<Control>().ToList())
                item.Dispose();

            tabPageDelimiters.Controls.Clear();

            if (newControl != null)
            {
                newControl.Dock = DockStyle.Fill;
                tabPageDelimiters.Controls.Add(newControl);
            }
        }

        internal void AddSearchAndFilterConfiguration(SearchAndFilterConfigurationControl newControl)
        {
            foreach (Control item in panSettingsSearchAndFilter.Controls.OfType<Control>().ToList())
                item.Dispose();

            panSettingsSearchAndFilter.Controls.Clear();

            if (newControl != null)
            {
                newControl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                newControl.AutoSize = true;
                // The offset of 3 by 20 keeps the control clear of the group box caption; with
                // GrowAndShrink the control fits its content and the auto-sized group box resizes
                // around it.
                newControl.Location = new Point(3, 20);
                panSettingsSearchAndFilter.Controls.Add(newControl);
            }
        }

        internal void AddDeIdentificationConfiguration(DeIdentificationConfigurationControl newControl)
        {
            foreach (Control item in panSettingsDeIdentification.Controls.OfType<Control>().ToList())
                item.Dispose();

            panSettingsDeIdentification.Controls.Clear();

            if (newControl != null)
            {
                newControl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                newControl.AutoSize = true;
                newControl.Location = new Point(3, 20);
                panSettingsDeIdentification.Controls.Add(newControl);
            }
        }
        #endregion
        #region Private Methods
        protected void OnMessageEditorOption_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The original sender, normally the model, is passed on rather than the form.
            if (this.MessageEditorOption_PropertyChanged != null) this.MessageEditorOption_PropertyChanged(sender, e);
        }

        protected void OnQuit_Clicked(QuitClickedEventArgs e)
        {
            // The form is the sender, and e carries OK, Cancel or Abort depending on which handler
            // raised it.
            if (this.Quit_Clicked != null) this.Quit_Clicked(this, e);
        }

        private void ClearMessageEditorOptionBindings()
        {

        }

        /// <summary>
        /// Called from the model setter after the field is assigned, so it reads the new model.
        /// </summary>
        private void ResetMessageEditorOptionBindings()
        {
            ClearMessageEditorOptionBindings();
            MessageEditorOptionModel messageEditorOption = this.MessageEditorOptionModel;
        }
        #endregion
    }
}
