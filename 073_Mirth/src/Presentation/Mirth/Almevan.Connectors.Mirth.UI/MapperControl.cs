namespace Almevan.Connectors.Mirth.UI
{
    using System.Windows.Forms;
    using Almevan.Connectors.Mirth.UI.Presentation;
    using Almevan.Shared.UI;

    /// <summary>
    /// Shows a mapper step of a transformer: the variable it fills, the mapping it reads, the default value, the scope
    /// of the variable and the string replacements (regular expressions) applied to the value.
    /// </summary>
    public class MapperControl : BaseControl, IMapperControlView
    {
        #region Fields
        private MapperControlPresenter _presenter;
        private StepMapperModel _step;
        private TableLayoutPanel tlpMain;
        private TextBox txtVariable;
        private TextBox txtMapping;
        private TextBox txtDefaultValue;
        private ComboBox cboStepScopeType;
        private DataGridView grdRegularExpressions;
        #endregion

        #region Constructor
        public MapperControl(MapperControlPresenter presenter)
        {
            this.InitializeComponent();
            this.cboStepScopeType.DisplayMember = "Key";
            this.cboStepScopeType.ValueMember = "Value";
            this.cboStepScopeType.DataSource = StepScopeTypeUtil.GetKVPs();
            this._presenter = presenter;
            this._presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }
        #endregion Constructor

        #region Properties
        public StepMapperModel Step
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
            this.txtVariable.DataBindings.Clear();
            this.txtMapping.DataBindings.Clear();
            this.txtDefaultValue.DataBindings.Clear();
            this.cboStepScopeType.DataBindings.Clear();
            this.grdRegularExpressions.DataSource = null;
        }

        private void ResetAllBindings()
        {
            this.ClearAllBindings();

            if (this.Step != null)
            {
                this.txtVariable.DataBindings.Add("Text", this.Step, StepMapperModel.PROPERTY_VARIABLE, false, DataSourceUpdateMode.OnValidation, null);
                this.txtMapping.DataBindings.Add("Text", this.Step, StepMapperModel.PROPERTY_MAPPING, false, DataSourceUpdateMode.OnValidation, null);
                this.txtDefaultValue.DataBindings.Add("Text", this.Step, StepMapperModel.PROPERTY_DEFAULT_VALUE, false, DataSourceUpdateMode.OnValidation, null);
                this.cboStepScopeType.DataBindings.Add("SelectedValue", this.Step, StepMapperModel.PROPERTY_STEP_SCOPE_TYPE, false, DataSourceUpdateMode.OnPropertyChanged, null);
                this.grdRegularExpressions.DataSource = this.Step.RegularExpressions;
                this.SetReadOnly(this.Step.ReadOnly);
            }
        }
        #endregion

        #region Controls
        private void SetReadOnly(bool readOnly)
        {
            this.txtVariable.ReadOnly = readOnly;
            this.txtMapping.ReadOnly = readOnly;
            this.txtDefaultValue.ReadOnly = readOnly;
            this.cboStepScopeType.Enabled = !readOnly;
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
            this.txtVariable = new TextBox { Name = "txtVariable", AccessibleName = "txtVariable", Dock = DockStyle.Fill };
            this.txtMapping = new TextBox { Name = "txtMapping", AccessibleName = "txtMapping", Dock = DockStyle.Fill };
            this.txtDefaultValue = new TextBox { Name = "txtDefaultValue", AccessibleName = "txtDefaultValue", Dock = DockStyle.Fill };
            this.cboStepScopeType = new ComboBox { Name = "cboStepScopeType", AccessibleName = "cboStepScopeType", DropDownStyle = ComboBoxStyle.DropDownList, Width = 160 };
            this.grdRegularExpressions = new DataGridView { Name = "grdRegularExpressions", AccessibleName = "grdRegularExpressions", Dock = DockStyle.Fill, Height = 140, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, BackgroundColor = System.Drawing.Color.White, RowHeadersVisible = false };
            this.tlpMain.Controls.Add(new Label { AutoSize = true, Anchor = AnchorStyles.Right, Text = "Variable:" }, 0, 0);
            this.tlpMain.Controls.Add(this.txtVariable, 1, 0);
            this.tlpMain.Controls.Add(new Label { AutoSize = true, Anchor = AnchorStyles.Right, Text = "Mapping:" }, 0, 1);
            this.tlpMain.Controls.Add(this.txtMapping, 1, 1);
            this.tlpMain.Controls.Add(new Label { AutoSize = true, Anchor = AnchorStyles.Right, Text = "Default Value:" }, 0, 2);
            this.tlpMain.Controls.Add(this.txtDefaultValue, 1, 2);
            this.tlpMain.Controls.Add(new Label { AutoSize = true, Anchor = AnchorStyles.Right, Text = "Add as:" }, 0, 3);
            this.tlpMain.Controls.Add(this.cboStepScopeType, 1, 3);
            this.tlpMain.Controls.Add(new Label { AutoSize = true, Anchor = AnchorStyles.Top | AnchorStyles.Right, Text = "String Replacement:" }, 0, 4);
            this.tlpMain.Controls.Add(this.grdRegularExpressions, 1, 4);
            this.AccessibleName = "MapperControl";
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpMain);
            this.Name = "MapperControl";
            this.Size = new System.Drawing.Size(400, 260);
        }
        #endregion
    }
}
