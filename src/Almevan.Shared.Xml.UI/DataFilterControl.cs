/*
 * Shows the entries of a data filter in a grid and passes the grid's user actions on as events to
 * a presenter, which registers itself in the constructor and unregisters in Dispose. Setting
 * DataFilter binds the grid to that filter's Entries and relays its Entries_Changed. Setting
 * SpecificationDefinition turns on autocomplete editors for the XPath and criteria cells: XPath
 * suggestions come from the specification, and criteria suggestions come from the vocabulary of
 * the attribute that the row's XPath resolves to. AdvancedMode switches between a plain sortable
 * list and an ordered list with parentheses and AND/OR columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Shared.Util;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Presentation.Util;
using Almevan.Shared.Xml.UI.Presentation;
using Telerik.WinControls;
using Telerik.WinControls.UI;

using resources = Almevan.Shared.Xml.UI.Resources.Resource;

namespace Almevan.Shared.Xml.UI
{
    public partial class DataFilterControl : BaseControl, IDataFilterControlView
    {
        /// <summary>
        /// These names must match the Name given to each column in InitializeComponent, because
        /// AdvancedMode, InitializeDisplay and the cell handlers look columns up by them.
        /// </summary>
        private const string COLUMN_OPENING_PARENTHESES = "OpeningParentheses";
        private const string COLUMN_OPERATOR_TYPE = "OperatorType";
        private const string COLUMN_XPATH = "XPath";
        private const string COLUMN_IS_TYPE = "IsType";
        private const string COLUMN_OPERATION_TYPE = "OperationType";
        private const string COLUMN_CRITERIA = "Criteria";
        private const string COLUMN_CLOSING_PARENTHESES = "ClosingParentheses";

        #region -- Members --

        /// <summary>
        /// Set once in the constructor, then registered with this view, and unregistered in
        /// Dispose.
        /// </summary>
        private DataFilterControlPresenter _presenter;
        /// <summary>
        /// This is the model whose Entries are the grid's data source; the control stays subscribed
        /// to its Entries_Changed for as long as it is assigned.
        /// </summary>
        private DataFilterModel _dataFilter;
        private SpecificationDefinitionXml _specificationDefinition;
        private bool _advancedMode;
        private bool _isReadOnly;
        #endregion

        #region -- Controls --

        private System.ComponentModel.IContainer components;
        private CxGridView grdDataFilters;

        #endregion

        #region  -- Events --
        public event EventHandler<LibraryDragDropEventArgs> SearchAndFilterSettings_DragDrop;
        public event EventHandler<EventArgs> DataFilters_Changed;
        public event EventHandler<GridViewActionsNeededEventArgs> DataFilters_Actions_Needed;
        public event EventHandler<EventArgs> AddDataFilter_Clicked;
        public event EventHandler<ObjectEventArgs> CheckAllDataFilters_Clicked;
        public event EventHandler<ObjectEventArgs> DeleteDataFilter_Clicked;
        public event EventHandler<EventArgs> DeleteAllDataFilters_Clicked;
        #endregion

        #region  -- Constructors --
        /// <summary>
        /// The order matters: the grid and its columns must exist before InitializeDisplay looks
        /// them up by name, and the presenter is registered only once the view is fully built.
        /// </summary>
        public DataFilterControl(DataFilterControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            InitializeDisplay();

            _presenter.RegisterView(this, resources.ResourceManager);
        }
        #endregion

        #region  -- Event Handlers For Child Controls --
        
        /// <summary>
        /// Relays the model's change event with the model as sender, not this control.
        /// </summary>
        private void DataFilter_Entries_Changed(object sender, EventArgs e)
        {
            OnDataFilters_Changed(sender, e);
        }

        private void grdDataFilters_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            OnDataFilters_Actions_Needed(e);
        }

        private void grdDataFilters_AddClick(object sender, EventArgs e)
        {
            OnAddDataFilter_Clicked(sender, e);
        }

        private void grdDataFilters_CheckAll_Clicked(object sender, CheckAllClickedEventArgs e)
        {
            // The check-all state is wrapped in an ObjectEventArgs so listeners get it as a plain
            // object.
            OnCheckAllDataFilters_Clicked(sender, new ObjectEventArgs(e.IsChecked));
        }

        private void grdDataFilters_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            // Passes the bound item of the row whose delete cell was clicked.
            OnDeleteDataFilter_Clicked(sender, new ObjectEventArgs(e.Row.DataBoundItem));
        }

        private void grdDataFilters_DeleteAll_Clicked(object sender, EventArgs e)
        {
            OnDeleteAllDataFilters_Clicked(sender, e);
        }

        private void grdDataFilters_CellBeginEdit(object sender, GridViewCellCancelEventArgs e)
        {
            try
            {
                // Editing is cancelled only for the AND/OR cell of the row at index 0; every other
                // cell and row edits normally.
                if (e.Column is GridViewComboBoxColumn && e.Column.Name == COLUMN_OPERATOR_TYPE)
                {
                    e.Cancel = e.RowIndex == 0;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so a failing handler does not escape into
                // the grid's event processing; the other handlers follow the same pattern.
                ErrorUtil.LogError(ex);
            }
        }

        private void grdDataFilters_EditorRequired(object sender, EditorRequiredEventArgs e)
        {
            try
            {
                if (SpecificationDefinition != null)
                {
                    // Both columns get a RadTextBoxControlEditor, which CellEditorInitialized then
                    // needs in order to reach its autocomplete element.
                    if (grdDataFilters.CurrentColumn.Name == COLUMN_XPATH || grdDataFilters.CurrentColumn.Name == COLUMN_CRITERIA)
                    {
                        e.EditorType = typeof(RadTextBoxControlEditor);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void grdDataFilters_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            try
            {
                if (SpecificationDefinition != null)
                {
                    if (e.Column.Name == COLUMN_XPATH)
                    {
                        // The XPath editor gets suggestions from the specification and a
                        // ValueChanged callback that refreshes them as the user types.
                        XPathAutoCompleteUtil.ManageFieldCellEditorInitialized(e.ActiveEditor, SpecificationDefinition, textBoxControlEditor_XPath_ValueChanged);
                    }
                    else if (e.Column.Name == COLUMN_CRITERIA)
                    {
                        // Criteria suggestions depend on the XPath already entered on the current
                        // row.
                        ManageFieldCellEditorInitializedCriteria(e.ActiveEditor, SpecificationDefinition, SelectedDataFilter.XPath);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void grdDataFilters_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                LibraryDragDropUtil.ManageDragEnter(e);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void grdDataFilters_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                LibraryDragDropEventArgs libraryDragDropArgs = LibraryDragDropUtil.ManageDragDrop(e);
                // A null result means the drop was not recognized, and then no event is raised.
                if (libraryDragDropArgs != null)
                {
                    OnSearchAndFilterSettings_DragDrop(libraryDragDropArgs);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void textBoxControlEditor_XPath_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                RadTextBoxControlEditor textBox = sender as RadTextBoxControlEditor;
                // Suggestions are refreshed only when the text ends with a slash: typing "A/B/"
                // triggers a refresh, while "A/B" does not.
                if (textBox != null && textBox.Value is string && ((string)textBox.Value).EndsWith("/"))
                {
                    XPathAutoCompleteUtil.ManageFieldTextBoxControlEditorValueChanged(sender, SpecificationDefinition);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        #endregion

        #region -- Properties --
        /// <summary>
        /// The setter detaches from the old filter, rebinds the grid and attaches to the new one,
        /// so assigning the same instance again still leaves exactly one subscription, and
        /// assigning null leaves the grid empty and unsubscribed.
        /// </summary>
        public DataFilterModel DataFilter
        {
            get { return _dataFilter; }
            set
            {
                if (_dataFilter != null)
                {
                    _dataFilter.Entries_Changed -= DataFilter_Entries_Changed;
                }
                _dataFilter = value;
                ResetDataFilterBindings();
                if (_dataFilter != null)
                {
                    _dataFilter.Entries_Changed += DataFilter_Entries_Changed;
                }
            }
        }

        public DataFilterEntryModel SelectedDataFilter
        {
            get
            {
                // This is null when there is no current row or the bound item is not a
                // DataFilterEntryModel.
                return grdDataFilters.GetCurrentDataBoundItem() as DataFilterEntryModel;
            }

            set
            {
                grdDataFilters.SetCurrentDataboundItem(value);
            }
        }

        public bool AdvancedMode 
        { 
            get 
            { 
                return _advancedMode; 
            }  
            set 
            { 
                // True shows the parentheses and AND/OR columns and allows rows to be reordered by
                // dragging, while grouping, filtering and sorting are turned off; false does the
                // reverse. DeferRefresh makes the grid redraw once after all seven changes.
                _advancedMode = value;
                using (grdDataFilters.DeferRefresh()) 
                {
                    grdDataFilters.EnableGrouping = !_advancedMode;
                    grdDataFilters.EnableFiltering = !_advancedMode;
                    grdDataFilters.EnableSorting = !_advancedMode;
                    grdDataFilters.AllowBoundModeRowReorder = _advancedMode;
                    grdDataFilters.Columns[COLUMN_OPENING_PARENTHESES].IsVisible = _advancedMode;
                    grdDataFilters.Columns[COLUMN_OPERATOR_TYPE].IsVisible = _advancedMode;
                    grdDataFilters.Columns[COLUMN_CLOSING_PARENTHESES].IsVisible = _advancedMode;
                }
            }
        }

        public SpecificationDefinitionXml SpecificationDefinition
        {
            get
            {
                return _specificationDefinition;
            }

            set
            {
                // The handlers are removed first so that repeated assignments never attach them
                // twice; they are attached again only for a non-null definition, so a null
                // definition means plain editors with no autocomplete.
                grdDataFilters.EditorRequired -= grdDataFilters_EditorRequired;
                grdDataFilters.CellEditorInitialized -= grdDataFilters_CellEditorInitialized;
                _specificationDefinition = value;
                if (_specificationDefinition != null)
                {
                    grdDataFilters.EditorRequired += grdDataFilters_EditorRequired;
                    grdDataFilters.CellEditorInitialized += grdDataFilters_CellEditorInitialized;
                }
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return _isReadOnly;
            }

            set
            {
                _isReadOnly = value;
                // The field and the grid's own ReadOnly are kept in step.
                grdDataFilters.ReadOnly = value;
            }
        }
        #endregion

        #region -- Event Callers --

        protected void OnSearchAndFilterSettings_DragDrop(LibraryDragDropEventArgs e)
        {
            // The drag-drop and actions-needed callers send this control as sender, while the
            // others forward the sender they received from the grid.
            if (SearchAndFilterSettings_DragDrop != null)
            {
                SearchAndFilterSettings_DragDrop(this, e);
            }
        }

        protected void OnDataFilters_Changed(object sender, EventArgs e)
        {
            if (DataFilters_Changed != null)
            {
                DataFilters_Changed(sender, e);
            }
        }

        protected void OnDataFilters_Actions_Needed(GridViewActionsNeededEventArgs e)
        {
            if (DataFilters_Actions_Needed != null)
            {
                DataFilters_Actions_Needed(this, e);
            }
        }

        protected void OnAddDataFilter_Clicked(object sender, EventArgs e)
        {
            if (AddDataFilter_Clicked != null)
            {
                AddDataFilter_Clicked(sender, e);
            }
        }

        protected void OnCheckAllDataFilters_Clicked(object sender, ObjectEventArgs e)
        {
            if (CheckAllDataFilters_Clicked != null)
            {
                CheckAllDataFilters_Clicked(sender, e);
            }
        }

        protected void OnDeleteDataFilter_Clicked(object sender, ObjectEventArgs e)
        {
            if (DeleteDataFilter_Clicked != null)
            {
                DeleteDataFilter_Clicked(sender, e);
            }
        }

        protected void OnDeleteAllDataFilters_Clicked(object sender, EventArgs e)
        {
            if (DeleteAllDataFilters_Clicked != null)
            {
                DeleteAllDataFilters_Clicked(sender, e);
            }
        }
        #endregion

        #region -- Utility --

        private void ClearDataFilterBindings()
        {
            grdDataFilters.DataSource = null;
        }

        /// <summary>
        /// The grid is cleared first and then given a new BindingSource over the current Entries,
        /// so after a null DataFilter it shows no rows.
        /// </summary>
        private void ResetDataFilterBindings()
        {
            ClearDataFilterBindings();

            if (DataFilter != null)
            {
                grdDataFilters.DataSource = new BindingSource() { DataSource = DataFilter.Entries };
            }
        }

        /// <summary>
        /// This fills the criteria cell's suggestions. Each call clears the old list, resolves the
        /// row's XPath in the specification and adds the vocabulary restriction values only when
        /// the result is an attribute; for any other result the list stays empty.
        /// </summary>
        private static void ManageFieldCellEditorInitializedCriteria(IInputEditor activeEditor, SpecificationDefinitionXml specificationDefinition, string elementXPath)
        {
            RadTextBoxControlEditor textBox = activeEditor as RadTextBoxControlEditor;

            if (textBox != null && textBox.EditorElement is RadTextBoxControlElement)
            {
                RadTextBoxControlElement textBoxElement = (RadTextBoxControlElement)textBox.EditorElement;

                textBoxElement.AutoCompleteMode = AutoCompleteMode.Suggest;
                // Clearing keeps suggestions from a previously edited row from carrying over.
                textBoxElement.AutoCompleteItems.Clear();

                SpecificationSchema specificationSchema;
                object specificationObject = specificationDefinition.GetObjectFromXPath(elementXPath, out specificationSchema);
                if (specificationObject is Attribute)
                {
                    List<VocabularyRestrictionValue> vocabularyValues = AttributeEntryModel.GetVocabularyRestrictionValues((Attribute)specificationObject, specificationSchema);
                    textBoxElement.AutoCompleteItems.AddRange(vocabularyValues.Select(entry => entry.Value));
                }

                // The dropdown is sized even when there are no items (a count of 0).
                XPathAutoCompleteUtil.SetAutoCompleteDropDownSize(textBoxElement.AutoCompleteDropDown, textBoxElement.Size.Width, textBoxElement.AutoCompleteItems.Count);
            }
        }

        #endregion

        #region -- Dispose Method --
        /// <summary>
        /// Bindings, grid handlers, the model subscription and the presenter are all released
        /// before the designer components and the base class are disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ClearDataFilterBindings();
                    grdDataFilters.Actions_Needed -= grdDataFilters_Actions_Needed;
                    grdDataFilters.AddClick -= grdDataFilters_AddClick;
                    grdDataFilters.CheckAll_Clicked -= grdDataFilters_CheckAll_Clicked;
                    grdDataFilters.DeleteClick -= grdDataFilters_DeleteClick;
                    grdDataFilters.DeleteAll_Clicked -= grdDataFilters_DeleteAll_Clicked;
                    grdDataFilters.CellBeginEdit -= grdDataFilters_CellBeginEdit;
                    grdDataFilters.EditorRequired -= grdDataFilters_EditorRequired;
                    grdDataFilters.CellEditorInitialized -= grdDataFilters_CellEditorInitialized;
                    grdDataFilters.DragEnter -= grdDataFilters_DragEnter;
                    grdDataFilters.DragDrop -= grdDataFilters_DragDrop;


                    if (_dataFilter != null)
                    {
                        _dataFilter.Entries_Changed -= DataFilter_Entries_Changed;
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

        #region -- Auto Generated Code --

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        /// <summary>
        /// Fills the choices of the AND/OR, IS and OPERATOR columns.
        /// </summary>
        private void InitializeDisplay()
        {
            // Each combo column shows the pair's Key and stores its Value in the bound entry.
            SetComboBoxColumnDataSource(COLUMN_OPERATOR_TYPE, OperatorTypeUtil.GetKeyValuePairs());
            SetComboBoxColumnDataSource(COLUMN_IS_TYPE, FilterIsTypeUtil.GetKeyValuePairs());
            SetComboBoxColumnDataSource(COLUMN_OPERATION_TYPE, FilterOperationTypeUtil.GetKeyValuePairs());
        }

        private void SetComboBoxColumnDataSource(string columnName, object dataSource)
        {
            // A missing column, or one that is not a combo column, is skipped without error.
            var column = grdDataFilters.Columns[columnName] as Telerik.WinControls.UI.GridViewComboBoxColumn;

            if (column != null)
            {
                column.DisplayMember = "Key";
                column.ValueMember = "Value";
                column.DataSource = dataSource;
            }
        }

        /// <summary>
        /// Builds nine columns in a fixed order and turns off column auto-generation, so only these
        /// columns appear; it also hooks every grid event except the two that
        /// SpecificationDefinition manages.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Almevan.Shared.UI.CustomCheckBoxColumn checkboxColumn = new Almevan.Shared.UI.CustomCheckBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn openCaseColumn = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn anOrColumn = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn xpathColumn = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn isColumn = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn operatorColumn = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn criteriaColumn = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn closeCaseColumn = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Almevan.Shared.UI.CustomDeleteColumn deleteColumn = new Almevan.Shared.UI.CustomDeleteColumn();
            this.grdDataFilters = new Almevan.Shared.UI.CxGridView();
            ((System.ComponentModel.ISupportInitialize)(this.grdDataFilters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDataFilters.MasterTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // grdDataFilters
            // 
            this.grdDataFilters.AccessibleName = "grdDataFilters";
            this.grdDataFilters.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdDataFilters.AllowDrop = true;
            this.grdDataFilters.AllowUserToAddRows = true;
            this.grdDataFilters.AllowUserToDeleteRows = true;
            this.grdDataFilters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdDataFilters.Location = new System.Drawing.Point(0, 0);
            // 
            // grdDataFilters.MasterTemplate
            // 
            this.grdDataFilters.MasterTemplate.AllowAddNewRow = false;
            this.grdDataFilters.MasterTemplate.AllowCellContextMenu = false;
            this.grdDataFilters.MasterTemplate.AllowColumnChooser = false;
            this.grdDataFilters.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdDataFilters.MasterTemplate.AllowColumnReorder = false;
            this.grdDataFilters.MasterTemplate.AllowDeleteRow = false;
            this.grdDataFilters.MasterTemplate.AllowRowResize = false;
            this.grdDataFilters.MasterTemplate.AutoGenerateColumns = false;
            this.grdDataFilters.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            checkboxColumn.AllowResize = false;
            checkboxColumn.AllowSort = false;
            checkboxColumn.FieldName = "Enabled";
            checkboxColumn.HeaderText = "";
            checkboxColumn.MinWidth = 45;
            checkboxColumn.Name = "Enabled";
            checkboxColumn.Width = 45;
            openCaseColumn.AllowFiltering = false;
            openCaseColumn.AllowResize = false;
            openCaseColumn.FieldName = COLUMN_OPENING_PARENTHESES;
            openCaseColumn.HeaderText = "";
            openCaseColumn.MinWidth = 30;
            openCaseColumn.Name = COLUMN_OPENING_PARENTHESES;
            openCaseColumn.Width = 30;
            anOrColumn.AllowFiltering = false;
            anOrColumn.AllowResize = false;
            anOrColumn.FieldName = COLUMN_OPERATOR_TYPE;
            anOrColumn.HeaderText = "AND/OR";
            anOrColumn.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            anOrColumn.MinWidth = 75;
            anOrColumn.Name = COLUMN_OPERATOR_TYPE;
            anOrColumn.Width = 75;
            xpathColumn.FieldName = "Xpath";
            xpathColumn.HeaderText = "X-PATH";
            xpathColumn.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            xpathColumn.MinWidth = 80;
            xpathColumn.Name = COLUMN_XPATH;
            xpathColumn.Width = 154;
            isColumn.AllowResize = false;
            isColumn.FieldName = COLUMN_IS_TYPE;
            isColumn.HeaderText = "";
            isColumn.MaxWidth = 50;
            isColumn.MinWidth = 50;
            isColumn.Name = COLUMN_IS_TYPE;
            operatorColumn.AllowResize = false;
            operatorColumn.FieldName = COLUMN_OPERATION_TYPE;
            operatorColumn.HeaderText = "OPERATOR";
            operatorColumn.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            operatorColumn.MaxWidth = 100;
            operatorColumn.MinWidth = 100;
            operatorColumn.Name = COLUMN_OPERATION_TYPE;
            operatorColumn.Width = 100;
            criteriaColumn.FieldName = COLUMN_CRITERIA;
            criteriaColumn.HeaderText = "CRITERIA";
            criteriaColumn.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            criteriaColumn.MinWidth = 100;
            criteriaColumn.Name = COLUMN_CRITERIA;
            criteriaColumn.Width = 154;
            closeCaseColumn.AllowFiltering = false;
            closeCaseColumn.AllowResize = false;
            closeCaseColumn.FieldName = COLUMN_CLOSING_PARENTHESES;
            closeCaseColumn.HeaderText = "";
            closeCaseColumn.MinWidth = 30;
            closeCaseColumn.Name = COLUMN_CLOSING_PARENTHESES;
            closeCaseColumn.Width = 30;
            deleteColumn.AllowResize = false;
            deleteColumn.AllowSort = false;
            deleteColumn.HeaderText = "";
            deleteColumn.MinWidth = 30;
            deleteColumn.Name = "Delete";
            deleteColumn.Width = 30;
            this.grdDataFilters.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            checkboxColumn,
            openCaseColumn,
            anOrColumn,
            xpathColumn,
            isColumn,
            operatorColumn,
            criteriaColumn,
            closeCaseColumn,
            deleteColumn});
            this.grdDataFilters.MasterTemplate.EnableFiltering = true;
            this.grdDataFilters.MasterTemplate.ShowFilteringRow = false;
            this.grdDataFilters.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdDataFilters.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdDataFilters.Name = "grdDataFilters";
            this.grdDataFilters.ShowHeaderCellButtons = true;
            this.grdDataFilters.Size = new System.Drawing.Size(661, 166);
            this.grdDataFilters.TabIndex = 0;
            this.grdDataFilters.Text = "cxGridView1";
            this.grdDataFilters.ThemeName = "AlmevanTheme";
            this.grdDataFilters.CellBeginEdit += new Telerik.WinControls.UI.GridViewCellCancelEventHandler(this.grdDataFilters_CellBeginEdit);
            this.grdDataFilters.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdDataFilters_DeleteClick);
            this.grdDataFilters.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdDataFilters_DeleteAll_Clicked);
            this.grdDataFilters.CheckAll_Clicked += new System.EventHandler<Almevan.Shared.UI.Presentation.CheckAllClickedEventArgs>(this.grdDataFilters_CheckAll_Clicked);
            this.grdDataFilters.Actions_Needed += new System.EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs>(this.grdDataFilters_Actions_Needed);
            this.grdDataFilters.AddClick += new System.EventHandler<System.EventArgs>(this.grdDataFilters_AddClick);
            this.grdDataFilters.DragEnter += new System.Windows.Forms.DragEventHandler(this.grdDataFilters_DragEnter);
            this.grdDataFilters.DragDrop += new System.Windows.Forms.DragEventHandler(this.grdDataFilters_DragDrop);
            // 
            // DataFilterControl
            // 
            this.AccessibleName = "DataFilterControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.grdDataFilters);
            this.Name = "DataFilterControl";
            this.Size = new System.Drawing.Size(661, 166);
            ((System.ComponentModel.ISupportInitialize)(this.grdDataFilters.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDataFilters)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
