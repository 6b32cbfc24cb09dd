/*
 * Lays out the de-identifier screen: the main split's left panel holds the settings view, the
 * right panel is split again for the message lists before and after de-identification, and a
 * button bar sits above. The presenter registers in the constructor and asks for child views
 * through the Show methods, which NavigationManager creates and places through the internal Add
 * methods. Button clicks are raised as events for the presenter.
 */
using System;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Shared.Xml.UI.Presentation;

namespace Almevan.Shared.Xml.UI
{
    /// <summary>
    /// The XML de-identifier: the settings in a column at the left (the rules grid above the generator panel, as the
    /// settings control is laid out, 426 x 641), the messages before and after de-identification at the right.
    /// </summary>
    public class DeIdentifierControl : BaseControl, IDeIdentifierControlView
    {
        #region Private Variables

        private readonly DeIdentifierControlPresenter _presenter;
        private SplitContainer sptMain;
        private SplitContainer sptMessages;
        private Label lblMessageNumber;
        private FlowLayoutPanel flpActions;
        private System.Windows.Forms.Button btnViewExample;
        private System.Windows.Forms.Button btnDeIdentify;

        #endregion

        #region Constructors

        /// <summary>
        /// InitializeComponent runs first, so the panels exist before the presenter receives the
        /// view.
        /// </summary>
        public DeIdentifierControl(DeIdentifierControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Events

        public event EventHandler<EventArgs> ViewExample_Clicked;
        public event EventHandler<EventArgs> DeIdentify_Clicked;

        #endregion

        #region Public Properties

        public DeIdentifierModel DeIdentifier { get; set; }

        public SpecificationDefinitionXml SpecificationDefinition { get; set; }

        /// <summary>
        /// Creating and placing the child view is delegated to the shared NavigationManager, which
        /// is passed this control as the host.
        /// </summary>
        public DeIdentificationSettingsControlPresenter ShowDeIdentificationSettings()
        {
            return NavigationManager.Instance.ShowDeIdentificationSettings(this);
        }

        public MessageListControlPresenter ShowMessageListBefore()
        {
            return NavigationManager.Instance.ShowMessageListBefore(this);
        }

        public MessageListControlPresenter ShowMessageListAfter()
        {
            return NavigationManager.Instance.ShowMessageListAfter(this);
        }

        public void UpdateDisplayedMessageNumber(int preview, int total)
        {
            // For example, (3, 20) shows "3 / 20".
            lblMessageNumber.Text = string.Format("{0} / {1}", preview, total);
        }

        #endregion

        #region Internal Methods

        internal void AddDeIdentificationSettingsControl(DeIdentificationSettingsControl control)
        {
            AddControl(sptMain.Panel1, control);
        }

        internal void AddMessageListControlBefore(MessageListControl control)
        {
            AddControl(sptMessages.Panel1, control);
        }

        internal void AddMessageListControlAfter(MessageListControl control)
        {
            AddControl(sptMessages.Panel2, control);
        }

        #endregion

        #region Private Methods

        private static void AddControl(Control host, Control control)
        {
            // Clearing first means each panel holds a single child, and adding again replaces the
            // previous one.
            host.Controls.Clear();
            control.Dock = DockStyle.Fill;
            host.Controls.Add(control);
        }

        private void btnViewExample_Click(object sender, EventArgs e)
        {
            ViewExample_Clicked?.Invoke(this, e);
        }

        private void btnDeIdentify_Click(object sender, EventArgs e)
        {
            DeIdentify_Clicked?.Invoke(this, e);
        }

        private void InitializeComponent()
        {
            sptMain = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1, Size = new System.Drawing.Size(1016, 657), Name = "sptMain" };
            sptMain.SplitterDistance = 426;
            sptMessages = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, Name = "sptMessages" };
            lblMessageNumber = new Label { AutoSize = true, Name = "lblMessageNumber" };
            btnViewExample = new System.Windows.Forms.Button { AutoSize = true, Name = "btnViewExample", Text = "View example" };
            btnDeIdentify = new System.Windows.Forms.Button { AutoSize = true, Name = "btnDeIdentify", Text = "De-identify" };
            flpActions = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, Name = "flpActions" };
            flpActions.Controls.AddRange(new Control[] { btnViewExample, btnDeIdentify, lblMessageNumber });
            sptMain.Panel2.Controls.Add(sptMessages);
            btnViewExample.Click += btnViewExample_Click;
            btnDeIdentify.Click += btnDeIdentify_Click;
            Controls.Add(sptMain);
            Controls.Add(flpActions);
            Name = "DeIdentifierControl";
        }

        #endregion

        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            // Button handlers and the presenter registration are released before the base class
            // disposes the controls.
            if (disposing)
            {
                btnViewExample.Click -= btnViewExample_Click;
                btnDeIdentify.Click -= btnDeIdentify_Click;
                _presenter?.UnregisterView();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
