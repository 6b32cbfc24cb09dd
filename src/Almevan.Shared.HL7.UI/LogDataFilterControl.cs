/*
 * A Telerik grid lets the user edit a list of HL7 log filter entries, and grid activity is passed
 * on as view events to a presenter. The presenter is handed in through the constructor and
 * registers this view. Assigning LogDataFilter binds the grid to the model's DataFilters list and
 * subscribes to the model's change events, which come back out through DataFilter_DataChanged and
 * row redraws. Drop-down editors are filled per cell from the model's SpecificationDefinition and
 * from the values already chosen in the same row. AdvancedMode and SetVisibility together decide
 * which columns show, whether sorting or manual row reordering is allowed, and whether the
 * criteria column offers a custom edit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Almevan.Shared.UI;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Presentation.Util;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.UI
{
    public partial class LogDataFilterControl: BaseControl, ILogDataFilterControlView
    {
        #region EVENTS

        #region LOCAL

        /// <summary>
        /// These strings are compared with grid column Name values and with sort descriptor
        /// property names, so each must match the grid's column names exactly.
        /// </summary>
        private const string COLUMN_ENABLED = "Enabled";
        private const string COLUMN_SEGMENT = "Segment";
        private const string COLUMN_FIELD = "Field";
        private const string COLUMN_FIELD_REPETITION = "FieldRepetition";
        private const string COLUMN_COMPONENT = "Component";
        private const string COLUMN_SUBCOMPONENT = "SubComponent";
        private const string COLUMN_ISTYPE = "IsType";
        private const string COLUMN_OPERATOR = "OperationType";
        /// <summary>
        /// Named "OperationType" in the grid even though the constant is COLUMN_OPERATOR; it holds
        /// the comparison operation, while COLUMN_OPERATOR_TYPE holds the joining operator shown
        /// only in advanced mode.
        /// </summary>
        private const string COLUMN_CRITERIA = "Criteria";
        private const string COLUMN_OPERATOR_TYPE = "OperatorType";
        private const string COLUMN_OPENING_PARENTHESES = "OpeningParentheses";
        private const string COLUMN_CLOSING_PARENTHESES = "ClosingParentheses";
        /// <summary>
        /// Number of table entries the criteria drop-down shows before it scrolls.
        /// </summary>
        private const int DEFAULT_ITEM_COUNT_DISPLAYED = 15;
        #endregion

        #region ILOGDATAFILTERCONTROLVIEW

        /// <summary>
        /// Each event is raised only through its protected On... method below, which checks for
        /// subscribers first.
        /// </summary>
        public event EventHandler<LibraryDragDropEventArgs> SearchAndFilterSettings_DragDrop;
        public event EventHandler<EventArgs> DataFilter_DataChanged;
        public event EventHandler<RowSelectionChangedEventArgs> GridDataFilter_SelectionChanged;
        public event EventHandler<EventArgs> AddFilter_Clicked;
        public event EventHandler<CheckAllClickedEventArgs> CheckAllFilters_Clicked;
        public event EventHandler<EventArgs> DeleteAllFilters_Clicked;
        public event EventHandler<ObjectEventArgs> EditCriteria_Clicked;

        #endregion

        #region CONTROLS

        private void logDataFilter_DataChanged(object sender, EventArgs e)
        {
            OnDataFilter_DataChanged(sender, e);
        }

        /// <summary>
        /// Fills each combo-box cell editor just before it opens, because the valid choices depend
        /// on the row being edited and on the current specification. Any exception is logged and
        /// the editor keeps whatever list it already had.
        /// </summary>
        private void grdDataFilter_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            try
            {
                var editor = e.ActiveEditor as RadDropDownListEditor;
                // Only drop-down editors in combo-box columns are handled; text and check cells
                // leave here untouched.
                if (editor == null || !(e.Column is GridViewComboBoxColumn))
                {
                    return;
                }

                var dataFilterModel = e.Row.DataBoundItem as LogDataFilterEntryModel;
                var editorElement = editor.EditorElement as RadDropDownListEditorElement;
                if (dataFilterModel == null || editorElement == null)
                {
                    return;
                }

                HashSet<string> uniqueSegments;

                var columnName = e.Column.Name;
                switch (columnName)
                {
                    case COLUMN_SEGMENT:
                        // Segment choices are the union of the model's SegmentNames, every segment
                        // key in the specification and the segments already used by filters. The
                        // HashSet drops duplicates, so a segment found in all three appears once.
                        uniqueSegments = new HashSet<string>(LogDataFilter.SegmentNames);
                        if (LogDataFilter.SpecificationDefinition != null)
                        {
                            foreach (string segmentName in LogDataFilter.SpecificationDefinition.Segments.Keys)
                            {
                                uniqueSegments.Add(segmentName);
                            }
                        }

                        foreach (var dataFilter in LogDataFilter.DataFilters)
                        {
                            // Existing filter segments are upper-cased and then kept only if
                            // HL7Util accepts them, so a half-typed or lowercase entry in another
                            // row is normalised or left out.
                            var segmentName = dataFilter.Segment.ToUpper();
                            if (HL7Util.IsValidSegment(segmentName))
                            {
                                uniqueSegments.Add(segmentName);
                            }
                        }

                        // Sorted alphabetically so the list reads the same whatever order the
                        // three sources gave.
                        editorElement.DataSource = uniqueSegments
                            .OrderBy(entry => entry).ToList();
                        break;
                    case COLUMN_FIELD:
                        // Field, component and subcomponent lists are key/value pairs: the key is
                        // shown and the value is stored in the cell.
                        editorElement.DisplayMember = @"Key";
                        editorElement.ValueMember = @"Value";

                        // The field list depends on this row's segment, the component list on
                        // segment and field, and the subcomponent list on all three, so each
                        // editor reflects the choices made in the columns to its left.
                        editorElement.DataSource =
                            SpecificationDefinitionUtil.GetPossibleField(LogDataFilter.SpecificationDefinition,
                                dataFilterModel.SegmentValue, true);
                        break;
                    case COLUMN_COMPONENT:
                        editorElement.DisplayMember = @"Key";
                        editorElement.ValueMember = @"Value";

                        editorElement.DataSource =
                            SpecificationDefinitionUtil.GetPossibleComponent(LogDataFilter.SpecificationDefinition,
                                dataFilterModel.SegmentValue, dataFilterModel.FieldValue);
                        break;
                    case COLUMN_SUBCOMPONENT:
                        editorElement.DisplayMember = @"Key";
                        editorElement.ValueMember = @"Value";

                        editorElement.DataSource =
                            SpecificationDefinitionUtil.GetPossibleSubComponent(LogDataFilter.SpecificationDefinition,
                                dataFilterModel.SegmentValue, dataFilterModel.FieldValue, dataFilterModel.ComponentValue);
                        break;
                    case COLUMN_OPERATOR_TYPE:
                        // The first filter row's operator type cannot be chosen: selection is
                        // turned off and editing is ended at once.
                        if (LogDataFilter.DataFilters.IndexOf(dataFilterModel) == 0)
                        {
                            editor.AllowItemSelection = false;
                            editor.EndEdit();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Forwarded unchanged so the presenter can react to the selected rows.
        /// </summary>
        private void grdDataFilter_RowSelectionChanged(object sender, RowSelectionChangedEventArgs e)
        {
            OnGridDataFilter_SelectionChanged(sender, e);
        }

        private void grdDataFilter_CellValueChanged(object sender, GridViewCellEventArgs e)
        {
        }

        private void grdDataFilter_AddClick(object sender, EventArgs e)
        {
            OnAddFilter_Clicked(sender, e);
        }

        /// <summary>
        /// Replaces the default editor only for the Criteria cell of a row whose operation is
        /// InTable; every other cell keeps the grid's default editor.
        /// </summary>
        private void grdDataFilter_EditorRequired(object sender, EditorRequiredEventArgs e)
        {
            try
            {
                var dataBoundItem = grdDataFilter.GetCurrentDataBoundItem() as LogDataFilterEntryModel;
                if (dataBoundItem == null || grdDataFilter.CurrentCell.ColumnInfo.Name != COLUMN_CRITERIA
                    || dataBoundItem.OperationType != FilterOperationType.InTable)
                {
                    return;
                }

                // Committing on every value change is turned off while this editor is open. The
                // CellEndEdit handler attached here turns it back on and then detaches itself, so
                // each InTable edit restores the setting exactly once.
                grdDataFilter.CellEndEdit += grdDataFilter_CellEndEdit;
                grdDataFilter.AutoCommitOnValueChanged = false;
                // DropDown style, not DropDownList, so the user can also type a value that is not
                // in the list.
                var dropDownEditor = new CxDropDownListEditor { DropDownStyle = RadDropDownStyle.DropDown };

                var editorElement = dropDownEditor.EditorElement as RadDropDownListEditorElement;
                editorElement.DefaultItemsCountInDropDown = DEFAULT_ITEM_COUNT_DISPLAYED;
                editorElement.DisplayMember = @"Key";
                editorElement.ValueMember = @"Value";
                // Each table is listed by its LongName and stores its Id, sorted by the displayed
                // name.
                editorElement.DataSource = _logDataFilter.SpecificationDefinition.Tables.Values
                    .Select(entry => new KeyValuePair<string, string>(entry.LongName, entry.Id))
                    .OrderBy(entry => entry.Key);

                e.Editor = dropDownEditor;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// One-shot handler attached by grdDataFilter_EditorRequired; removing itself first means
        /// later edits of other cells do not run it.
        /// </summary>
        private void grdDataFilter_CellEndEdit(object sender, GridViewCellEventArgs e)
        {
            grdDataFilter.CellEndEdit -= grdDataFilter_CellEndEdit;
            grdDataFilter.AutoCommitOnValueChanged = true;
        }

        private void grdDataFilter_CheckAll_Clicked(object sender, CheckAllClickedEventArgs e)
        {
            OnCheckAllFilters_Clicked(this, e);
        }

        private void grdDataFilter_DeleteAll_Clicked(object sender, EventArgs e)
        {
            OnDeleteAllFilters_Clicked(this, EventArgs.Empty);
        }

        /// <summary>
        /// Supplies comparisons for the Field, Component and SubComponent columns using the row
        /// models' values. For any other sort column both values stay null, so Handled is set to
        /// false and the grid sorts that column itself.
        /// </summary>
        private void grdDataFilter_CustomSorting(object sender, GridViewCustomSortingEventArgs e)
        {
            try
            {
                var row1 = e.Row1;
                var row2 = e.Row2;
                if (row1 == null || row2 == null)
                {
                    return;
                }

                var dfRow1 = row1.DataBoundItem as LogDataFilterEntryModel;
                var dfRow2 = row2.DataBoundItem as LogDataFilterEntryModel;
                if (dfRow1 == null || dfRow2 == null)
                {
                    return;
                }

                foreach (var descriptor in grdDataFilter.SortDescriptors)
                {
                    IComparable sd1 = null;
                    IComparable sd2 = null;
                    switch (descriptor.PropertyName)
                    {
                        case COLUMN_FIELD:
                            sd1 = dfRow1.FieldValue;
                            sd2 = dfRow2.FieldValue;
                            break;
                        case COLUMN_COMPONENT:
                            sd1 = dfRow1.ComponentValue;
                            sd2 = dfRow2.ComponentValue;
                            break;
                        case COLUMN_SUBCOMPONENT:
                            sd1 = dfRow1.SubComponentValue;
                            sd2 = dfRow2.SubComponentValue;
                            break;
                    }

                    if (sd1 != null && sd2 != null)
                    {
                        // Descending swaps the operands rather than negating the result. For
                        // example, with values comparing as 3 and 10, ascending yields a negative
                        // result so row1 comes first, and descending yields a positive one so row2
                        // comes first.
                        e.SortResult = descriptor.Direction == ListSortDirection.Ascending ? sd1.CompareTo(sd2) : sd2.CompareTo(sd1);
                    }
                    else
                    {
                        e.Handled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// The whole bound filter entry is passed on, so the receiver gets the model rather than
        /// just the cell value.
        /// </summary>
        private void grdDataFilter_EditClick(object sender, GridViewCellEventArgs e)
        {
            OnEditCriteria_Clicked(this, new ObjectEventArgs(e.Row.DataBoundItem));
        }

        private void grdDataFilter_DragEnter(object sender, DragEventArgs e)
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

        private void grdDataFilter_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // ManageDragDrop returns null when the drop holds nothing usable, and in that case
                // no event is raised.
                var dragArgs = LibraryDragDropUtil.ManageDragDrop(e);
                if (dragArgs != null)
                {
                    OnSearchAndFilterSettings_DragDrop(dragArgs);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// When a single filter entry changes in place, only its grid row is redrawn. The list
        /// index is used directly as the grid row index, and failures are ignored so a redraw
        /// problem never interrupts editing.
        /// </summary>
        private void DataFilters_ListChanged(object sender, ListChangedEventArgs e)
        {
            try
            {
                if (e.ListChangedType == ListChangedType.ItemChanged)
                {
                    grdDataFilter.Rows[e.NewIndex].InvalidateRow();
                }
            }
            catch { }
        }

        #endregion



        #endregion

        #region PUBLIC PROPERTIES

        #region ILOGDATAFILTERCONTROLVIEW

        private LogDataFilterModel _logDataFilter;
        /// <summary>
        /// Assigning a model rewires all subscriptions and rebinds the grid. The value must not be
        /// null, because its events are subscribed straight away.
        /// </summary>
        public LogDataFilterModel LogDataFilter
        {
            get
            {
                return _logDataFilter;
            }

            set
            {
                // Handlers on the previous model are detached first so it no longer drives this
                // control.
                if (_logDataFilter != null)
                {
                    _logDataFilter.DataChanged -= logDataFilter_DataChanged;
                    _logDataFilter.DataFilters.ListChanged -= DataFilters_ListChanged;
                }

                _logDataFilter = value;
                _logDataFilter.DataChanged += logDataFilter_DataChanged;
                // Removing before adding keeps the list handler from being attached twice when the
                // list already carries it.
                _logDataFilter.DataFilters.ListChanged -= DataFilters_ListChanged;
                _logDataFilter.DataFilters.ListChanged += DataFilters_ListChanged;

                // Rebinding always makes the grid editable again, so ReadOnly has to be set after
                // LogDataFilter is assigned.
                grdDataFilter.ReadOnly = false;
                // A BindingSource wraps the list so the grid binds through it rather than to the
                // list directly.
                grdDataFilter.DataSource = new BindingSource { DataSource = _logDataFilter.DataFilters };
            }
        }

        public bool ReadOnly
        {
            set
            {
                grdDataFilter.ReadOnly = value;
            }
        }

        private bool _advancedMode;
        /// <summary>
        /// Advanced mode trades sorting for manual row reordering and shows the operator type,
        /// parentheses and field repetition columns. Turning sorting off keeps rows in the order
        /// the user arranges them.
        /// </summary>
        public bool AdvancedMode
        {
            get
            {
                return _advancedMode;
            }
            set
            {
                _advancedMode = value;
                // DeferRefresh batches the column and option changes into a single grid refresh at
                // the end of the using block.
                using (grdDataFilter.DeferRefresh())
                {
                    grdDataFilter.EnableSorting = !_advancedMode;
                    grdDataFilter.AllowBoundModeRowReorder = _advancedMode;
                    grdDataFilter.Columns[COLUMN_OPERATOR_TYPE].IsVisible = _advancedMode;
                    grdDataFilter.Columns[COLUMN_OPENING_PARENTHESES].IsVisible = _advancedMode;
                    grdDataFilter.Columns[COLUMN_FIELD_REPETITION].IsVisible = _advancedMode;
                    grdDataFilter.Columns[COLUMN_CLOSING_PARENTHESES].IsVisible = _advancedMode;
                    UpdateEditCriteriaVisibility();
                }
            }
        }

        /// <summary>
        /// Returns a new list on each call, and OfType drops any selected item that is not a filter
        /// entry.
        /// </summary>
        public List<LogDataFilterEntryModel> SelectedDataFilters
        {
            get
            {
                return grdDataFilter.SelectedDataBoundItems.OfType<LogDataFilterEntryModel>().ToList();
            }
        }

        public void UpdateDisplayedElement()
        {
            grdDataFilter.RefreshData();
        }

        /// <summary>
        /// Fills the fixed combo-box column lists. Each fill reads grid columns, so it needs
        /// InitializeComponent to have run, and a column that is not a combo-box column is skipped
        /// silently.
        /// </summary>
        public void InitializeDisplay()
        {
            FillIsComboBoxList();
            FillOperationComboBoxList();
            FillOperatorTypeComboboxList();
            FillFieldRepetitionComboboxList();
        }

        #endregion

        #endregion

        private bool _editCriteriaEnabled;

        /// <summary>
        /// The flag only takes effect together with advanced mode; see
        /// UpdateEditCriteriaVisibility.
        /// </summary>
        public void SetVisibility(bool editCriteriaEnabled)
        {
            _editCriteriaEnabled = editCriteriaEnabled;
            UpdateEditCriteriaVisibility();
        }
        
        #region IBASEVIEW

        LogDataFilterControlPresenter _presenter;

        public LogDataFilterControl(LogDataFilterControlPresenter presenter)
        {
            _presenter = presenter;
            // InitializeComponent must come before AdvancedMode is set, because that setter reads
            // grid columns by name. The view is registered with the presenter only after the grid
            // is built and in basic mode.
            InitializeComponent();
            AdvancedMode = false;
            _presenter.RegisterView(this, HL7.UI.Resources.Resource.ResourceManager);
        }

        #endregion

        #region VIRTUAL

        /// <summary>
        /// Each On... method checks the event for subscribers before invoking it, so raising an
        /// event with no listeners does nothing.
        /// </summary>
        protected void OnSearchAndFilterSettings_DragDrop(LibraryDragDropEventArgs e)
        {
            if (SearchAndFilterSettings_DragDrop != null)
            {
                SearchAndFilterSettings_DragDrop(this, e);
            }
        }

        protected void OnDataFilter_DataChanged(object sender, EventArgs e)
        {
            if (DataFilter_DataChanged != null)
            {
                DataFilter_DataChanged(sender, e);
            }
        }

        protected void OnGridDataFilter_SelectionChanged(object sender, RowSelectionChangedEventArgs e)
        {
            if (GridDataFilter_SelectionChanged != null)
            {
                GridDataFilter_SelectionChanged(sender, e);
            }
        }

        protected void OnAddFilter_Clicked(object sender, EventArgs e)
        {
            if (AddFilter_Clicked != null)
            {
                AddFilter_Clicked(sender, e);
            }
        }

        protected void OnCheckAllFilters_Clicked(object sender, CheckAllClickedEventArgs e)
        {
            if (CheckAllFilters_Clicked != null)
            {
                CheckAllFilters_Clicked(sender, e);
            }
        }

        protected void OnDeleteAllFilters_Clicked(object sender, EventArgs e)
        {
            if (DeleteAllFilters_Clicked != null)
            {
                DeleteAllFilters_Clicked(sender, e);
            }
        }

        protected void OnEditCriteria_Clicked(object sender, ObjectEventArgs e)
        {
            if (EditCriteria_Clicked != null)
            {
                EditCriteria_Clicked(sender, e);
            }
        }

        #endregion

        #region PRIVATE

        private void FillIsComboBoxList()
        {
            var isComboBoxColumn = grdDataFilter.Columns[COLUMN_ISTYPE] as GridViewComboBoxColumn;
            if (isComboBoxColumn != null)
            {
                isComboBoxColumn.DisplayMember = @"Key";
                isComboBoxColumn.ValueMember = @"Value";
                isComboBoxColumn.DataSource = FilterIsTypeUtil.GetKeyValuePairs();
            }
        }

        private void FillOperationComboBoxList()
        {
            var operationComboBoxColumn = grdDataFilter.Columns[COLUMN_OPERATOR] as GridViewComboBoxColumn;
            if (operationComboBoxColumn != null)
            {
                operationComboBoxColumn.DisplayMember = @"Key";
                operationComboBoxColumn.ValueMember = @"Value";
                // Only the operation types listed in HL7MessageFilter.OperationTypes are offered,
                // each mapped to key/value pairs.
                operationComboBoxColumn.DataSource = FilterOperationTypeUtil.GetKeyValuePairs(HL7MessageFilter.OperationTypes);
            }
        }

        private void FillOperatorTypeComboboxList()
        {
            var operationComboBoxColumn = grdDataFilter.Columns[COLUMN_OPERATOR_TYPE] as GridViewComboBoxColumn;
            if (operationComboBoxColumn != null)
            {
                // OperatorType.None is excluded, so a row can only pick a real operator.
                operationComboBoxColumn.DataSource = OperatorTypeUtil.GetKeyValuePairs()
                    .Where(entry => entry.Value != OperatorType.None);
            }
        }

        private void FillFieldRepetitionComboboxList()
        {
            var fieldRepetitionComboBoxColumn = grdDataFilter.Columns[COLUMN_FIELD_REPETITION] as GridViewComboBoxColumn;

            if (fieldRepetitionComboBoxColumn != null)
            {
                // The list holds "-" followed by the strings "1" through "100", 101 entries in
                // all, stored as strings rather than numbers.
                var items = new List<string> { "-" };

                for (int i = 1; i <= 100; i++)
                {
                    items.Add(i.ToString());
                }

                fieldRepetitionComboBoxColumn.DataSource = items;
            }
        }

        /// <summary>
        /// The criteria column's custom edit is enabled only when both advanced mode and the
        /// SetVisibility flag are on. For example, advanced mode on with the flag off leaves it
        /// disabled.
        /// </summary>
        private void UpdateEditCriteriaVisibility()
        {
            var criteriaColumn = grdDataFilter.Columns[COLUMN_CRITERIA];
            // The options object lives in the column's Tag and is created on first use, so later
            // calls only update the flag.
            if (criteriaColumn.Tag == null)
            {
                criteriaColumn.Tag = new GridViewColumnOptions();
            }

            (criteriaColumn.Tag as GridViewColumnOptions).IsCustomEditEnabled = (_advancedMode && _editCriteriaEnabled);
        }
        #endregion

        #region BASECONTROL

        /// <summary>
        /// Detaches every grid handler, unbinds and disposes the grid, releases the model's
        /// subscriptions and unregisters from the presenter.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    grdDataFilter.CellEditorInitialized -= grdDataFilter_CellEditorInitialized;
                    grdDataFilter.RowSelectionChanged -= grdDataFilter_RowSelectionChanged;
                    grdDataFilter.CellValueChanged -= grdDataFilter_CellValueChanged;
                    grdDataFilter.AddClick -= grdDataFilter_AddClick;
                    grdDataFilter.EditorRequired -= grdDataFilter_EditorRequired;
                    grdDataFilter.CellEndEdit -= grdDataFilter_CellEndEdit;
                    grdDataFilter.CheckAll_Clicked -= grdDataFilter_CheckAll_Clicked;
                    grdDataFilter.DeleteAll_Clicked -= grdDataFilter_DeleteAll_Clicked;
                    grdDataFilter.CustomSorting -= grdDataFilter_CustomSorting;
                    grdDataFilter.EditCellClick -= grdDataFilter_EditClick;
                    grdDataFilter.DragEnter -= grdDataFilter_DragEnter;
                    grdDataFilter.DragDrop -= grdDataFilter_DragDrop;

                    // The data source is cleared before the grid is disposed so the grid drops its
                    // binding to the model's list first.
                    grdDataFilter.DataSource = null;
                    grdDataFilter.Dispose();
                    grdDataFilter = null;

                    if (_logDataFilter != null)
                    {
                        if (_logDataFilter.DataFilters != null)
                        {
                            _logDataFilter.DataFilters.ListChanged -= DataFilters_ListChanged;
                        }

                        _logDataFilter.DataChanged -= logDataFilter_DataChanged;
                        _logDataFilter = null;
                    }

                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                        _presenter = null;
                    }
                }
                catch { }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
