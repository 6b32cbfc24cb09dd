/*
 * Shows a channel model's name, description, source and destination in four labelled rows of the
 * base tab layout. The presenter gets this view at construction and releases it through
 * UnregisterPresenter, which the base Dispose calls. Bindings are built only when a non-null model
 * is assigned to Channel: the text boxes write edits back to Name and Description, and the labels
 * only display the type names.
 */
using System;
using System.Windows.Forms;
using Almevan.Connectors.Iguana.UI.Presentation;
using Almevan.Connectors.Iguana.UI.Resources;

namespace Almevan.Connectors.Iguana.UI
{
    /// <summary>
    /// Tab "Channel" of the channel control: name, description and the source and destination types of an Iguana channel.
    /// </summary>
    public class ChannelSummaryControl : ChannelTabControl<ChannelModel>, IChannelSummaryControlView
    {
        #region Fields

        private ChannelSummaryControlPresenter _presenter;

        #endregion

        #region Controls

        private TextBox txtName;
        private TextBox txtDescription;
        private Label valSource;
        private Label valDestination;

        #endregion

        #region Constructors and destructors

        public ChannelSummaryControl(ChannelSummaryControlPresenter presenter)
        {
            // The four row fields are created before the view is handed to the presenter.
            InitializeComponent();
            _presenter = presenter;
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Methods

        protected override void UnregisterPresenter()
        {
            if (_presenter != null)
            {
                _presenter.UnregisterView();
            }
        }

        protected override void AddBindings()
        {
            Bind(txtName, "Text", "Name");
            Bind(txtDescription, "Text", "Description");
            // Data member names must match ChannelModel properties exactly, or adding the binding
            // throws.
            Bind(valSource, "Text", "FromTypeDisplayName");
            Bind(valDestination, "Text", "ToTypeDisplayName");
        }

        private void InitializeComponent()
        {
            txtName = AddRow("Name:", new TextBox { Name = "txtName", Dock = DockStyle.Fill });
            txtDescription = AddRow("Description:", new TextBox { Name = "txtDescription", Dock = DockStyle.Fill });
            valSource = AddRow("Source:", new Label { Name = "valSource", Dock = DockStyle.Fill, AutoSize = true });
            valDestination = AddRow("Destination:", new Label { Name = "valDestination", Dock = DockStyle.Fill, AutoSize = true });
            Name = "ChannelSummaryControl";
        }

        #endregion
    }
}
