/*
 * Edits a transformer's mapper step: three text boxes and a scope drop-down are bound to
 * properties of StepMapperModel, and a grid shows the step's RegularExpressions. AddBindings and
 * UnregisterPresenter override StepControl, which also supplies the Bind, AddRow and AddFillRow
 * helpers used here.
 */
namespace Almevan.Connectors.Mirth.UI
{
    using System.Windows.Forms;
    using Almevan.Connectors.Mirth.UI.Presentation;

    /// <summary>
    /// Shows a mapper step of a transformer: the variable it fills, the mapping it reads, the default value, the scope
    /// of the variable and the string replacements (regular expressions) applied to the value.
    /// </summary>
    public class MapperControl : StepControl<StepMapperModel>, IMapperControlView
    {
        #region Fields
        private MapperControlPresenter _presenter;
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
            // The scope list is filled before any binding, showing each pair's Key and holding its
            // Value, so the SelectedValue binding exchanges the pair's Value with the model.
            this.cboStepScopeType.DisplayMember = "Key";
            this.cboStepScopeType.ValueMember = "Value";
            this.cboStepScopeType.DataSource = StepScopeTypeUtil.GetKVPs();
            this._presenter = presenter;
            this._presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }
        #endregion Constructor

        #region Binding
        protected override void AddBindings()
        {
            this.Bind(this.txtVariable, "Text", StepMapperModel.PROPERTY_VARIABLE);
            this.Bind(this.txtMapping, "Text", StepMapperModel.PROPERTY_MAPPING);
            this.Bind(this.txtDefaultValue, "Text", StepMapperModel.PROPERTY_DEFAULT_VALUE);
            // Only the scope passes DataSourceUpdateMode.OnPropertyChanged, so a new choice
            // reaches the model at once.
            this.Bind(this.cboStepScopeType, "SelectedValue", StepMapperModel.PROPERTY_STEP_SCOPE_TYPE, DataSourceUpdateMode.OnPropertyChanged);
            // The grid is handed the step's RegularExpressions object itself rather than a
            // property binding, so it works on that object directly.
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
            this.txtVariable = new TextBox { Name = "txtVariable", AccessibleName = "txtVariable", Dock = DockStyle.Fill };
            this.txtMapping = new TextBox { Name = "txtMapping", AccessibleName = "txtMapping", Dock = DockStyle.Fill };
            this.txtDefaultValue = new TextBox { Name = "txtDefaultValue", AccessibleName = "txtDefaultValue", Dock = DockStyle.Fill };
            this.cboStepScopeType = new ComboBox { Name = "cboStepScopeType", AccessibleName = "cboStepScopeType", DropDownStyle = ComboBoxStyle.DropDownList, Width = 160 };
            this.grdRegularExpressions = new DataGridView { Name = "grdRegularExpressions", AccessibleName = "grdRegularExpressions", Dock = DockStyle.Fill, Height = 140, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, BackgroundColor = System.Drawing.Color.White, RowHeadersVisible = false };
            this.AddRow("Variable:", this.txtVariable);
            this.AddRow("Mapping:", this.txtMapping);
            this.AddRow("Default Value:", this.txtDefaultValue);
            this.AddRow("Add as:", this.cboStepScopeType);
            this.AddFillRow("String Replacement:", this.grdRegularExpressions);
            this.AccessibleName = "MapperControl";
            this.Name = "MapperControl";
        }
        #endregion
    }
}
