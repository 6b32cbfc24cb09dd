/*
 * Shows an editable script in a line-numbered text box bound to either a rule or a step model, and
 * makes the box read-only when the bound model says so. Assigning Rule or Step clears and rebuilds
 * the binding, checking Rule first and then Step. The presenter is registered with this view when
 * the control is built and unregistered, together with the bindings, when it is disposed.
 */
namespace Almevan.Connectors.Mirth.UI
{
    using System.Windows.Forms;
    using Almevan.Connectors.Mirth.UI.Presentation;
    using Almevan.Shared.UI;

    public partial class JavascriptControl : BaseControl, IJavascriptControlView
    {
        #region Fields
        private JavascriptControlPresenter _presenter;
        private RuleJavaScriptModel _rule;
        private StepJavaScriptModel _step;
        #endregion

        #region Constructor
        public JavascriptControl(JavascriptControlPresenter presenter)
        {
            // The child controls must exist before the presenter receives the view.
            this.InitializeComponent();
            this._presenter = presenter;
            this._presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }
        #endregion Constructor

        #region Properties
        public RuleJavaScriptModel Rule
        {
            get
            {
                return this._rule;
            }
            set
            {
                this._rule = value;

                this.ResetAllBindings();
            }
        }

        public StepJavaScriptModel Step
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
            this.txtCode.DataBindings.Clear();
        }

        /// <summary>
        /// Clears first so a reassigned model does not leave its old binding in place; when both
        /// models are null the box is left unbound.
        /// </summary>
        private void ResetAllBindings()
        {
            this.ClearAllBindings();

            if (this.Rule != null)
            {
                // OnValidation writes typed text back to the model only when the box validates,
                // such as when it loses focus, not on every keystroke.
                this.txtCode.DataBindings.Add("Text", this.Rule, RuleJavaScriptModel.PROPERTY_SCRIPT, false, DataSourceUpdateMode.OnValidation, null);
                this.SetReadOnly(this.Rule.ReadOnly);
            }

            if (this.Step != null)
            {
                this.txtCode.DataBindings.Add("Text", this.Step, StepJavaScriptModel.PROPERTY_SCRIPT, false, DataSourceUpdateMode.OnValidation, null);
                this.SetReadOnly(this.Step.ReadOnly);
            }
        }
        #endregion

        #region Controls
        private void SetReadOnly(bool readOnly)
        {
            this.txtCode.TextReadOnly = readOnly;
        }
        #endregion Controls

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dropping the bindings releases the text box's reference to the model.
                this.ClearAllBindings();

                if (this._presenter != null)
                {
                    this._presenter.UnregisterView();
                }

                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion Dispose
    }
}
