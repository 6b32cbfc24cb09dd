using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace Almevan.Conformance.Shared
{
    public partial class HL7FieldValidationRuleControl : BaseControl, IHL7FieldValidationRuleControlView
    {
        private const string COLUMN_ENABLED = "Enabled";
        private const string COLUMN_OPENING_PARENTHESES = "OpeningParentheses";
        private const string COLUMN_ISTYPE = "IsType";
        private const string COLUMN_OPERATOR = "OperationType";
        private const string COLUMN_CRITERIA = "Criteria";
        private const string COLUMN_OPERATOR_TYPE = "OperatorType";
        private const string COLUMN_CLOSING_PARENTHESES = "ClosingParentheses";
        private const string COLUMN_DESCRIPTION = "Description";

        #region Class Fields

        private HL7FieldValidationRuleControlPresenter _presenter;
        private HL7FieldValidationRuleModel _hl7FieldValidationRule;
        private BasicAdvancedMode _basicAdvancedMode;

        #endregion

        #region Public Events

        public event EventHandler<System.ComponentModel.PropertyChangedEventArgs> HL7FieldValidationRule_PropertyChanged;

        public event EventHandler<GridViewActionsNeededEventArgs> ValidationRules_Actions_Needed;

        public event EventHandler<System.EventArgs> AddValidationRule_Clicked;

        public event EventHandler<CheckAllClickedEventArgs> CheckValidationRules_Clicked;

        public event EventHandler<System.EventArgs> DeleteValidationRules_Clicked;

        public event EventHandler<ObjectEventArgs> DeleteValidationRule_Clicked; 

        #endregion

        #region Constructor

        public HL7FieldValidationRuleControl(HL7FieldValidationRuleControlPresenter presenter)
        {
            this._presenter = presenter;

            this.InitializeComponent();

            this.InitializeDisplay();

            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Destructor

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    grdValidationRules.Actions_Needed -= grdValidationRules_Actions_Needed;
                    grdValidationRules.AddClick -= grdValidationRules_AddClick;
                    grdValidationRules.CellBeginEdit -= grdValidationRules_CellBeginEdit;
                    grdValidationRules.CellEndEdit -= grdValidationRules_CellEndEdit;
                    grdValidationRules.CheckAll_Clicked -= grdValidationRules_CheckAll_Clicked;
                    grdValidationRules.DeleteAll_Clicked -= grdValidationRules_DeleteAll_Clicked;
                    grdValidationRules.DeleteClick -= grdValidationRules_DeleteClick;
                    grdValidationRules.EditorRequired -= grdValidationRules_EditorRequired;

                    ClearHL7FieldValidationRuleBindings();

                    if (_hl7FieldValidationRule != null)
                    {
                        _hl7FieldValidationRule.PropertyChanged -= hl7FieldValidationRule_PropertyChanged;
                    }

                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch
                {
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Event Handlers

        private void hl7FieldValidationRule_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnHL7FieldValidationRule_PropertyChanged(sender, e);
        }

        private void grdValidationRules_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            OnValidationRules_Actions_Needed(e);
        }

        private void grdValidationRules_AddClick(object sender, System.EventArgs e)
        {
            OnAddValidationRule_Clicked(e);
        }

        /// <summary>
        /// Handle the CellBeginEdit event for the grdValidationRules object.
        /// </summary>
        private void grdValidationRules_CellBeginEdit(object sender, GridViewCellCancelEventArgs e)
        {
            try
            {
                // Disable the Operator Type value of the first validation rule.
                var entry = e.Row.DataBoundItem as HL7FieldValidationRuleEntryModel;
                if (entry != null && e.Column.Name == COLUMN_OPERATOR_TYPE)
                {
                    e.Cancel = HL7FieldValidationRule.Entries.IndexOf(entry) == 0;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Handle the CellEndEdit event for the grdValidationRules object.
        /// </summary>
        private void grdValidationRules_CellEndEdit(object sender, GridViewCellEventArgs e)
        {
            try
            {
                /*
                  The "auto commit" is set to false in order to enable or disable it when the Criteria editor is opened
                  or closed. Once the editor is closed, we need to set it to its initial value which is "true".
                */   
                this.grdValidationRules.CellEndEdit -= this.grdValidationRules_CellEndEdit;
                this.grdValidationRules.AutoCommitOnValueChanged = true;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void grdValidationRules_CheckAll_Clicked(object sender, CheckAllClickedEventArgs e)
        {
            OnCheckValidationRules_Clicked(e);
        }

        private void grdValidationRules_DeleteAll_Clicked(object sender, System.EventArgs e)
        {
            OnDeleteValidationRules_Clicked(e);
        }

        /// <summary>
        /// Handle the cell/row deletion event. 
        /// </summary>
        /// <param name="sender">Object which fired the event.</param>
        /// <param name="e">GridViewCellEventArgs object which includes the cell which
        /// triggered the event.</param>
        private void grdValidationRules_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            var hl7FieldValidationRuleEntryModel = e.Row != null ? e.Row.DataBoundItem : null;
            //Notify the listeners that the validation rule must be deleted.
            onDeleteValidationRule_Clicked(new ObjectEventArgs(hl7FieldValidationRuleEntryModel));
        }
        
        /// <summary>
        /// Assigns the dropdown editor to the Criteria cell
        /// </summary>
        private void grdValidationRules_EditorRequired(object sender, EditorRequiredEventArgs e)
        {
            try
            {
                if (HL7FieldValidationRule.SpecificationDefinition != null)
                {
                    GridDataCellElement currentCell = grdValidationRules.CurrentCell;
                    GridViewRowInfo row = currentCell?.RowInfo;
                    GridViewColumn cellInfo = currentCell?.ColumnInfo;

                    var currentRule = row?.DataBoundItem as HL7FieldValidationRuleEntryModel;
                    var cellColumnName = cellInfo?.Name ?? string.Empty;

                    // Check if the current cell belongs to the Criteria column and if the Criteria editor was requested. 
                    if (currentRule != null && COLUMN_CRITERIA == cellColumnName &&
                        currentRule.OperationType == FilterOperationType.Like)
                    {
                        /*
                          To prevent the grid from auto commiting the edit request by itself,
                          we need to disable this feature by setting the 'AutoCommitOnValueChanged' value to false.
                          This will now require us to manually commit the changes to the datamodel.
                        */
                        this.grdValidationRules.CellEndEdit -= this.grdValidationRules_CellEndEdit;
                        this.grdValidationRules.CellEndEdit += this.grdValidationRules_CellEndEdit;
                        this.grdValidationRules.AutoCommitOnValueChanged = false;

                        // Retrieve HL7 table names and paths from the specificationDefinition model
                        // Display them in the dropdown list along with the table ids.
                        var editor = new CxDropDownListEditor { DropDownStyle = RadDropDownStyle.DropDownList };
                        RadDropDownListEditorElement listEditor = editor.EditorElement as RadDropDownListEditorElement;

                        if (listEditor != null)
                        {
                            listEditor.DefaultItemsCountInDropDown = 15;
                            listEditor.DisplayMember = "Key";
                            listEditor.ValueMember = "Value";
                            listEditor.DataSource =
                                HL7FieldValidationRule.SpecificationDefinition.Tables.Values.Select(
                                    entry => new KeyValuePair<string, string>(entry.LongName, entry.Id)).OrderBy
                                (entry => entry.Key);
                        }
                        e.Editor = editor;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region Public Properties

        public HL7FieldValidationRuleModel HL7FieldValidationRule
        {
            get
            {
                return _hl7FieldValidationRule;
            }
            set
            {
                if (_hl7FieldValidationRule != null)
                {
                    _hl7FieldValidationRule.PropertyChanged -= hl7FieldValidationRule_PropertyChanged;
                }

                _hl7FieldValidationRule = value;

                //  Reset Bindings for the new validation rule
                ResetHL7FieldValidationRuleBindings();

                if (_hl7FieldValidationRule != null)
                {
                    _hl7FieldValidationRule.PropertyChanged += hl7FieldValidationRule_PropertyChanged;
                }
            }
        }

        public BasicAdvancedMode BasicAdvancedMode
        {
            get { return _basicAdvancedMode; }
            set
            {
                _basicAdvancedMode = value;

                var isAdvancedMode = value == BasicAdvancedMode.Advanced;

                using (grdValidationRules.DeferRefresh())
                {
                    // If advanced mode, then allow re-ordering by drag and drop.
                    grdValidationRules.AllowBoundModeRowReorder = isAdvancedMode;

                    // If advanced mode, then display the advanced columns of the grid view.
                    grdValidationRules.Columns[COLUMN_OPERATOR_TYPE].IsVisible = isAdvancedMode;
                    grdValidationRules.Columns[COLUMN_OPENING_PARENTHESES].IsVisible = isAdvancedMode;
                    grdValidationRules.Columns[COLUMN_CLOSING_PARENTHESES].IsVisible = isAdvancedMode;
                    grdValidationRules.Columns[COLUMN_DESCRIPTION].IsVisible = isAdvancedMode;
                }
            }
        }

        #endregion

        #region IHL7FieldValidationRuleControlView implementation
        public CriteriaEditorPresenter ShowCriteriaEditor(CriteriaEditorModel data)
        {
            return NavigationManager.Instance.ShowCriteriaEditor(this.TopForm, data);
        } 
        #endregion

        #region Public Event Methods

        protected void OnHL7FieldValidationRule_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (HL7FieldValidationRule_PropertyChanged != null)
            {
                HL7FieldValidationRule_PropertyChanged(sender, e);
            }
        }

        protected void OnValidationRules_Actions_Needed(GridViewActionsNeededEventArgs e)
        {
            if (ValidationRules_Actions_Needed != null)
            {
                ValidationRules_Actions_Needed(this, e);
            }
        }

        protected void OnAddValidationRule_Clicked(System.EventArgs e)
        {
            if (AddValidationRule_Clicked != null)
            {
                AddValidationRule_Clicked(this, e);
            }
        }

        protected void OnCheckValidationRules_Clicked(CheckAllClickedEventArgs e)
        {
            if (CheckValidationRules_Clicked != null)
            {
                CheckValidationRules_Clicked(this, e);
            }
        }

        protected void OnDeleteValidationRules_Clicked(System.EventArgs e)
        {
            if (DeleteValidationRules_Clicked != null)
            {
                DeleteValidationRules_Clicked(this, e);
            }
        }

        /// <summary>
        /// Raises the DeleteValidationRule_Clicked event.
        /// </summary>
        /// <param name="e">Arguments holding the validation rule to delete.</param>
        protected void onDeleteValidationRule_Clicked(ObjectEventArgs e)
        {
            if (DeleteValidationRule_Clicked != null)
            {
                DeleteValidationRule_Clicked(this, e);
            }
        }

        #endregion

        #region private

        /// <summary>
        /// Initialize the display of the component
        /// </summary>
        private void InitializeDisplay()
        {
            // NB: in basic mode, it'll only show the basic columns
            BasicAdvancedMode = BasicAdvancedMode.Basic;

            // Setup the Is and Operation columns with purely UI stuff. 
            var column = grdValidationRules.Columns[COLUMN_ISTYPE] as GridViewComboBoxColumn;
            if (column != null)
            {
                column.DisplayMember = "Key";
                column.ValueMember = "Value";
                column.DataSource = FilterIsTypeUtil.GetKeyValuePairs();
            }

            column = grdValidationRules.Columns[COLUMN_OPERATOR] as GridViewComboBoxColumn;
            if (column != null)
            {
                column.DisplayMember = "Key";
                column.ValueMember = "Value";
                column.DataSource = FilterOperationTypeUtil.GetKeyValuePairs();
            }

            column = grdValidationRules.Columns[COLUMN_OPERATOR_TYPE] as GridViewComboBoxColumn;
            if (column != null)
            {
                column.DisplayMember = "Key";
                column.ValueMember = "Value";
                // The operator for the first rule must be None, and displayed as empty.
                column.DataSource = OperatorTypeUtil.GetKeyValuePairsExcept(OperatorType.None);
            }
        }

        /// <summary>
        /// Clears the DataSource of each control which has been bound to databindings.
        /// This is intended to be called before Disposing of the user control
        /// when the whole HL7FieldValidationRule is being removed.
        /// </summary>
        private void ClearHL7FieldValidationRuleBindings()
        {
            grdValidationRules.DataSource = null;
        }

        /// <summary>
        /// This method resets the databining to the Entries list of the HL7FieldValidationRule.
        /// </summary>
        private void ResetHL7FieldValidationRuleBindings()
        {
            ClearHL7FieldValidationRuleBindings();

            if (HL7FieldValidationRule != null)
            {
                grdValidationRules.DataSource = new BindingSource
                {
                    DataSource = HL7FieldValidationRule.Entries
                };
            }
        }

        #endregion

    }
}
