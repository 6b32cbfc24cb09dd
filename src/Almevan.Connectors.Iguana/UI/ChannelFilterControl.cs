/*
 * Builds the filter tab of an Iguana channel: one checkbox bound to UseMessageFilter and a button
 * that raises EditScript_Clicked. The view also opens the translator editor on request, using the
 * form that contains this control as owner, and returns that editor's presenter to the caller.
 */
using System;
using System.Windows.Forms;
using Almevan.Connectors.Iguana.UI.Presentation;
using Almevan.Connectors.Iguana.UI.Resources;

namespace Almevan.Connectors.Iguana.UI
{
    /// <summary>
    /// Tab "Filter" of the channel control: whether the channel filters its messages, and the filter translator code.
    /// </summary>
    public class ChannelFilterControl : ChannelTabControl<ChannelModel>, IChannelFilterControlView
    {
        #region Fields

        private ChannelFilterControlPresenter _presenter;

        #endregion

        #region Controls

        private CheckBox chkUseMessageFilter;
        private System.Windows.Forms.Button btnEditScript;

        #endregion

        #region Events

        public event EventHandler<EventArgs> EditScript_Clicked;

        #endregion

        #region IChannelFilterControlView

        public TranslatorControlPresenter ShowTranslatorControl(string title)
        {
            // FindForm returns null when the control is not yet placed on a form, and that null is
            // what the navigation manager then receives.
            return NavigationManager.Instance.ShowTranslatorControl(FindForm(), title);
        }

        private void btnEditScript_Click(object sender, EventArgs e)
        {
            // With no subscribers a click does nothing.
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

        #endregion

        #region Methods

        protected override void UnregisterPresenter()
        {
            if (_presenter != null)
            {
                _presenter.UnregisterView();
            }
        }

        /// <summary>
        /// Only Bind is used in this tab, so the base ClearAllBindings is enough and this class
        /// does not override it.
        /// </summary>
        protected override void AddBindings()
        {
            Bind(chkUseMessageFilter, "Checked", "UseMessageFilter");
        }

        private void InitializeComponent()
        {
            chkUseMessageFilter = AddRow("Use message filter:", new CheckBox { Name = "chkUseMessageFilter", Dock = DockStyle.Fill, AutoSize = true });
            btnEditScript = AddRow(string.Empty, new System.Windows.Forms.Button { Name = "btnEditScript", Text = "Edit script...", AutoSize = true });
            btnEditScript.Click += btnEditScript_Click;
            Name = "ChannelFilterControl";
        }

        #endregion
    }
}
