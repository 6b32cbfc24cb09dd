/*
 * A WinForms user control acting as a passive view for DataSetValidationControlPresenter. The
 * upper split panel shows a Telerik grid of validation rows bound to a DataSetValidationModel. The
 * lower panel hosts one result control and an optional pager. Every user action (mode links, grid
 * add/delete/check-all, page change) is turned into a public event the presenter listens to, and
 * the presenter pushes state back through the BasicAdvancedMode, ValidationDetail and
 * DataSetValidationDetail setters and AddDataSetControl. The constructor registers the view only
 * after the components are built, and Dispose detaches handlers and unregisters it again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Test.Shared.Presentation;
using Almevan.Test.Shared.Resources;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace Almevan.Test.Shared
{
    public partial class DataSetValidationControl : BaseControl, IDataSetValidationControlView
    {
        #region Constants

        //[BEGIN] Private Constants ####################################################################################

        private const string COLUMN_OPENING_PARENTHESES = "OpeningParentheses";

        /// <summary>
        /// These keys are looked up with grdValidations.Columns[...] by BasicAdvancedMode,
        /// InitializeDisplay and CellBeginEdit, so each used key must equal the Name given to its
        /// column in InitializeComponent. A mismatch makes the indexer find no column and the
        /// lookup fails.
        /// </summary>
        private const string COLUMN_OPERATOR_TYPE = "OperatorType";

        private const string COLUMN_COLUMN_NAME = "ColumnName";

        private const string COLUMN_IS_TYPE = "IsType";

        private const string COLUMN_OPERATION_TYPE = "OperationType";

        private const string COLUMN_CRITERIA = "Criteria";

        private const string COLUMN_CLOSING_PARENTHESES = "ClosingParentheses";

        //[END]   Private Constants ####################################################################################

        #endregion



        #region Private Fields

        //[BEGIN] Private Fields #######################################################################################

        private DataSetValidationControlPresenter _presenter;

        /// <summary>
        /// The model set through ValidationDetail. Its concrete type decides whether
        /// ResetValidationDetailBindings sets up the definition layout (with pager) or the
        /// read-only execution layout.
        /// </summary>
        private BaseValidationDetailModel _validationDetail;

        /// <summary>
        /// The model whose Validations list feeds the grid. While it is non-null, this control is
        /// subscribed to its PropertyChanged, so the setter must unsubscribe before replacing it.
        /// </summary>
        private DataSetValidationModel _dataSetValidationDetail;

        //[END]   Private Fields #######################################################################################

        #endregion



        #region Events

        //[BEGIN] Public Events ########################################################################################

        //DataSetValidationDetail Events 

        public event EventHandler<PropertyChangedEventArgs> DataSetValidationDetail_PropertyChanged;


        //Mode Events

        public event EventHandler<ObjectEventArgs> BasicAdvancedMode_Clicked;


        //GridView Events

        public event EventHandler<GridViewActionsNeededEventArgs> Actions_Needed;
        /// <summary>
        /// The view does nothing on its own for these grid actions; whatever is added, checked or
        /// removed is up to the event's handlers.
        /// </summary>
        public event EventHandler<EventArgs> AddValidation_Clicked;
        public event EventHandler<CheckAllClickedEventArgs> CheckAllValidations_Clicked;
        /// <summary>
        /// The argument wraps the DataBoundItem of the clicked row, which is the item from
        /// DataSetValidationDetail.Validations behind that row.
        /// </summary>
        public event EventHandler<ObjectEventArgs> DeleteValidation_Clicked;
        public event EventHandler<EventArgs> DeleteValidations_Clicked;


        //Paging Events

        public event EventHandler<PageSelectionChangedEventArgs> Results_SelectionChanged;

        //[END]   Public Events ########################################################################################

        #endregion



        #region Constructors


        /// <summary>
        /// Set the Presenter and the Form
        /// </summary>
        public DataSetValidationControl(DataSetValidationControlPresenter presenter)
        {
            // InitializeComponent must run before InitializeDisplay, which looks up the combo
            // columns it creates. RegisterView comes last, so the presenter receives a view whose
            // grid and combo sources already exist.
            _presenter = presenter;

            InitializeComponent();

            InitializeDisplay();

            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion



        #region  Events handling

        private void dataSetValidationDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The original sender (the model) is passed on unchanged, unlike the other triggers,
            // which send this control as sender.
            OnDataSetValidationDetail_PropertyChanged(sender, e);
        }

        private void btnBasicMode_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Clicking a mode link only reports the requested mode; the layout itself changes only
            // when the BasicAdvancedMode setter is called.
            OnBasicAdvancedMode_Clicked(new ObjectEventArgs(BasicAdvancedMode.Basic));
        }

        private void btnAdvancedMode_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnBasicAdvancedMode_Clicked(new ObjectEventArgs(BasicAdvancedMode.Advanced));
        }

        #region Grid

        private void grdValidations_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            OnActions_Needed(e);
        }

        private void grdValidations_AddClick(object sender, EventArgs e)
        {
            OnAddValidation_Clicked(e);
        }

        private void grdValidations_CellBeginEdit(object sender, GridViewCellCancelEventArgs e)
        {
            try
            {
                // Only the operator combo column is affected. For it, Cancel is set false on every
                // row except row 0, so row 0's AND/OR cell can never be edited while e.g. row 2's
                // can. Errors are logged and swallowed, leaving Cancel as it was.
                GridViewComboBoxColumn comboColumn = e.Column as GridViewComboBoxColumn;

                if (   comboColumn != null 
                    && comboColumn.Name == DataSetValidationControl.COLUMN_OPERATOR_TYPE)
                {
                    e.Cancel = e.RowIndex == 0;
                }
            }
            catch (Exception exception)
            {
                ErrorUtil.LogError(exception);
            }
        }

        private void grdValidations_CheckAll_Clicked(object sender, CheckAllClickedEventArgs e)
        {
            OnCheckAllValidations_Clicked(e);
        }

        private void grdValidations_DeleteAll_Clicked(object sender, EventArgs e)
        {
            OnDeleteValidations_Clicked(e);
        }

        private void grdValidations_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            // DataBoundItem is the row's item from the bound Validations list, so handlers get the
            // model object, not the grid row.
            OnDeleteValidation_Clicked(new ObjectEventArgs (e.Row.DataBoundItem));
        }

        private void grdValidations_EditorRequired(object sender, EditorRequiredEventArgs e)
        {
            // The criteria of a data set validation is free text: the grid's default editor is kept for every column.
        }

        #endregion

        #region Paging

        private void pagResults_Page_SelectionChanged(object sender, PageSelectionChangedEventArgs e)
        {
            OnResults_SelectionChanged(e);
        }

        #endregion

        #endregion


        #region IView Implementation

        #region Properties

        /// <summary>
        /// Write-only. Advanced mode shows the Basic link (and hides the Advanced one), allows
        /// bound row reordering and turns filtering, grouping and sorting off. It also shows the
        /// opening-parenthesis, AND/OR and closing-parenthesis columns. Basic mode reverses every
        /// one of these, so row drag-reorder and sorting are never enabled together.
        /// </summary>
        public BasicAdvancedMode BasicAdvancedMode
        {
            set
            {
                bool isAdvancedMode = value == Almevan.Shared.UI.Presentation.BasicAdvancedMode.Advanced;

                btnBasicMode.Visible    = isAdvancedMode;
                btnAdvancedMode.Visible = !isAdvancedMode;


                // DeferRefresh batches the property and column changes so the grid repaints once
                // when the using block ends, not after each assignment.
                using (grdValidations.DeferRefresh())
                {
                    grdValidations.AllowBoundModeRowReorder = isAdvancedMode;
                    grdValidations.EnableFiltering = !isAdvancedMode;
                    grdValidations.EnableGrouping = !isAdvancedMode;
                    grdValidations.EnableSorting = !isAdvancedMode;

                    grdValidations.Columns[COLUMN_OPENING_PARENTHESES].IsVisible = isAdvancedMode;
                    grdValidations.Columns[COLUMN_OPERATOR_TYPE].IsVisible = isAdvancedMode;
                    grdValidations.Columns[COLUMN_CLOSING_PARENTHESES].IsVisible = isAdvancedMode;
                }
            }
        }


        public BaseValidationDetailModel ValidationDetail
        {
            get
            {
                return _validationDetail;
            }
            set
            {
                // Any value, including null, is accepted; the layout work is done in
                // ResetValidationDetailBindings.
                _validationDetail = value;

                ResetValidationDetailBindings();
            }
        }

        public DataSetValidationModel DataSetValidationDetail
        {
            get
            {
                return _dataSetValidationDetail;
            }
            set
            {
                // Unsubscribing the previous model first keeps an old model from still raising
                // DataSetValidationDetail_PropertyChanged through this view after it is replaced.
                if (_dataSetValidationDetail != null)
                {
                    _dataSetValidationDetail.PropertyChanged -= dataSetValidationDetail_PropertyChanged;
                }

                _dataSetValidationDetail = value;

                // The grid is rebound before subscribing, and with a null value the grid is simply
                // left unbound and nothing is subscribed.
                ResetDataSetValidationDetailBindings();

                if (_dataSetValidationDetail != null)
                {
                    _dataSetValidationDetail.PropertyChanged += dataSetValidationDetail_PropertyChanged;
                }
            }
        }

        #endregion



        #region Navigation Methods

        public DataSetControlPresenter ShowDataSetControl()
        {
            // The data set control is shown in relation to this control, while the generator and
            // criteria dialogs below are opened with TopForm as their owner.
            return NavigationManager.Instance.ShowDataSetControl(this);
        }

        public GeneratorsDetailPresenter ShowGeneratorsDetail(GeneratorsDetailModel data, GeneratorModel selectedGenerator, string title)
        {
            return NavigationManager.Instance.ShowGeneratorsDetail(TopForm, data, selectedGenerator, title);
        }

        public TestCriteriaEditorPresenter ShowCriteriaEditor(TestCriteriaEditorModel data)
        {
            return NavigationManager.Instance.ShowCriteriaEditor(TopForm, data);
        }

        #endregion

        #endregion

        internal void AddDataSetControl(DataSetControl newControl)
        {
            // Layout is suspended so removing the old child and docking the new one cause a single
            // layout pass at ResumeLayout.
            panDataSetResults.SuspendLayout();

            // The children are copied with ToList before the loop because disposing a child
            // control removes it from its parent's Controls collection, which would change the
            // collection being enumerated.
            foreach (Control x in panDataSetResults.Controls.OfType<Control>().ToList())
            {
                x.Dispose();
            }
            panDataSetResults.Controls.Clear();

            // Passing null just empties the panel; any non-null control fills it, replacing
            // whatever was there.
            if (newControl != null)
            {
                newControl.Dock = DockStyle.Fill;
                panDataSetResults.Controls.Add(newControl);
            }

            panDataSetResults.ResumeLayout();
        }



        #region Event Trigger

        /// <summary>
        /// Each On... method raises its event only when at least one handler is attached, so the
        /// control works with no presenter handlers as well.
        /// </summary>
        protected void OnDataSetValidationDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (DataSetValidationDetail_PropertyChanged != null)
            {
                DataSetValidationDetail_PropertyChanged(sender, e);
            }
        }



        protected void OnBasicAdvancedMode_Clicked(ObjectEventArgs e)
        {
            if (BasicAdvancedMode_Clicked != null)
            {
                // This control is the sender for every event except the property-changed one.
                BasicAdvancedMode_Clicked(this, e);
            }
        }



        protected void OnActions_Needed(GridViewActionsNeededEventArgs e)
        {
            if (Actions_Needed != null)
            {
                Actions_Needed(this, e);
            }
        }

        protected void OnAddValidation_Clicked(EventArgs e)
        {
            if (AddValidation_Clicked != null)
            {
                AddValidation_Clicked(this, e);
            }
        }

        protected void OnCheckAllValidations_Clicked(CheckAllClickedEventArgs e)
        {
            if (CheckAllValidations_Clicked != null)
            {
                CheckAllValidations_Clicked(this, e);
            }
        }

        protected void OnDeleteValidations_Clicked(EventArgs e)
        {
            if (DeleteValidations_Clicked != null)
            {
                DeleteValidations_Clicked(this, e);
            }
        }

        protected void OnDeleteValidation_Clicked(ObjectEventArgs e)
        {
            if (DeleteValidation_Clicked != null)
            {
                DeleteValidation_Clicked(this, e);
            }
        }



        protected void OnResults_SelectionChanged(PageSelectionChangedEventArgs e)
        {
            if (Results_SelectionChanged != null)
            {
                Results_SelectionChanged(this, e);
            }
        }

        #endregion



        #region Display

        private void InitializeDisplay()
        {
            // The pager starts hidden and is shown only by ResetValidationDetailBindings when a
            // definition has more than one task execution.
            pagResults.Visible = false;

            // Each combo column shows the pair's Key and stores the pair's Value in the bound
            // property. The as-cast means a column of another type is left without a data source
            // instead of failing.
            GridViewComboBoxColumn operatorColumn = grdValidations.Columns[COLUMN_OPERATOR_TYPE] as GridViewComboBoxColumn;
            if (operatorColumn != null)
            {
                operatorColumn.DisplayMember = "Key";
                operatorColumn.ValueMember = "Value";
                operatorColumn.DataSource = OperatorTypeUtil.GetKeyValuePairs().ToList();
            }

            GridViewComboBoxColumn isTypeColumn = grdValidations.Columns[COLUMN_IS_TYPE] as GridViewComboBoxColumn;
            if (isTypeColumn != null)
            {
                isTypeColumn.DisplayMember = "Key";
                isTypeColumn.ValueMember = "Value";
                isTypeColumn.DataSource = FilterIsTypeUtil.GetKeyValuePairs();
            }

            GridViewComboBoxColumn operationColumn = grdValidations.Columns[COLUMN_OPERATION_TYPE] as GridViewComboBoxColumn;
            if (operationColumn != null)
            {
                operationColumn.DisplayMember = "Key";
                operationColumn.ValueMember = "Value";
                operationColumn.DataSource = FilterOperationTypeUtil.GetKeyValuePairs();
            }
        }

        #endregion

        #region Binding methods

        private void ClearValidationDetailBindings()
        {
        }

        private void ResetValidationDetailBindings()
        {
            ClearValidationDetailBindings();

            // Hidden again on every reset, so a previous definition's pager does not remain
            // visible for a new detail.
            pagResults.Visible = false;

            if (this.ValidationDetail is ValidationDefinitionDetailModel)
            {
                // The results title comes from a resource whose key ends in the detail's TaskType,
                // so each task type needs its own resource entry.
                this.panDataSetResults.Text = Almevan.Shared.Util.ResourceUtil.GetResource(Resource.ResourceManager, "lblTestElementType_ValidationDefinitionDetail_ResultTab_" + this.ValidationDetail.TaskType);

                ValidationDefinitionDetailModel detail = (ValidationDefinitionDetailModel)this.ValidationDetail;

                // The pager needs a task definition with more than one execution; for example, 3
                // executions give TotalPage 3 and CurrentPage 3, so the newest page (the last) is
                // selected.
                if (detail.TaskDefinition != null && detail.TaskDefinition.ContainsTaskExecution 
                    && detail.TaskDefinition.TaskExecutions.Count > 1)
                {
                    // The handler is detached while TotalPage and CurrentPage are set, so this
                    // programmatic page change is not reported to the presenter as
                    // Results_SelectionChanged.
                    this.pagResults.Page_SelectionChanged -= this.pagResults_Page_SelectionChanged;

                    pagResults.Visible = true;

                    pagResults.TotalPage   = detail.TaskDefinition.TaskExecutions.Count;
                    pagResults.CurrentPage = detail.TaskDefinition.TaskExecutions.Count;

                    this.pagResults.Page_SelectionChanged += this.pagResults_Page_SelectionChanged;
                }
            }
            else if (this.ValidationDetail is ValidationExecutionDetailModel)
            {
                // For execution details, the validations panel is collapsed when there are no
                // active data set validations. The mode links are hidden and the grid is made
                // read-only. Any other type, or null, only hides the pager.
                this.sptMain.Panel1Collapsed      = !this.ValidationDetail.ContainsActiveDataSetValidations;
                this.panBasicAdvancedMode.Visible = false;
                this.grdValidations.ReadOnly      = true;
                
                this.panDataSetResults.Text = Almevan.Shared.Util.ResourceUtil.GetResource(Resource.ResourceManager, "lblTestElementType_ValidationExecutionDetail_ResultTab_" + this.ValidationDetail.TaskType);
            }
        }



        private void ClearDataSetValidationDetailBindings()
        {
            grdValidations.DataSource = null;
        }

        private void ResetDataSetValidationDetailBindings()
        {
            ClearDataSetValidationDetailBindings();

            if (this.DataSetValidationDetail != null)
            {
                // The Validations list is wrapped in a new BindingSource on each reset; the grid
                // columns bind to its items through their FieldName values.
                grdValidations.DataSource = new BindingSource { DataSource = this.DataSetValidationDetail.Validations };
            }
        }

        #endregion



        #region Component Designer generated code



        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The try block detaches every designer-wired handler, the model's PropertyChanged and
            // the presenter registration. Any exception there is swallowed so that components and
            // the base class are still disposed.
            if (disposing)
            {
                try
                {
                    ClearValidationDetailBindings();
                    ClearDataSetValidationDetailBindings();

                    this.btnBasicMode.LinkClicked                        -= btnBasicMode_LinkClicked;
                    this.btnAdvancedMode.LinkClicked                     -= btnAdvancedMode_LinkClicked;
                    this.grdValidations.Actions_Needed                   -= grdValidations_Actions_Needed;
                    this.grdValidations.AddClick                         -= grdValidations_AddClick;
                    this.grdValidations.CellBeginEdit                    -= grdValidations_CellBeginEdit;
                    this.grdValidations.CheckAll_Clicked                 -= grdValidations_CheckAll_Clicked;
                    this.grdValidations.DeleteAll_Clicked                -= grdValidations_DeleteAll_Clicked;
                    this.grdValidations.DeleteClick                      -= grdValidations_DeleteClick;
                    this.grdValidations.EditorRequired                   -= grdValidations_EditorRequired;
                    this.pagResults.Page_SelectionChanged                -= pagResults_Page_SelectionChanged;

                    if (_dataSetValidationDetail != null)
                    {
                        _dataSetValidationDetail.PropertyChanged -= dataSetValidationDetail_PropertyChanged;
                    }

                    if (_presenter != null)
                    {
                        // Unregistering lets the presenter drop this view once the control is
                        // going away.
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



        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Almevan.Shared.UI.CustomCheckBoxColumn gdbEnabled = new Almevan.Shared.UI.CustomCheckBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gdbOpeningParentheses = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gdbOperatorType = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gdbColumnName = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gdbIsType = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gdbOperationType = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gdbCriteria = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gdbClosingParentheses = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Almevan.Shared.UI.CustomDeleteColumn gdbDelete = new Almevan.Shared.UI.CustomDeleteColumn();
            this.sptMain = new System.Windows.Forms.SplitContainer();
            this.panValidations = new System.Windows.Forms.GroupBox();
            this.grdValidations = new Almevan.Shared.UI.CxGridView();
            this.panBasicAdvancedMode = new System.Windows.Forms.FlowLayoutPanel();
            this.btnBasicMode = new Almevan.Shared.UI.LinkLabel();
            this.btnAdvancedMode = new Almevan.Shared.UI.LinkLabel();
            this.panDataSetResults = new System.Windows.Forms.GroupBox();
            this.pagResults = new Almevan.Shared.UI.PageControl();
            this.sptMain.Panel1.SuspendLayout();
            this.sptMain.Panel2.SuspendLayout();
            this.sptMain.SuspendLayout();
            this.panValidations.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdValidations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdValidations.MasterTemplate)).BeginInit();
            this.panBasicAdvancedMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // sptMain
            // 
            this.sptMain.AccessibleName = "sptMain";
            this.sptMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sptMain.Location = new System.Drawing.Point(0, 0);
            this.sptMain.Name = "sptMain";
            this.sptMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // sptMain.Panel1
            // 
            this.sptMain.Panel1.Controls.Add(this.panValidations);
            // 
            // sptMain.Panel2
            // 
            this.sptMain.Panel2.Controls.Add(this.panDataSetResults);
            this.sptMain.Panel2.Controls.Add(this.pagResults);
            this.sptMain.Size = new System.Drawing.Size(697, 612);
            this.sptMain.SplitterDistance = 300;
            this.sptMain.TabIndex = 0;
            // 
            // panValidations
            // 
            this.panValidations.AccessibleName = "panValidations";
            this.panValidations.Controls.Add(this.grdValidations);
            this.panValidations.Controls.Add(this.panBasicAdvancedMode);
            this.panValidations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panValidations.Location = new System.Drawing.Point(0, 0);
            this.panValidations.Name = "panValidations";
            this.panValidations.Size = new System.Drawing.Size(697, 300);
            this.panValidations.TabIndex = 0;
            this.panValidations.TabStop = false;
            this.panValidations.Text = "Validations";
            // 
            // grdValidations
            // 
            this.grdValidations.AccessibleName = "grdValidations";
            this.grdValidations.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdValidations.AllowUserToAddRows = true;
            this.grdValidations.AllowUserToDeleteRows = true;
            this.grdValidations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdValidations.Location = new System.Drawing.Point(3, 16);
            // 
            // grdValidations.MasterTemplate
            // 
            this.grdValidations.MasterTemplate.AllowAddNewRow = false;
            this.grdValidations.MasterTemplate.AllowCellContextMenu = false;
            this.grdValidations.MasterTemplate.AllowColumnChooser = false;
            this.grdValidations.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdValidations.MasterTemplate.AllowColumnReorder = false;
            this.grdValidations.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gdbEnabled.AllowResize = false;
            gdbEnabled.AllowSort = false;
            gdbEnabled.FieldName = "Enabled";
            gdbEnabled.HeaderText = "";
            gdbEnabled.MaxWidth = 45;
            gdbEnabled.MinWidth = 45;
            gdbEnabled.Name = "Enabled";
            gdbEnabled.Width = 45;
            gdbOpeningParentheses.AllowResize = false;
            gdbOpeningParentheses.AllowSort = false;
            gdbOpeningParentheses.FieldName = "OpeningParentheses";
            gdbOpeningParentheses.HeaderText = "";
            gdbOpeningParentheses.MaxWidth = 30;
            gdbOpeningParentheses.MinWidth = 30;
            gdbOpeningParentheses.Name = "OpeningParentheses";
            gdbOpeningParentheses.Width = 30;
            gdbOperatorType.AllowResize = false;
            gdbOperatorType.FieldName = "OperatorType";
            gdbOperatorType.HeaderText = "AND/OR";
            gdbOperatorType.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gdbOperatorType.MaxWidth = 75;
            gdbOperatorType.MinWidth = 75;
            gdbOperatorType.Name = "OperatorType";
            gdbOperatorType.Width = 75;
            gdbColumnName.FieldName = "ColumnName";
            gdbColumnName.HeaderText = "COLUMN";
            gdbColumnName.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gdbColumnName.MinWidth = 100;
            gdbColumnName.Name = "ColumnName";
            gdbColumnName.Width = 100;
            gdbIsType.AllowResize = false;
            gdbIsType.FieldName = "IsType";
            gdbIsType.HeaderText = "";
            gdbIsType.MaxWidth = 50;
            gdbIsType.MinWidth = 50;
            gdbIsType.Name = "IsType";
            gdbOperationType.AllowResize = false;
            gdbOperationType.FieldName = "OperationType";
            gdbOperationType.HeaderText = "OPERATOR";
            gdbOperationType.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gdbOperationType.MaxWidth = 100;
            gdbOperationType.MinWidth = 100;
            gdbOperationType.Name = "OperationType";
            gdbOperationType.Width = 100;
            gdbCriteria.FieldName = "RightCriteria";
            gdbCriteria.HeaderText = "CRITERIA";
            gdbCriteria.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gdbCriteria.MinWidth = 100;
            gdbCriteria.Name = "RightCriteria";
            gdbCriteria.Width = 238;
            gdbClosingParentheses.AllowResize = false;
            gdbClosingParentheses.FieldName = "ClosingParentheses";
            gdbClosingParentheses.HeaderText = "";
            gdbClosingParentheses.MaxWidth = 30;
            gdbClosingParentheses.MinWidth = 30;
            gdbClosingParentheses.Name = "ClosingParentheses";
            gdbClosingParentheses.Width = 30;
            gdbDelete.AllowResize = false;
            gdbDelete.AllowSort = false;
            gdbDelete.HeaderText = "";
            gdbDelete.MaxWidth = 30;
            gdbDelete.MinWidth = 30;
            gdbDelete.Name = "Delete";
            gdbDelete.Width = 30;
            this.grdValidations.MasterTemplate.Columns.Add(gdbEnabled);
            this.grdValidations.MasterTemplate.Columns.Add(gdbOpeningParentheses);
            this.grdValidations.MasterTemplate.Columns.Add(gdbOperatorType);
            this.grdValidations.MasterTemplate.Columns.Add(gdbColumnName);
            this.grdValidations.MasterTemplate.Columns.Add(gdbIsType);
            this.grdValidations.MasterTemplate.Columns.Add(gdbOperationType);
            this.grdValidations.MasterTemplate.Columns.Add(gdbCriteria);
            this.grdValidations.MasterTemplate.Columns.Add(gdbClosingParentheses);
            this.grdValidations.MasterTemplate.Columns.Add(gdbDelete);
            this.grdValidations.MasterTemplate.ShowFilteringRow = false;
            this.grdValidations.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdValidations.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdValidations.Name = "grdValidations";
            this.grdValidations.ShowHeaderCellButtons = true;
            this.grdValidations.Size = new System.Drawing.Size(691, 281);
            this.grdValidations.TabIndex = 0;
            this.grdValidations.ThemeName = "AlmevanTheme";
            this.grdValidations.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdValidations_DeleteAll_Clicked);
            this.grdValidations.CellBeginEdit += new Telerik.WinControls.UI.GridViewCellCancelEventHandler(this.grdValidations_CellBeginEdit);
            this.grdValidations.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdValidations_DeleteClick);
            this.grdValidations.CheckAll_Clicked += new System.EventHandler<Almevan.Shared.UI.Presentation.CheckAllClickedEventArgs>(this.grdValidations_CheckAll_Clicked);
            this.grdValidations.EditorRequired += new Telerik.WinControls.UI.EditorRequiredEventHandler(this.grdValidations_EditorRequired);
            this.grdValidations.Actions_Needed += new System.EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs>(this.grdValidations_Actions_Needed);
            this.grdValidations.AddClick += new System.EventHandler<System.EventArgs>(this.grdValidations_AddClick);
            // 
            // panBasicAdvancedMode
            // 
            this.panBasicAdvancedMode.AccessibleName = "panBasicAdvancedMode";
            this.panBasicAdvancedMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panBasicAdvancedMode.AutoSize = true;
            this.panBasicAdvancedMode.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panBasicAdvancedMode.Controls.Add(this.btnBasicMode);
            this.panBasicAdvancedMode.Controls.Add(this.btnAdvancedMode);
            this.panBasicAdvancedMode.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.panBasicAdvancedMode.Location = new System.Drawing.Point(529, -2);
            this.panBasicAdvancedMode.Name = "panBasicAdvancedMode";
            this.panBasicAdvancedMode.Size = new System.Drawing.Size(161, 13);
            this.panBasicAdvancedMode.TabIndex = 1;
            // 
            // btnBasicMode
            // 
            this.btnBasicMode.AccessibleName = "btnBasicMode";
            this.btnBasicMode.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnBasicMode.AutoSize = true;
            this.btnBasicMode.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnBasicMode.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnBasicMode.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnBasicMode.Location = new System.Drawing.Point(95, 0);
            this.btnBasicMode.Name = "btnBasicMode";
            this.btnBasicMode.Size = new System.Drawing.Size(63, 13);
            this.btnBasicMode.TabIndex = 1;
            this.btnBasicMode.TabStop = true;
            this.btnBasicMode.Text = "Basic Mode";
            this.btnBasicMode.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnBasicMode.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnBasicMode_LinkClicked);
            // 
            // btnAdvancedMode
            // 
            this.btnAdvancedMode.AccessibleName = "btnAdvancedMode";
            this.btnAdvancedMode.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnAdvancedMode.AutoSize = true;
            this.btnAdvancedMode.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnAdvancedMode.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnAdvancedMode.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnAdvancedMode.Location = new System.Drawing.Point(3, 0);
            this.btnAdvancedMode.Name = "btnAdvancedMode";
            this.btnAdvancedMode.Size = new System.Drawing.Size(86, 13);
            this.btnAdvancedMode.TabIndex = 2;
            this.btnAdvancedMode.TabStop = true;
            this.btnAdvancedMode.Text = "Advanced Mode";
            this.btnAdvancedMode.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnAdvancedMode.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnAdvancedMode_LinkClicked);
            // 
            // panDataSetResults
            // 
            this.panDataSetResults.AccessibleName = "panDataSetResults";
            this.panDataSetResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panDataSetResults.Location = new System.Drawing.Point(0, 0);
            this.panDataSetResults.Name = "panDataSetResults";
            this.panDataSetResults.Size = new System.Drawing.Size(697, 281);
            this.panDataSetResults.TabIndex = 1;
            this.panDataSetResults.TabStop = false;
            this.panDataSetResults.Text = "Last Results";
            // 
            // pagResults
            // 
            this.pagResults.AccessibleName = "pagResults";
            this.pagResults.AfterSizeChangedEnabled = false;
            this.pagResults.BackColor = System.Drawing.Color.White;
            this.pagResults.CurrentPage = 1;
            this.pagResults.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pagResults.Location = new System.Drawing.Point(0, 281);
            this.pagResults.Margin = new System.Windows.Forms.Padding(0);
            this.pagResults.Name = "pagResults";
            this.pagResults.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.pagResults.PageLabel = "";
            this.pagResults.Size = new System.Drawing.Size(697, 27);
            this.pagResults.TabIndex = 2;
            this.pagResults.TotalPage = 1234;
            this.pagResults.Page_SelectionChanged += new System.EventHandler<Almevan.Shared.UI.Presentation.PageSelectionChangedEventArgs>(this.pagResults_Page_SelectionChanged);
            // 
            // DataSetValidationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.sptMain);
            this.Name = "DataSetValidationControl";
            this.Size = new System.Drawing.Size(697, 612);
            this.sptMain.Panel1.ResumeLayout(false);
            this.sptMain.Panel2.ResumeLayout(false);
            this.sptMain.ResumeLayout(false);
            this.panValidations.ResumeLayout(false);
            this.panValidations.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdValidations.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdValidations)).EndInit();
            this.panBasicAdvancedMode.ResumeLayout(false);
            this.panBasicAdvancedMode.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion



        #region _ComponentDesigner - Private Members

        //[BEGIN] Private Members (from the ComponentDesigner) #########################################################

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.SplitContainer sptMain;

        private System.Windows.Forms.GroupBox panValidations;

        /// <summary>
        /// The validation grid, whose columns are defined in InitializeComponent and whose rows
        /// come from DataSetValidationDetail.Validations.
        /// </summary>
        private CxGridView grdValidations;

        /// <summary>
        /// The group box holding the result control placed by AddDataSetControl; its Text is
        /// replaced by the resource-based title in ResetValidationDetailBindings.
        /// </summary>
        private System.Windows.Forms.GroupBox panDataSetResults;

        private System.Windows.Forms.FlowLayoutPanel panBasicAdvancedMode;

        private Almevan.Shared.UI.LinkLabel btnBasicMode;

        private Almevan.Shared.UI.LinkLabel btnAdvancedMode;

        /// <summary>
        /// Docked at the bottom of the lower split panel under the results group box, with its
        /// total and current page set only in ResetValidationDetailBindings.
        /// </summary>
        private PageControl pagResults;

        //[END]   Private Members (from the ComponentDesigner) #########################################################

        #endregion
    }
}
