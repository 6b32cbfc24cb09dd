/*
 * Shows a filter's rules in a grid, reports which rule is selected, and hosts one rule editor in a
 * side panel. The presenter passed to the constructor registers this control as its view, and
 * Dispose unregisters it. Setting Filter rebinds the grid to the filter's Rules and applies its
 * read-only flag. Selecting a row raises SelectedRuleChanged with the current rule. The combo
 * columns are set up on the first Load only, and the navigation methods hand this control to
 * NavigationManager to open the matching editor.
 */
namespace Almevan.Connectors.Mirth.UI
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Almevan.Connectors.Mirth.UI.Presentation;
    using Almevan.Shared;
    using Almevan.Shared.UI;
    using Almevan.Shared.Util;
    using OperatorTypeUtil = Almevan.Connectors.Mirth.UI.Presentation.OperatorTypeUtil;
  

    public partial class FilterControl : GenericDialogControl, IFilterControlView
    {
        #region Fields
        private FilterControlPresenter _presenter;
        private FilterModel _filter;
        #endregion

        #region Events
        public event EventHandler<ObjectEventArgs> SelectedRuleChanged;
        #endregion

        #region Constructors
        public FilterControl(FilterControlPresenter presenter)
        {
            this.InitializeComponent();
            this._presenter = presenter;
            // The view is registered with the presenter as soon as the control is built, along
            // with the resource manager.
            this._presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }
        #endregion

        #region Template Pattern Override
        private void FilterControl_Load(object sender, EventArgs e)
        {
            try
            {
                // Removing the handler before initializing means the combo columns are set up
                // once, even if Load is raised again. Any exception is logged rather than escaping
                // the event handler.
                this.Load -= this.FilterControl_Load;
                this.InitializeDisplay();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        #endregion

        #region Properties
        public FilterModel Filter
        {
            get
            {
                return this._filter;
            }
            set
            {
                this._filter = value;

                // Every assignment rebuilds the grid binding. Assigning null leaves the grid empty
                // and keeps the previous read-only setting.
                this.ResetAllBindings();
            }
        }

        public RuleModel SelectedRule
        {
            // Returns null when no row is current or the bound item is not a RuleModel.
            get { return this.grdFilters.GetCurrentDataBoundItem() as RuleModel; }
            set { this.grdFilters.SetCurrentDataboundItem(value); }
        }
        #endregion Properties

        #region UI
        private void grdFilters_RowSelectionChanged(object sender, Almevan.Shared.UI.Presentation.RowSelectionChangedEventArgs e)
        {
            try
            {
                // Passing this control as the sender lets listeners read the rule from the event
                // args without querying the grid.
                this.OnSelectedRuleChanged(this, new ObjectEventArgs(this.SelectedRule));
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        #endregion UI

        #region Navigation
        public JavascriptControlPresenter ShowJavascriptControl()
        {
            return NavigationManager.Instance.ShowJavascriptControl(this);
        }

        public ExternalScriptControlPresenter ShowShowExternalScriptControl()
        {
            return NavigationManager.Instance.ShowExternalScriptControl(this);
        }

        public RuleBuilderControlPresenter ShowRuleBuilderControl()
        {
            return NavigationManager.Instance.ShowRuleBuilderControl(this);
        }

        internal void AddRuleControl(Control newControl)
        {
            // The old editors are disposed before Clear because Clear only detaches controls from
            // the panel and does not dispose them.
            foreach (Control control in this.panRule.Controls)
            {
                control.Dispose();
            }

            this.panRule.Controls.Clear();

            // Fill docking makes the new editor occupy the whole panel, which holds only this one
            // control.
            newControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panRule.Controls.Add(newControl);
        }
        #endregion Navigation
        #region Event Handling
        private void OnSelectedRuleChanged(object sender, ObjectEventArgs e)
        {
            this.SelectedRuleChanged?.Invoke(sender, e);
        }
        #endregion Event Handling

        #region Binding
        private void InitializeDisplay()
        {
            // Setup for a column is skipped if the grid has no column with that name or it is not
            // a combo column. Each pair shows its Key and stores its Value in the rule.
            if (this.grdFilters.Columns["OperatorType"] is Telerik.WinControls.UI.GridViewComboBoxColumn operatorTypeColumn)
            {
                operatorTypeColumn.DisplayMember = "Key";
                operatorTypeColumn.ValueMember = "Value";
                operatorTypeColumn.DataSource = OperatorTypeUtil.GetKVPs();
            }

            if (this.grdFilters.Columns["RuleType"] is Telerik.WinControls.UI.GridViewComboBoxColumn ruleTypeColumn)
            {
                ruleTypeColumn.DisplayMember = "Key";
                ruleTypeColumn.ValueMember = "Value";
                ruleTypeColumn.DataSource = RuleTypeUtil.GetKVPs();
            }
        }

        private void ClearAllBindings()
        {
            this.grdFilters.DataSource = null;
        }

        private void ResetAllBindings()
        {
            this.ClearAllBindings();

            // With no filter, the grid stays unbound after the clear above.
            if (this.Filter != null)
            {
                // A new BindingSource over Rules is created on every reset, so the grid never
                // keeps the previous filter's list.
                this.grdFilters.DataSource = new BindingSource() { DataSource = this.Filter.Rules };
                this.SetReadOnly(this.Filter.ReadOnly);
            }
        }
        #endregion

        #region Controls
        private void SetReadOnly(bool readOnly)
        {
            this.grdFilters.ReadOnly = readOnly; ;
        }
        #endregion Controls

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Null-checked because Dispose can run even if construction failed before the
                // presenter was assigned.
                if (this._presenter != null)
                {
                    this._presenter.UnregisterView();
                }

                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
#pragma warning disable CA2213
            base.Dispose(disposing);
#pragma warning restore CA2213
        }
        #endregion Dispose
    }
}
