using System;
using System.Windows.Forms;
using Almevan.Connectors.Iguana.UI.Presentation;
using Almevan.Connectors.Iguana.UI.Resources;
using Almevan.Shared.UI;

namespace Almevan.Connectors.Iguana.UI
{
    /// <summary>
    /// Tab "Filter" of the channel control: whether the channel filters its messages, and the filter translator code.
    /// </summary>
    public class ChannelFilterControl : BaseControl, IChannelFilterControlView
    {
        #region Fields

        private ChannelFilterControlPresenter _presenter;
        private ChannelModel _channel;

        #endregion

        #region Controls

        private TableLayoutPanel panMain;
        private Label lblUseMessageFilter;
        private CheckBox chkUseMessageFilter;
        private System.Windows.Forms.Button btnEditScript;

        #endregion

        #region Events

        public event EventHandler<EventArgs> EditScript_Clicked;

        #endregion

        #region IChannelFilterControlView

        public TranslatorControlPresenter ShowTranslatorControl(string title)
        {
            return NavigationManager.Instance.ShowTranslatorControl(FindForm(), title);
        }

        private void btnEditScript_Click(object sender, EventArgs e)
        {
            if (EditScript_Clicked != null)
            {
                EditScript_Clicked(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Constructors and destructors

        public ChannelFilterControl(ChannelFilterControlPresenter presenter)
        {
            InitializeComponent();
            _presenter = presenter;
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClearAllBindings();
                if (_presenter != null)
                {
                    _presenter.UnregisterView();
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Properties

        public ChannelModel Channel
        {
            get { return _channel; }
            set
            {
                _channel = value;
                ResetAllBindings();
            }
        }

        #endregion

        #region Methods

        private void ClearAllBindings()
        {
            chkUseMessageFilter.DataBindings.Clear();
        }

        private void ResetAllBindings()
        {
            ClearAllBindings();

            if (Channel != null)
            {
                chkUseMessageFilter.DataBindings.Add("Checked", Channel, "UseMessageFilter", false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        private void InitializeComponent()
        {
            panMain = new TableLayoutPanel { Name = "panMain", Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            panMain.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            panMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            lblUseMessageFilter = new Label { AutoSize = true, Text = "Use message filter:", Anchor = AnchorStyles.Left };
            chkUseMessageFilter = new CheckBox { Name = "chkUseMessageFilter", Dock = DockStyle.Fill, AutoSize = true };
            panMain.Controls.Add(lblUseMessageFilter, 0, 0);
            panMain.Controls.Add(chkUseMessageFilter, 1, 0);
            btnEditScript = new System.Windows.Forms.Button { Name = "btnEditScript", Text = "Edit script...", AutoSize = true };
            btnEditScript.Click += btnEditScript_Click;
            panMain.Controls.Add(btnEditScript, 1, 1);
            BackColor = System.Drawing.Color.White;
            Name = "ChannelFilterControl";
            Controls.Add(panMain);
        }

        #endregion
    }
}
