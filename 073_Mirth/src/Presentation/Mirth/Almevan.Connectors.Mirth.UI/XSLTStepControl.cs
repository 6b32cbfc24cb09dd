namespace Almevan.Connectors.Mirth.UI
{
    using System.Windows.Forms;
    using Almevan.Connectors.Mirth.UI.Presentation;
    using Almevan.Shared.UI;

    /// <summary>
    /// Shows an XSLT step of a transformer: the source it transforms, the variable that takes the result and the XSLT template.
    /// </summary>
    public class XSLTStepControl : BaseControl, IXSLTStepControlView
    {
        #region Fields
        private XSLTStepControlPresenter _presenter;
        private StepXSLTStepModel _step;
        private TableLayoutPanel tlpMain;
        private TextBox txtSource;
        private TextBox txtResult;
        private TextBox txtXsltTemplate;
        #endregion

        #region Constructor
        public XSLTStepControl(XSLTStepControlPresenter presenter)
        {
            this.InitializeComponent();
            this._presenter = presenter;
            this._presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }
        #endregion Constructor

        #region Properties
        public StepXSLTStepModel Step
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
            this.txtSource.DataBindings.Clear();
            this.txtResult.DataBindings.Clear();
            this.txtXsltTemplate.DataBindings.Clear();
        }

        private void ResetAllBindings()
        {
            this.ClearAllBindings();

            if (this.Step != null)
            {
                this.txtSource.DataBindings.Add("Text", this.Step, StepXSLTStepModel.PROPERTY_SOURCE, false, DataSourceUpdateMode.OnValidation, null);
                this.txtResult.DataBindings.Add("Text", this.Step, StepXSLTStepModel.PROPERTY_RESULT, false, DataSourceUpdateMode.OnValidation, null);
                this.txtXsltTemplate.DataBindings.Add("Text", this.Step, StepXSLTStepModel.PROPERTY_XSLT_TEMPLATE, false, DataSourceUpdateMode.OnValidation, null);
                this.SetReadOnly(this.Step.ReadOnly);
            }
        }
        #endregion

        #region Controls
        private void SetReadOnly(bool readOnly)
        {
            this.txtSource.ReadOnly = readOnly;
            this.txtResult.ReadOnly = readOnly;
            this.txtXsltTemplate.ReadOnly = readOnly;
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
            this.tlpMain = new TableLayoutPanel { Name = "tlpMain", AccessibleName = "tlpMain", Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 3 };
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpMain.RowStyles.Add(new RowStyle());
            this.tlpMain.RowStyles.Add(new RowStyle());
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.txtSource = new TextBox { Name = "txtSource", AccessibleName = "txtSource", Dock = DockStyle.Fill };
            this.txtResult = new TextBox { Name = "txtResult", AccessibleName = "txtResult", Dock = DockStyle.Fill };
            this.txtXsltTemplate = new TextBox { Name = "txtXsltTemplate", AccessibleName = "txtXsltTemplate", Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, BackColor = System.Drawing.Color.White };
            this.tlpMain.Controls.Add(new Label { AutoSize = true, Anchor = AnchorStyles.Right, Text = "Source XML String:" }, 0, 0);
            this.tlpMain.Controls.Add(this.txtSource, 1, 0);
            this.tlpMain.Controls.Add(new Label { AutoSize = true, Anchor = AnchorStyles.Right, Text = "Result:" }, 0, 1);
            this.tlpMain.Controls.Add(this.txtResult, 1, 1);
            this.tlpMain.Controls.Add(new Label { AutoSize = true, Anchor = AnchorStyles.Top | AnchorStyles.Right, Text = "XSLT Template:" }, 0, 2);
            this.tlpMain.Controls.Add(this.txtXsltTemplate, 1, 2);
            this.AccessibleName = "XSLTStepControl";
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpMain);
            this.Name = "XSLTStepControl";
            this.Size = new System.Drawing.Size(400, 260);
        }
        #endregion
    }
}
