namespace Almevan.Connectors.Mirth.UI
{
    using System.Windows.Forms;
    using Almevan.Connectors.Mirth.UI.Presentation;
    using Almevan.Shared.UI;

    /// <summary>
    /// Shows a message builder step of a transformer: the segment of the outbound message it fills, the mapping it reads,
    /// the default value and the string replacements (regular expressions) applied to the value.
    /// </summary>
    public class MessageBuilderControl : BaseControl, IMessageBuilderControlView
    {
        #region Fields
        private MessageBuilderControlPresenter _presenter;
        private StepMessageBuilderModel _step;
        private TableLayoutPanel tlpMain;
        private TextBox txtMessageSegment;
        private TextBox txtMapping;
        private TextBox txtDefaultValue;
        private DataGridView grdRegularExpressions;
        #endregion

        #region Constructor
        public MessageBuilderControl(MessageBuilderControlPresenter presenter)
        {
            this.InitializeComponent();
            this._presenter = presenter;
            this._presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }
        #endregion Constructor

        #region Properties
        public StepMessageBuilderModel Step
        {
            get
            {
                return this._step;
            }
            set
            {
                this._step = value;

                this.ResetAllBindings();
            }
        }
        #endregion Properties

        #region Binding
        private void ClearAllBindings()
        {
            this.txtMessageSegment.DataBindings.Clear();
            this.txtMapping.DataBindings.Clear();
            this.txtDefaultValue.DataBindings.Clear();
            this.grdRegularExpressions.DataSource = null;
        }

        private void ResetAllBindings()
        {
            this.ClearAllBindings();

            if (this.Step != null)
            {
                this.txtMessageSegment.DataBindings.Add("Text", this.Step, StepMessageBuilderModel.PROPERTY_MESSAGE_SEGMENT, false, DataSourceUpdateMode.OnValidation, null);
                this.txtMapping.DataBindings.Add("Text", this.Step, StepMessageBuilderModel.PROPERTY_MAPPING, false, DataSourceUpdateMode.OnValidation, null);
                this.txtDefaultValue.DataBindings.Add("Text", this.Step, StepMessageBuilderModel.PROPERTY_DEFAULT_VALUE, false, DataSourceUpdateMode.OnValidation, null);
                this.grdRegularExpressions.DataSource = this.Step.RegularExpressions;
                this.SetReadOnly(this.Step.ReadOnly);
            }
        }
        #endregion

        #region Controls
        private void SetReadOnly(bool readOnly)
        {
            this.txtMessageSegment.ReadOnly = readOnly;
            this.txtMapping.ReadOnly = readOnly;
            this.txtDefaultValue.ReadOnly = readOnly;
            this.grdRegularExpressions.ReadOnly = readOnly;
        }
        #endregion Controls

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.ClearAllBindings();

                if (this._presenter != null)
                {
                    this._presenter.UnregisterView();
                }
            }
            base.Dispose(disposing);
        }
        #endregion Dispose

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.tlpMain = new TableLayoutPanel { Name = "tlpMain", AccessibleName = "tlpMain", Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.txtMessageSegment = new TextBox { Name = "txtMessageSegment", AccessibleName = "txtMessageSegment", Dock = DockStyle.Fill };
            this.txtMapping = new TextBox { Name = "txtMapping", AccessibleName = "txtMapping", Dock = DockStyle.Fill };
            this.txtDefaultValue = new TextBox { Name = "txtDefaultValue", AccessibleName = "txtDefaultValue", Dock = DockStyle.Fill };
            this.grdRegularExpressions = new DataGridView { Name = "grdRegularExpressions", AccessibleName = "grdRegularExpressions", Dock = DockStyle.Fill, Height = 140, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, BackgroundColor = System.Drawing.Color.White, RowHeadersVisible = false };
            this.tlpMain.Controls.Add(new Label { AutoSize = true, Anchor = AnchorStyles.Right, Text = "Message Segment:" }, 0, 0);
            this.tlpMain.Controls.Add(this.txtMessageSegment, 1, 0);
            this.tlpMain.Controls.Add(new Label { AutoSize = true, Anchor = AnchorStyles.Right, Text = "Mapping:" }, 0, 1);
            this.tlpMain.Controls.Add(this.txtMapping, 1, 1);
            this.tlpMain.Controls.Add(new Label { AutoSize = true, Anchor = AnchorStyles.Right, Text = "Default Value:" }, 0, 2);
            this.tlpMain.Controls.Add(this.txtDefaultValue, 1, 2);
            this.tlpMain.Controls.Add(new Label { AutoSize = true, Anchor = AnchorStyles.Top | AnchorStyles.Right, Text = "String Replacement:" }, 0, 3);
            this.tlpMain.Controls.Add(this.grdRegularExpressions, 1, 3);
            this.AccessibleName = "MessageBuilderControl";
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpMain);
            this.Name = "MessageBuilderControl";
            this.Size = new System.Drawing.Size(400, 260);
        }
        #endregion
    }
}
