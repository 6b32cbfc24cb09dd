/*
 * Edits an XSLT step through three text fields bound to the step model: the source, the result,
 * and a multiline, unwrapped XSLT template that fills the remaining height.
 */
namespace Almevan.Connectors.Mirth.UI
{
    using System.Windows.Forms;
    using Almevan.Connectors.Mirth.UI.Presentation;

    /// <summary>
    /// Shows an XSLT step of a transformer: the source it transforms, the variable that takes the result and the XSLT template.
    /// </summary>
    public class XSLTStepControl : StepControl<StepXSLTStepModel>, IXSLTStepControlView
    {
        #region Fields
        private XSLTStepControlPresenter _presenter;
        private TextBox txtSource;
        private TextBox txtResult;
        private TextBox txtXsltTemplate;
        #endregion

        #region Constructor
        public XSLTStepControl(XSLTStepControlPresenter presenter)
        {
            // The rows are built before registration; Step is still unset at this point, so no
            // binding exists yet.
            this.InitializeComponent();
            this._presenter = presenter;
            this._presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }
        #endregion Constructor

        #region Binding
        /// <summary>
        /// The base class calls this each time Step is set to a non-null model; each field's Text
        /// is bound to the model property named by the constant.
        /// </summary>
        protected override void AddBindings()
        {
            this.Bind(this.txtSource, "Text", StepXSLTStepModel.PROPERTY_SOURCE);
            this.Bind(this.txtResult, "Text", StepXSLTStepModel.PROPERTY_RESULT);
            this.Bind(this.txtXsltTemplate, "Text", StepXSLTStepModel.PROPERTY_XSLT_TEMPLATE);
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Called from the base class's Dispose.
        /// </summary>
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
            this.txtSource = new TextBox { Name = "txtSource", AccessibleName = "txtSource", Dock = DockStyle.Fill };
            this.txtResult = new TextBox { Name = "txtResult", AccessibleName = "txtResult", Dock = DockStyle.Fill };
            this.txtXsltTemplate = new TextBox { Name = "txtXsltTemplate", AccessibleName = "txtXsltTemplate", Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, BackColor = System.Drawing.Color.White };
            this.AddRow("Source XML String:", this.txtSource);
            this.AddRow("Result:", this.txtResult);
            this.AddFillRow("XSLT Template:", this.txtXsltTemplate);
            this.AccessibleName = "XSLTStepControl";
            this.Name = "XSLTStepControl";
        }
        #endregion
    }
}
