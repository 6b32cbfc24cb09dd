/*
 * A find-and-replace dialog that serves as a passive view for MessageFindReplacePresenter. It
 * builds its layout in code and binds the find text, replace text and match-case box to a
 * MessageFindReplaceModel that the presenter supplies. It turns button clicks and form closing
 * into events for the presenter to handle. The presenter is kept before the controls are built and
 * registered only after, and Dispose detaches the handlers and unregisters the view.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Shared.Xml.UI.Presentation;

namespace Almevan.Shared.Xml.UI
{
    /// <summary>
    /// The find and replace dialog of the XML message list.
    /// </summary>
    public class MessageFindReplace : BaseForm, IMessageFindReplaceView
    {
        #region Private Variables

        private readonly MessageFindReplacePresenter _presenter;
        private MessageFindReplaceModel _messageFindReplaceModel;
        /// <summary>
        /// Backs the explicitly implemented IMessageFindReplaceView.Closing event, so the presenter
        /// can subscribe through the interface without clashing with the Closing event that Form
        /// already declares.
        /// </summary>
        private EventHandler<CancelEventArgs> _closing;
        private TextBox txtFind;
        private TextBox txtReplace;
        private CheckBox chkMatchCase;
        private System.Windows.Forms.Button btnFindNext;
        private System.Windows.Forms.Button btnReplace;
        private System.Windows.Forms.Button btnReplaceAll;

        #endregion

        #region Constructors

        public MessageFindReplace(MessageFindReplacePresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            // Registration comes after InitializeComponent because the model and ReplaceEnabled
            // setters the presenter can call touch txtFind, txtReplace and the buttons, which are
            // still null before that.
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Events

        event EventHandler<CancelEventArgs> IMessageFindReplaceView.Closing
        {
            add { _closing += value; }
            remove { _closing -= value; }
        }

        public event EventHandler<EventArgs> FindNext_Clicked;
        public event EventHandler<EventArgs> Replace_Clicked;
        public event EventHandler<EventArgs> ReplaceAll_Clicked;

        #endregion

        #region Public Properties

        public MessageFindReplaceModel MessageFindReplaceModel
        {
            get { return _messageFindReplaceModel; }
            set
            {
                _messageFindReplaceModel = value;
                // Old bindings are cleared first because WinForms throws when a second binding is
                // added for the same control property. Assigning null leaves all three controls
                // unbound.
                txtFind.DataBindings.Clear();
                txtReplace.DataBindings.Clear();
                chkMatchCase.DataBindings.Clear();

                if (value != null)
                {
                    // OnPropertyChanged pushes every keystroke into the model at once, so the
                    // model already holds the current text when a button is clicked, even though
                    // focus has not left the box.
                    txtFind.DataBindings.Add("Text", value, nameof(MessageFindReplaceModel.Find), false, DataSourceUpdateMode.OnPropertyChanged);
                    txtReplace.DataBindings.Add("Text", value, nameof(MessageFindReplaceModel.Replace), false, DataSourceUpdateMode.OnPropertyChanged);
                    chkMatchCase.DataBindings.Add("Checked", value, nameof(MessageFindReplaceModel.MatchCase), false, DataSourceUpdateMode.OnPropertyChanged);
                }
            }
        }

        /// <summary>
        /// The getter reads only txtReplace, which stays in step with the two replace buttons
        /// because the setter always toggles all three together.
        /// </summary>
        public bool ReplaceEnabled
        {
            get { return txtReplace.Enabled; }
            set
            {
                txtReplace.Enabled = value;
                btnReplace.Enabled = value;
                btnReplaceAll.Enabled = value;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// FormClosingEventArgs derives from CancelEventArgs, so a subscriber that sets Cancel
        /// keeps the dialog open.
        /// </summary>
        private void MessageFindReplace_FormClosing(object sender, FormClosingEventArgs e)
        {
            _closing?.Invoke(this, e);
        }

        private void btnFindNext_Click(object sender, EventArgs e)
        {
            FindNext_Clicked?.Invoke(this, e);
        }

        private void btnReplace_Click(object sender, EventArgs e)
        {
            Replace_Clicked?.Invoke(this, e);
        }

        private void btnReplaceAll_Click(object sender, EventArgs e)
        {
            ReplaceAll_Clicked?.Invoke(this, e);
        }

        private void InitializeComponent()
        {
            TableLayoutPanel tlpMain = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Name = "tlpMain" };
            txtFind = new TextBox { Dock = DockStyle.Fill, Name = "txtFind" };
            txtReplace = new TextBox { Dock = DockStyle.Fill, Name = "txtReplace" };
            chkMatchCase = new CheckBox { AutoSize = true, Name = "chkMatchCase", Text = "Match case" };
            btnFindNext = new System.Windows.Forms.Button { AutoSize = true, Name = "btnFindNext", Text = "Find next" };
            btnReplace = new System.Windows.Forms.Button { AutoSize = true, Name = "btnReplace", Text = "Replace" };
            btnReplaceAll = new System.Windows.Forms.Button { AutoSize = true, Name = "btnReplaceAll", Text = "Replace all" };
            FlowLayoutPanel flpActions = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Name = "flpActions" };
            flpActions.Controls.AddRange(new Control[] { btnReplaceAll, btnReplace, btnFindNext });
            tlpMain.Controls.Add(new Label { Text = "Find", AutoSize = true }, 0, 0);
            tlpMain.Controls.Add(txtFind, 1, 0);
            tlpMain.Controls.Add(new Label { Text = "Replace", AutoSize = true }, 0, 1);
            tlpMain.Controls.Add(txtReplace, 1, 1);
            tlpMain.Controls.Add(chkMatchCase, 1, 2);
            btnFindNext.Click += btnFindNext_Click;
            btnReplace.Click += btnReplace_Click;
            btnReplaceAll.Click += btnReplaceAll_Click;
            FormClosing += MessageFindReplace_FormClosing;
            Controls.Add(tlpMain);
            Controls.Add(flpActions);
            ClientSize = new System.Drawing.Size(420, 140);
            Name = "MessageFindReplace";
            Text = "Find and replace";
        }

        #endregion

        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                btnFindNext.Click -= btnFindNext_Click;
                btnReplace.Click -= btnReplace_Click;
                btnReplaceAll.Click -= btnReplaceAll_Click;
                FormClosing -= MessageFindReplace_FormClosing;
                // Unregistering lets the presenter drop its hold on this view once the dialog is
                // disposed.
                _presenter?.UnregisterView();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
