/*
 * A WinForms control that shows and edits a rule builder model through a field text box, a
 * condition drop-down and a grid of values. The constructor builds the controls, fills the
 * drop-down from ConditionTypeUtil.GetKVPs and registers the control with the presenter. Assigning
 * Rule drops the old bindings, binds the controls to the new model and applies its ReadOnly flag.
 * Disposing clears the bindings and unregisters from the presenter.
 */
namespace Almevan.Connectors.Mirth.UI
{
    using System.Windows.Forms;
    using Almevan.Connectors.Mirth.UI.Presentation;
    using Almevan.Shared.UI;

    /// <summary>
    /// Shows a rule made with Mirth's rule builder: the field, the condition and the values it is tested against.
    /// </summary>
    public class RuleBuilderControl : BaseControl, IRuleBuilderControlView
    {
        #region Fields
        private RuleBuilderControlPresenter _presenter;
        private RuleRuleBuilderModel _rule;
        private Label lblField;
        private TextBox txtField;
        private Label lblCondition;
        private ComboBox cboCondition;
        private Label lblValues;
        private DataGridView grdValues;
        #endregion

        #region Constructor
        public RuleBuilderControl(RuleBuilderControlPresenter presenter)
        {
            this.InitializeComponent();
            // The drop-down shows each pair's Key and uses its Value as SelectedValue, which the
            // condition binding in ResetAllBindings reads and writes.
            this.cboCondition.DisplayMember = "Key";
            this.cboCondition.ValueMember = "Value";
            this.cboCondition.DataSource = ConditionTypeUtil.GetKVPs();
            this._presenter = presenter;
            this._presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }
        #endregion Constructor

        #region Properties
        public RuleRuleBuilderModel Rule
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
        #endregion Properties

        #region Binding
        private void ClearAllBindings()
        {
            this.txtField.DataBindings.Clear();
            this.cboCondition.DataBindings.Clear();
            this.grdValues.DataSource = null;
        }

        private void ResetAllBindings()
        {
            // Old bindings are cleared first, because adding a second binding for the same control
            // property would throw.
            this.ClearAllBindings();

            if (this.Rule != null)
            {
                // The field is pushed to the model when the text box validates, usually when focus
                // leaves it, while a condition choice is pushed as soon as it changes.
                this.txtField.DataBindings.Add("Text", this.Rule, RuleRuleBuilderModel.PROPERTY_FIELD, false, DataSourceUpdateMode.OnValidation, null);
                this.cboCondition.DataBindings.Add("SelectedValue", this.Rule, RuleRuleBuilderModel.PROPERTY_CONDITION_TYPE, false, DataSourceUpdateMode.OnPropertyChanged, null);
                this.grdValues.DataSource = this.Rule.Values;
                this.txtField.ReadOnly = this.Rule.ReadOnly;
                // ComboBox has no ReadOnly property, so a read-only rule disables the drop-down
                // instead.
                this.cboCondition.Enabled = !this.Rule.ReadOnly;
                this.grdValues.ReadOnly = this.Rule.ReadOnly;
            }
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Bindings are cleared and the presenter is detached only on an explicit Dispose,
                // before the base class releases the controls.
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
            this.lblField = new System.Windows.Forms.Label();
            this.txtField = new System.Windows.Forms.TextBox();
            this.lblCondition = new System.Windows.Forms.Label();
            this.cboCondition = new System.Windows.Forms.ComboBox();
            this.lblValues = new System.Windows.Forms.Label();
            this.grdValues = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.grdValues)).BeginInit();
            this.SuspendLayout();
            // 
            // lblField
            // 
            this.lblField.AccessibleName = "lblField";
            this.lblField.AutoSize = true;
            this.lblField.Location = new System.Drawing.Point(3, 6);
            this.lblField.Name = "lblField";
            this.lblField.Text = "Field:";
            // 
            // txtField
            // 
            this.txtField.AccessibleName = "txtField";
            this.txtField.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtField.Location = new System.Drawing.Point(71, 3);
            this.txtField.Name = "txtField";
            this.txtField.Size = new System.Drawing.Size(326, 20);
            this.txtField.TabIndex = 1;
            // 
            // lblCondition
            // 
            this.lblCondition.AccessibleName = "lblCondition";
            this.lblCondition.AutoSize = true;
            this.lblCondition.Location = new System.Drawing.Point(3, 33);
            this.lblCondition.Name = "lblCondition";
            this.lblCondition.Text = "Condition:";
            // 
            // cboCondition
            // 
            this.cboCondition.AccessibleName = "cboCondition";
            this.cboCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCondition.Location = new System.Drawing.Point(71, 30);
            this.cboCondition.Name = "cboCondition";
            this.cboCondition.Size = new System.Drawing.Size(160, 21);
            this.cboCondition.TabIndex = 3;
            // 
            // lblValues
            // 
            this.lblValues.AccessibleName = "lblValues";
            this.lblValues.AutoSize = true;
            this.lblValues.Location = new System.Drawing.Point(3, 60);
            this.lblValues.Name = "lblValues";
            this.lblValues.Text = "Values:";
            // 
            // grdValues
            // 
            this.grdValues.AccessibleName = "grdValues";
            this.grdValues.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdValues.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grdValues.BackgroundColor = System.Drawing.Color.White;
            this.grdValues.Location = new System.Drawing.Point(71, 57);
            this.grdValues.Name = "grdValues";
            this.grdValues.RowHeadersVisible = false;
            this.grdValues.Size = new System.Drawing.Size(326, 140);
            this.grdValues.TabIndex = 5;
            // 
            // RuleBuilderControl
            // 
            this.AccessibleName = "RuleBuilderControl";
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblField);
            this.Controls.Add(this.txtField);
            this.Controls.Add(this.lblCondition);
            this.Controls.Add(this.cboCondition);
            this.Controls.Add(this.lblValues);
            this.Controls.Add(this.grdValues);
            this.Name = "RuleBuilderControl";
            this.Size = new System.Drawing.Size(400, 200);
            ((System.ComponentModel.ISupportInitialize)(this.grdValues)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
