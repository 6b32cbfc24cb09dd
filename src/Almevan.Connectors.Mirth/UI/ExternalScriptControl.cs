/*
 * Shows one path in a text box, bound to the script path property of either a filter rule or a
 * transformer step model. Assigning Rule or Step clears the box's binding and rebinds to whichever
 * models are set, copying that model's ReadOnly flag onto the box. The presenter receives the view
 * once the controls exist, and disposing clears the binding and unregisters from the presenter.
 */
namespace Almevan.Connectors.Mirth.UI
{
    using System.Windows.Forms;
    using Almevan.Connectors.Mirth.UI.Presentation;
    using Almevan.Shared.UI;

    /// <summary>
    /// Shows the external script (the path of the script file Mirth runs) of a filter rule or a transformer step.
    /// </summary>
    public class ExternalScriptControl : BaseControl, IExternalScriptControlView
    {
        #region Fields
        private ExternalScriptControlPresenter _presenter;
        private RuleExternalScriptModel _rule;
        private StepExternalScriptModel _step;
        private Label lblScriptPath;
        private TextBox txtScriptPath;
        #endregion

        #region Constructor
        public ExternalScriptControl(ExternalScriptControlPresenter presenter)
        {
            this.InitializeComponent();
            this._presenter = presenter;
            this._presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }
        #endregion Constructor

        #region Properties
        public RuleExternalScriptModel Rule
        {
            get
            {
                return this._rule;
            }
            set
            {
                // Null is allowed; the box is then left unbound unless Step is set.
                this._rule = value;

                this.ResetAllBindings();
            }
        }

        public StepExternalScriptModel Step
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
            this.txtScriptPath.DataBindings.Clear();
        }

        private void ResetAllBindings()
        {
            this.ClearAllBindings();

            if (this.Rule != null)
            {
                // Typed text is written back to the model only when the box validates, not on each
                // keystroke, and formatting is off.
                this.txtScriptPath.DataBindings.Add("Text", this.Rule, RuleExternalScriptModel.PROPERTY_VARIABLE, false, DataSourceUpdateMode.OnValidation, null);
                // ReadOnly is copied once at binding time; a later change of the model's flag is
                // not followed until Rule or Step is assigned again.
                this.txtScriptPath.ReadOnly = this.Rule.ReadOnly;
            }

            if (this.Step != null)
            {
                this.txtScriptPath.DataBindings.Add("Text", this.Step, StepExternalScriptModel.PROPERTY_VARIABLE, false, DataSourceUpdateMode.OnValidation, null);
                this.txtScriptPath.ReadOnly = this.Step.ReadOnly;
            }
        }
        #endregion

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
            this.lblScriptPath = new System.Windows.Forms.Label();
            this.txtScriptPath = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblScriptPath
            // 
            this.lblScriptPath.AccessibleName = "lblScriptPath";
            this.lblScriptPath.AutoSize = true;
            this.lblScriptPath.Location = new System.Drawing.Point(3, 6);
            this.lblScriptPath.Name = "lblScriptPath";
            this.lblScriptPath.Size = new System.Drawing.Size(62, 13);
            this.lblScriptPath.TabIndex = 0;
            this.lblScriptPath.Text = "Script Path:";
            // 
            // txtScriptPath
            // 
            this.txtScriptPath.AccessibleName = "txtScriptPath";
            this.txtScriptPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtScriptPath.Location = new System.Drawing.Point(71, 3);
            this.txtScriptPath.Name = "txtScriptPath";
            this.txtScriptPath.Size = new System.Drawing.Size(326, 20);
            this.txtScriptPath.TabIndex = 1;
            // 
            // ExternalScriptControl
            // 
            this.AccessibleName = "ExternalScriptControl";
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblScriptPath);
            this.Controls.Add(this.txtScriptPath);
            this.Name = "ExternalScriptControl";
            this.Size = new System.Drawing.Size(400, 30);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
