using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// "Did you know" window shown at start: a tip (title, description, link to learn more), the next tip,
    /// and a box to stop showing tips.
    /// </summary>
    public class DidYouKnow : BaseForm, IDidYouKnowView
    {
        #region Member Variables
        private readonly DidYouKnowPresenter _presenter;
        private DidYouKnowEntry _didYouKnowEntry;
        private Label lblTitle;
        private Label lblDescription;
        private System.Windows.Forms.LinkLabel lnkLearnMore;
        private Label lblIndex;
        private CheckBox chkHideDidYouKnow;
        private Button btnNext;
        private Button btnOk;
        private Panel panelMenu;
        #endregion

        #region Events

        public event EventHandler<EventArgs> LearnMore_Clicked;
        public event EventHandler<EventArgs> OK_Clicked;
        public event EventHandler<EventArgs> Next_Clicked;
        public event EventHandler<CancelEventArgs> Form_Closing;

        #endregion

        #region Constructor

        public DidYouKnow(DidYouKnowPresenter presenter)
        {
            _presenter = presenter;
            InitializeControls();
            Load += View_Load;
            FormClosing += View_FormClosing;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets the tip shown.
        /// </summary>
        public DidYouKnowEntry DidYouKnowEntry
        {
            get
            {
                return _didYouKnowEntry;
            }
            set
            {
                _didYouKnowEntry = value;
                lblTitle.Text = value != null ? value.Title : string.Empty;
                lblDescription.Text = value != null ? value.Description : string.Empty;
                lnkLearnMore.Visible = value != null && !string.IsNullOrEmpty(value.Url);
                lblIndex.Text = value != null && value.TotalCount > 0 ? string.Format("{0} / {1}", value.Index + 1, value.TotalCount) : string.Empty;
            }
        }

        /// <summary>
        /// Gets/sets whether the user asked not to see the tips at start any more.
        /// </summary>
        public bool HideDidYouKnow
        {
            get { return chkHideDidYouKnow.Checked; }
            set { chkHideDidYouKnow.Checked = value; }
        }

        #endregion

        #region Methods

        public void CloseDidYouKnow()
        {
            Close();
        }

        private void InitializeControls()
        {
            lblTitle = new Label { Dock = DockStyle.Top, Height = 30, Font = new Font("Arial", 11.25F, FontStyle.Bold), Padding = new Padding(8, 8, 8, 0), Name = "lblTitle" };
            lblDescription = new Label { Dock = DockStyle.Fill, Padding = new Padding(8), Name = "lblDescription" };
            lnkLearnMore = new System.Windows.Forms.LinkLabel { Dock = DockStyle.Bottom, Height = 22, Text = "Learn more", Name = "lnkLearnMore" };
            lnkLearnMore.LinkClicked += lnkLearnMore_LinkClicked;

            chkHideDidYouKnow = new CheckBox { AutoSize = true, Location = new Point(8, 12), Text = "Do not show at start", Name = "chkHideDidYouKnow" };
            lblIndex = new Label { AutoSize = true, Location = new Point(170, 13), Name = "lblIndex" };
            btnNext = new Button { Text = "Next", Name = "btnNext", Size = new Size(75, 23), Location = new Point(236, 8), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            btnOk = new Button { Text = "Ok", Name = "btnOk", Size = new Size(75, 23), Location = new Point(317, 8), Anchor = AnchorStyles.Top | AnchorStyles.Right, ButtonStyle = ButtonStyle.Highlight };
            btnNext.Click += btnNext_Click;
            btnOk.Click += btnOk_Click;
            panelMenu = new Panel { Dock = DockStyle.Bottom, Size = new Size(400, 40), Name = "panelMenu" };
            panelMenu.Controls.Add(chkHideDidYouKnow);
            panelMenu.Controls.Add(lblIndex);
            panelMenu.Controls.Add(btnNext);
            panelMenu.Controls.Add(btnOk);

            AcceptButton = btnOk;
            BackColor = Color.White;
            ClientSize = new Size(400, 240);
            Controls.Add(lblDescription);
            Controls.Add(lnkLearnMore);
            Controls.Add(lblTitle);
            Controls.Add(panelMenu);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DidYouKnow";
            Text = "Did You Know?";
        }

        #endregion

        #region Event Handlers

        private void View_Load(object sender, EventArgs e)
        {
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        private void View_FormClosing(object sender, FormClosingEventArgs e)
        {
            Form_Closing?.Invoke(this, e);
        }

        private void lnkLearnMore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LearnMore_Clicked?.Invoke(sender, e);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            Next_Clicked?.Invoke(sender, e);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            OK_Clicked?.Invoke(sender, e);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    Load -= View_Load;
                    FormClosing -= View_FormClosing;
                    _presenter?.UnregisterView();
                }
                base.Dispose(disposing);
            }
            catch { }
        }
    }
}
