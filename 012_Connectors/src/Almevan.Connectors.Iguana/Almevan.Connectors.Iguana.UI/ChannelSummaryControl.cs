using System;
using System.Windows.Forms;
using Almevan.Connectors.Iguana.UI.Presentation;
using Almevan.Connectors.Iguana.UI.Resources;
using Almevan.Shared.UI;

namespace Almevan.Connectors.Iguana.UI
{
    /// <summary>
    /// Tab "Channel" of the channel control: name, description and the source and destination types of an Iguana channel.
    /// </summary>
    public class ChannelSummaryControl : BaseControl, IChannelSummaryControlView
    {
        #region Fields

        private ChannelSummaryControlPresenter _presenter;
        private ChannelModel _channel;

        #endregion

        #region Controls

        private TableLayoutPanel panMain;
        private Label lblName;
        private TextBox txtName;
        private Label lblDescription;
        private TextBox txtDescription;
        private Label lblSource;
        private Label valSource;
        private Label lblDestination;
        private Label valDestination;

        #endregion

        #region Constructors and destructors

        public ChannelSummaryControl(ChannelSummaryControlPresenter presenter)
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
            txtName.DataBindings.Clear();
            txtDescription.DataBindings.Clear();
            valSource.DataBindings.Clear();
            valDestination.DataBindings.Clear();
        }

        private void ResetAllBindings()
        {
            ClearAllBindings();

            if (Channel != null)
            {
                txtName.DataBindings.Add("Text", Channel, "Name", false, DataSourceUpdateMode.OnPropertyChanged);
                txtDescription.DataBindings.Add("Text", Channel, "Description", false, DataSourceUpdateMode.OnPropertyChanged);
                valSource.DataBindings.Add("Text", Channel, "FromTypeDisplayName", false, DataSourceUpdateMode.OnPropertyChanged);
                valDestination.DataBindings.Add("Text", Channel, "ToTypeDisplayName", false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        private void InitializeComponent()
        {
            panMain = new TableLayoutPanel { Name = "panMain", Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            panMain.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            panMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            lblName = new Label { AutoSize = true, Text = "Name:", Anchor = AnchorStyles.Left };
            txtName = new TextBox { Name = "txtName", Dock = DockStyle.Fill };
            panMain.Controls.Add(lblName, 0, 0);
            panMain.Controls.Add(txtName, 1, 0);
            lblDescription = new Label { AutoSize = true, Text = "Description:", Anchor = AnchorStyles.Left };
            txtDescription = new TextBox { Name = "txtDescription", Dock = DockStyle.Fill };
            panMain.Controls.Add(lblDescription, 0, 1);
            panMain.Controls.Add(txtDescription, 1, 1);
            lblSource = new Label { AutoSize = true, Text = "Source:", Anchor = AnchorStyles.Left };
            valSource = new Label { Name = "valSource", Dock = DockStyle.Fill, AutoSize = true };
            panMain.Controls.Add(lblSource, 0, 2);
            panMain.Controls.Add(valSource, 1, 2);
            lblDestination = new Label { AutoSize = true, Text = "Destination:", Anchor = AnchorStyles.Left };
            valDestination = new Label { Name = "valDestination", Dock = DockStyle.Fill, AutoSize = true };
            panMain.Controls.Add(lblDestination, 0, 3);
            panMain.Controls.Add(valDestination, 1, 3);

            BackColor = System.Drawing.Color.White;
            Name = "ChannelSummaryControl";
            Controls.Add(panMain);
        }

        #endregion
    }
}
