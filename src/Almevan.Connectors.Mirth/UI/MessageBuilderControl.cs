/*
 * Edits a transformer's message builder step: text boxes for the message segment, mapping and
 * default value are bound through StepControl's Bind to StepMessageBuilderModel properties, and a
 * grid shows the step's RegularExpressions. It follows the mapper control's pattern but has no
 * scope choice.
 */
namespace Almevan.Connectors.Mirth.UI
{
    using System.Windows.Forms;
    using Almevan.Connectors.Mirth.UI.Presentation;

    /// <summary>
    /// Shows a message builder step of a transformer: the segment of the outbound message it fills, the mapping it reads,
    /// the default value and the string replacements (regular expressions) applied to the value.
    /// </summary>
    public class MessageBuilderControl : StepControl<StepMessageBuilderModel>, IMessageBuilderControlView
    {
        #region Fields
        private MessageBuilderControlPresenter _presenter;
        private TextBox txtMessageSegment;
        private TextBox txtMapping;
        private TextBox txtDefaultValue;
        private DataGridView grdRegularExpressions;
        #endregion

        #region Constructor
        public MessageBuilderControl(MessageBuilderControlPresenter presenter)
        {
            this.InitializeComponent();
            // The controls are built before the presenter receives the view.
            this._presenter = presenter;
            this._presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }
        #endregion Constructor

        #region Binding
        protected override void AddBindings()
        {
            this.Bind(this.txtMessageSegment, "Text", StepMessageBuilderModel.PROPERTY_MESSAGE_SEGMENT);
            this.Bind(this.txtMapping, "Text", StepMessageBuilderModel.PROPERTY_MAPPING);
            this.Bind(this.txtDefaultValue, "Text", StepMessageBuilderModel.PROPERTY_DEFAULT_VALUE);
            // The grid takes the step's RegularExpressions object directly, outside the Bind
            // helper, so it shows whichever Step is current when bindings are added.
            this.grdRegularExpressions.DataSource = this.Step.RegularExpressions;
        }
        #endregion

        #region Dispose
        protected override void UnregisterPresenter()
        {
            if (this._presenter != null)
            {
                this._presenter.UnregisterView();
            }
        }
        #endregion Dispose

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.txtMessageSegment = new TextBox { Name = "txtMessageSegment", AccessibleName = "txtMessageSegment", Dock = DockStyle.Fill };
            this.txtMapping = new TextBox { Name = "txtMapping", AccessibleName = "txtMapping", Dock = DockStyle.Fill };
            this.txtDefaultValue = new TextBox { Name = "txtDefaultValue", AccessibleName = "txtDefaultValue", Dock = DockStyle.Fill };
            this.grdRegularExpressions = new DataGridView { Name = "grdRegularExpressions", AccessibleName = "grdRegularExpressions", Dock = DockStyle.Fill, Height = 140, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, BackgroundColor = System.Drawing.Color.White, RowHeadersVisible = false };
            this.AddRow("Message Segment:", this.txtMessageSegment);
            this.AddRow("Mapping:", this.txtMapping);
            this.AddRow("Default Value:", this.txtDefaultValue);
            this.AddFillRow("String Replacement:", this.grdRegularExpressions);
            this.AccessibleName = "MessageBuilderControl";
            this.Name = "MessageBuilderControl";
        }
        #endregion
    }
}
