namespace Almevan.Shared.UI
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Small borderless dialog with a running bar and a message, shown by <see cref="Almevan.Shared.UI.Util.WaitUtil"/>
    /// on its own thread while the application works; it closes itself, on that thread, once <see cref="CloseWaitIcon"/> is set.
    /// </summary>
    public class WaitIcon : BaseForm
    {
        #region Private Fields

        public volatile bool CloseWaitIcon;

        private volatile bool _suspend;

        private readonly System.Windows.Forms.Timer _closingTimer = new System.Windows.Forms.Timer { Interval = 20 };

        #endregion

        #region Controls

        private Label lblMessage;

        private ProgressBar pgrWait;

        private Button btnCancel;

        private TableLayoutPanel tlpMain;

        #endregion

        #region Event

        public event EventHandler<EventArgs> Cancel_Clicked;

        #endregion

        #region Constructor

        public WaitIcon()
        {
            try
            {
                CloseWaitIcon = false;
                InitializeControls();
                FormClosed += View_FormClosed;
                _closingTimer.Tick += ClosingTimer_Tick;
                Shown += (sender, e) =>
                {
                    // The running bar's timer starts on the thread that shows the icon (started with the window, it ran
                    // in the caller's thread, inside its other dialogs, drawing the icon of another thread).
                    pgrWait.Style = ProgressBarStyle.Marquee;
                    _closingTimer.Start();
                    // Suspended before its thread made the window (a dialog of the application is shown): hidden at once.
                    Visible = !_suspend;
                };
            }
            catch
            { }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets whether the cancel button is shown.
        /// </summary>
        public bool CancelEnabled
        {
            get
            {
                return btnCancel.Visible;
            }
            set
            {
                btnCancel.Visible = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the icon is hidden for a while (a dialog of the application is shown).
        /// </summary>
        public bool Suspend
        {
            get
            {
                return _suspend;
            }
            set
            {
                _suspend = value;
                // Only once its thread has made the window (shown from here, it would be made on the caller's thread).
                if (IsHandleCreated)
                {
                    Visible = !value;
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Show another message.
        /// </summary>
        /// <param name="message">the message</param>
        /// <param name="fromOtherThread">true when called from a thread other than the icon's</param>
        public void UpdateText(string message, bool fromOtherThread)
        {
            try
            {
                if (fromOtherThread && InvokeRequired)
                {
                    Invoke(new Action<string, bool>(UpdateText), message, false);
                    return;
                }
                lblMessage.Text = message;
            }
            catch
            { }
        }

        #endregion

        #region Private Methods

        private void ClosingTimer_Tick(object sender, EventArgs e)
        {
            if (CloseWaitIcon)
            {
                _closingTimer.Stop();
                pgrWait.Style = ProgressBarStyle.Blocks;
                Close();
                Dispose();
            }
        }

        private void View_FormClosed(object sender, EventArgs e)
        {
            CloseWaitIcon = true;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancel_Clicked?.Invoke(sender, e);
        }

        private void InitializeControls()
        {
            lblMessage = new Label { AutoSize = true, Dock = DockStyle.Fill, Name = "lblMessage", TextAlign = ContentAlignment.MiddleCenter };
            pgrWait = new ProgressBar { Dock = DockStyle.Fill, Name = "pgrWait", MarqueeAnimationSpeed = 30 };
            btnCancel = new Button { Anchor = AnchorStyles.None, Name = "btnCancel", Text = "Cancel", Visible = false, Size = new Size(75, 23) };
            btnCancel.Click += btnCancel_Click;
            tlpMain = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 3, Name = "tlpMain", Padding = new Padding(10) };
            tlpMain.Controls.Add(pgrWait, 0, 0);
            tlpMain.Controls.Add(lblMessage, 0, 1);
            tlpMain.Controls.Add(btnCancel, 0, 2);

            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.FromArgb(245, 250, 255);
            ClientSize = new Size(300, 110);
            ControlBox = false;
            Controls.Add(tlpMain);
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "WaitIcon";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    FormClosed -= View_FormClosed;
                    _closingTimer.Dispose();
                    btnCancel.Click -= btnCancel_Click;
                }
                base.Dispose(disposing);
            }
            catch
            { }
        }
    }
}
