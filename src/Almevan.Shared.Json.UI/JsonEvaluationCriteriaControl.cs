/*
 * Hosts a Telerik grid for viewing and editing the Criteria list of a JSON evaluation criteria
 * model. The constructor builds the designer components, sets up the combo box columns and then
 * registers with the presenter. Assigning Data rebinds the grid to that model's Criteria list. The
 * add and delete-all handlers change that same list directly. Every handler logs its exceptions
 * instead of letting them propagate. Dispose unbinds the grid and unregisters from the presenter.
 */
using System;
using Almevan.Shared.Json.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Telerik.WinControls.UI;

namespace Almevan.Shared.Json.UI
{
    public partial class JsonEvaluationCriteriaControl : BaseControl, IJsonEvaluationCriteriaControlView
    {
        private readonly JsonEvaluationCriteriaControlPresenter _presenter;
        /// <summary>
        /// Stays null until Data is assigned, so adding or clearing before then throws, and the
        /// exception is only logged.
        /// </summary>
        private JsonEvaluationCriteriaModel _data;

        public event EventHandler<GridViewActionsNeededEventArgs> Actions_Needed;


        /// <summary>
        /// InitializeDisplay needs the columns that InitializeComponent creates, and registering
        /// last hands the presenter a fully set-up view.
        /// </summary>
        public JsonEvaluationCriteriaControl(JsonEvaluationCriteriaControlPresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();
            InitializeDisplay();

            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }


        #region Event Handlers

        private void grdCriteria_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            try
            {
                // Re-raises the grid's event to this control's subscribers with the grid as
                // sender, and logs any exception a subscriber throws.
                Actions_Needed?.Invoke(sender, e);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void grdCriteria_AddClick(object sender, EventArgs e)
        {
            try
            {
                // A new row starts enabled, with an empty path and the Equals operation.
                _data.Criteria.Add(new JsonEvaluationCriterionModel
                {
                    Enabled = true,
                    Path = string.Empty,
                    OperationType = FilterOperationType.Equals
                });
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void grdCriteria_DeleteAll_Clicked(object sender, EventArgs e)
        {
            try
            {
                var title = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "ttlJsonEvaluationControlDeleteAllCriteria");
                var text = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblJsonEvaluationControlDeleteAllCriteria");
                // The list is cleared only when the user answers Yes.
                if (ShowQuestion(new QuestionMessage(title, text, MessageBoxButton.YesNo)) == System.Windows.Forms.DialogResult.Yes)
                {
                    _data.Criteria.Clear();
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        #endregion

        #region IJsonEvaluationCriteriaControlView

        public JsonEvaluationCriteriaModel Data
        {
            get { return _data; }
            set
            {
                // A null value makes ResetDataBindings fail on _data.Criteria after the old
                // binding is cleared, so the grid is left unbound.
                _data = value;
                ResetDataBindings();
            }
        }

        public bool ReadOnly
        {
            get
            {
                return grdCriteria.ReadOnly;
            }
            set
            {
                grdCriteria.ReadOnly = value;
            }
        }

        #endregion

        #region Private Methods

        private void InitializeDisplay()
        {
            try
            {
                // A column that is missing or is not a combo box column is skipped; otherwise it
                // shows each pair's Key and stores its Value.
                var grdColumn = grdCriteria.Columns["IsType"] as GridViewComboBoxColumn;
                if (grdColumn != null)
                {
                    grdColumn.DisplayMember = "Key";
                    grdColumn.ValueMember = "Value";
                    grdColumn.DataSource = FilterIsTypeUtil.GetKeyValuePairs();
                }

                grdColumn = grdCriteria.Columns["OperationType"] as GridViewComboBoxColumn;
                if (grdColumn != null)
                {
                    grdColumn.DisplayMember = "Key";
                    grdColumn.ValueMember = "Value";
                    grdColumn.DataSource = FilterOperationTypeUtil.GetKeyValuePairs();
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void ClearDataBindings()
        {
            try
            {
                grdCriteria.DataSource = null;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void ResetDataBindings()
        {
            try
            {
                ClearDataBindings();

                // The old source is cleared first, and a new BindingSource wraps the list assigned
                // through Data.
                grdCriteria.DataSource = new System.Windows.Forms.BindingSource { DataSource = _data.Criteria };
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region IDisposable Implementation

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unbinds the grid before unregistering from the presenter and disposing the
                // components.
                ClearDataBindings();

                _presenter?.UnregisterView();
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
