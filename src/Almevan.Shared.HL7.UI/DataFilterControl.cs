/*
 * Shows the entries of a DataFilterModel in an editable grid. Grid actions (add, check all, delete
 * one, delete all, drag-drop, action requests) are relayed as events for the presenter, and the
 * model's Entries_Changed is forwarded as DataFilters_Changed. Setting DataFilter moves that
 * subscription from the old model to the new one and rebinds the grid through a fresh
 * BindingSource. Mode switches the grid between a basic layout and an advanced one with extra
 * columns and row reordering. Dropdown editors get their choices when they open, from the model's
 * specification definition, segment names and entries. The Criteria of InTable entries is picked
 * from the specification's tables.
 */
#region Using Directives

using System;
using System.ComponentModel;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.UI.Resources;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Presentation.Util;
using Almevan.Shared.Util;
using Telerik.WinControls.UI;
using System.Linq;

#endregion

namespace Almevan.Shared.HL7.UI {

   public partial class DataFilterControl : BaseControl, IDataFilterControlView {

      #region Constants

      /// <summary>
      /// These names are used both to index grid columns and to compare against e.Column.Name in
      /// the edit handlers, so they must match the grid's own column names.
      /// </summary>
      private const string COLUMN_ENABLED = "Enabled";
      private const string COLUMN_SEGMENT = "Segment";
      private const string COLUMN_FIELD = "Field";
      private const string COLUMN_FIELD_REPETITION = "FieldRepetition";
      private const string COLUMN_COMPONENT = "Component";
      private const string COLUMN_SUBCOMPONENT = "SubComponent";
      private const string COLUMN_ISTYPE = "IsType";
      private const string COLUMN_OPERATOR = "OperationType";
      private const string COLUMN_CRITERIA = "Criteria";
      private const string COLUMN_OPERATOR_TYPE = "OperatorType";
      private const string COLUMN_OPENING_PARENTHESES = "OpeningParentheses";
      private const string COLUMN_CLOSING_PARENTHESES = "ClosingParentheses";
      private const string COLUMN_DESCRIPTION = "Description";

      #endregion Constants

      #region Attributes & Properties

      #region Presentation

      private DataFilterControlPresenter _presenter;

      #endregion Presentation

      /// <summary>
      /// This is the bound model. The DataFilter setter keeps this control's Entries_Changed
      /// handler attached to it and to no earlier model.
      /// </summary>
      private DataFilterModel _dataFilter;

      /// <summary>
      /// Only the Mode setter reads this. Description shows only when this is true and the mode is
      /// Advanced, so it must be set before Mode to take effect.
      /// </summary>
      public bool DescriptionAvailable { get; set; }

      public DataFilterModel DataFilter {
         get { return _dataFilter; }
         set {
            // The old model is detached first, so it stops raising DataFilters_Changed through
            // this control once replaced. Null old or new values are skipped.
            DataFilterModel entryOld = _dataFilter;
            if (entryOld != null) {
               entryOld.Entries_Changed -= dataFilter_Entries_Changed;
            }

            _dataFilter = value;
            // Rebinds the grid to the new entries, or leaves it unbound when the value is null.
            // Setting the same model again detaches and reattaches, leaving a single subscription.
            ResetDataFilterBindings();

            DataFilterModel entry = _dataFilter;
            if (entry != null) {
               entry.Entries_Changed += dataFilter_Entries_Changed;
            }
         }
      }

      private void dataFilter_Entries_Changed(object sender, ListChangedEventArgs e) {
         OnDataFilters_Changed(e);
      }

      BasicAdvancedMode _basicAdvancedMode;

      /// <summary>
      /// Mode drives the grid layout. Advanced and Basic are told apart only by comparing with
      /// BasicAdvancedMode.Advanced.
      /// </summary>
      public BasicAdvancedMode Mode {
         get { return _basicAdvancedMode; }
         set {
            _basicAdvancedMode = value;
            bool advancedView = (_basicAdvancedMode == BasicAdvancedMode.Advanced);
            // DeferRefresh batches the layout changes below into one grid refresh when the using
            // block ends.
            using (grdDataFilters.DeferRefresh()) {
               // The advanced view swaps grouping, filtering and sorting for manual row
               // reordering. For example, Advanced gives EnableSorting false and
               // AllowBoundModeRowReorder true, and Basic gives the reverse.
               grdDataFilters.EnableGrouping = !advancedView;
               grdDataFilters.EnableFiltering = !advancedView;
               grdDataFilters.EnableSorting = !advancedView;
               grdDataFilters.AllowBoundModeRowReorder = advancedView;
               // Repetition, operator type and both parentheses columns are visible only in
               // Advanced mode.
               grdDataFilters.Columns[COLUMN_FIELD_REPETITION].IsVisible = advancedView;
               grdDataFilters.Columns[COLUMN_OPERATOR_TYPE].IsVisible = advancedView;
               grdDataFilters.Columns[COLUMN_OPENING_PARENTHESES].IsVisible = advancedView;
               grdDataFilters.Columns[COLUMN_CLOSING_PARENTHESES].IsVisible = advancedView;
               grdDataFilters.Columns[COLUMN_DESCRIPTION].IsVisible = DescriptionAvailable && advancedView;
            }
         }
      }

      bool _isReadOnly;

      /// <summary>
      /// Read-only locks grid editing, and the drag handlers also refuse drops while it is set.
      /// </summary>
      public bool IsReadOnly {
         get { return _isReadOnly; }
         set {
            _isReadOnly = value;
            grdDataFilters.ReadOnly = value;
         }
      }

      #endregion Attributes

      #region Events

      public event EventHandler<LibraryDragDropEventArgs> SearchAndFilterSettings_DragDrop;

      public event EventHandler<ListChangedEventArgs> DataFilters_Changed;

      public event EventHandler<GridViewActionsNeededEventArgs> DataFilters_Actions_Needed;

      public event EventHandler<EventArgs> AddDataFilter_Clicked;

      public event EventHandler<CheckAllClickedEventArgs> CheckAllDataFilters_Clicked;

      public event EventHandler<ObjectEventArgs> DeleteDataFilter_Clicked;

      public event EventHandler<EventArgs> DeleteAllDataFilters_Clicked;

      /// <summary>
      /// Each On method raises its event with this control as sender and does nothing when no
      /// handler is attached.
      /// </summary>
      protected void OnSearchAndFilterSettings_DragDrop(LibraryDragDropEventArgs e) {
         if (SearchAndFilterSettings_DragDrop != null) { SearchAndFilterSettings_DragDrop(this, e); }
      }

      protected void OnDataFilters_Actions_Needed(GridViewActionsNeededEventArgs e) {
         if (DataFilters_Actions_Needed != null) { DataFilters_Actions_Needed(this, e); }
      }

      protected void OnDataFilters_Changed(ListChangedEventArgs e) {
         if (DataFilters_Changed != null) { DataFilters_Changed(this, e); }
      }

      protected void OnAddDataFilter_Clicked(EventArgs e) {
         if (AddDataFilter_Clicked != null) { AddDataFilter_Clicked(this, e); }
      }

      protected void OnCheckAllDataFilters_Clicked(CheckAllClickedEventArgs e) {
         if (CheckAllDataFilters_Clicked != null) { CheckAllDataFilters_Clicked(this, e); }
      }

      protected void OnDeleteDataFilter_Clicked(ObjectEventArgs e) {
         if (DeleteDataFilter_Clicked != null) { DeleteDataFilter_Clicked(this, e); }
      }

      protected void OnDeleteAllDataFilters_Clicked(EventArgs e) {
         if (DeleteAllDataFilters_Clicked != null) { DeleteAllDataFilters_Clicked(this, e); }
      }

      #endregion Events

      #region Constructors

      /// <summary>
      /// Display setup follows InitializeComponent and precedes RegisterView, so the presenter
      /// registers a view whose columns are already configured.
      /// </summary>
      public DataFilterControl(DataFilterControlPresenter presenter) {
         _presenter = presenter;
         InitializeComponent();
         InitializeDisplay();
         _presenter.RegisterView(this, Resource.ResourceManager);
      }

      #endregion Constructors

      #region Graphical Experience

      private void InitializeDisplay() {
         // Starts in Basic mode, which hides the advanced-only columns until Mode is set to
         // Advanced.
         Mode = BasicAdvancedMode.Basic;

         // Each combo column shows the Key of its key/value pairs and stores the Value in the
         // entry. A column that is missing or is not a combo column is skipped.
         GridViewComboBoxColumn isTypeColumn = grdDataFilters.Columns[COLUMN_ISTYPE] as GridViewComboBoxColumn;
         if (isTypeColumn != null) {
            isTypeColumn.DisplayMember = "Key";  // Do not localize
            isTypeColumn.ValueMember = "Value";  // Do not localize
            isTypeColumn.DataSource = FilterIsTypeUtil.GetKeyValuePairs();
         }

         GridViewComboBoxColumn operatorColumn = grdDataFilters.Columns[COLUMN_OPERATOR] as GridViewComboBoxColumn;
         if (operatorColumn != null) {
            operatorColumn.DisplayMember = "Key";  // Do not localize
            operatorColumn.ValueMember = "Value";  // Do not localize
            // Operator choices are limited to HL7MessageFilter.OperationTypes.
            operatorColumn.DataSource = FilterOperationTypeUtil.GetKeyValuePairs(HL7MessageFilter.OperationTypes);
         }

         GridViewComboBoxColumn operatorTypeColumn = grdDataFilters.Columns[COLUMN_OPERATOR_TYPE] as GridViewComboBoxColumn;
         if (operatorTypeColumn != null) {
            operatorTypeColumn.DisplayMember = "Key";  // Do not localize
            operatorTypeColumn.ValueMember = "Value";  // Do not localize
            // OperatorType.None is left out of the operator-type choices.
            operatorTypeColumn.DataSource = OperatorTypeUtil.GetKeyValuePairsExcept(OperatorType.None); ;
         }

         GridViewComboBoxColumn fieldRepetitionVariableColumn = grdDataFilters.Columns[COLUMN_FIELD_REPETITION] as GridViewComboBoxColumn;
         if (fieldRepetitionVariableColumn != null) {
            // Repetition choices are "-" followed by "1" to "100", 101 strings in all, which is
            // why the list starts with that capacity. No display or value member is set, so each
            // string is both shown and used as the value.
            var values = new System.Collections.Generic.List<string>(101) { "-" };
            for (int i = 1; i <= 100; i++) {
               values.Add(i.ToString());
            }
            fieldRepetitionVariableColumn.DataSource = values;
         }
      }

      private void ClearDataFilterBindings() {
         // Unbinds the grid. It runs before each rebind and on dispose.
         grdDataFilters.DataSource = null;
      }

      private void ResetDataFilterBindings() {
         ClearDataFilterBindings();

         if (DataFilter != null) {
            // Every rebind wraps Entries in a new BindingSource, so the grid never keeps a source
            // tied to a previous model.
            grdDataFilters.DataSource = new System.Windows.Forms.BindingSource { DataSource = DataFilter.Entries };
         }
      }

      #endregion Graphical Experience

      #region Overrides

      protected override void Dispose(bool disposing) {
         if (disposing) {
            // A failure during cleanup is swallowed, so disposing components and calling
            // base.Dispose still run.
            try {
               ClearDataFilterBindings();

               // Grid handlers are detached so the grid no longer calls into the disposed control.
               grdDataFilters.Actions_Needed -= grdDataFilters_Actions_Needed;
               grdDataFilters.AddClick -= grdDataFilters_AddClick;
               grdDataFilters.CellBeginEdit -= grdDataFilters_CellBeginEdit;
               grdDataFilters.CellEditorInitialized -= grdDataFilters_CellEditorInitialized;
               grdDataFilters.CellEndEdit -= grdDataFilters_CellEndEdit;
               grdDataFilters.CheckAll_Clicked -= grdDataFilters_CheckAll_Clicked;
               grdDataFilters.DeleteAll_Clicked -= grdDataFilters_DeleteAll_Clicked;
               grdDataFilters.DeleteClick -= grdDataFilters_DeleteClick;
               grdDataFilters.EditorRequired -= grdDataFilters_EditorRequired;
               grdDataFilters.DragEnter -= grdDataFilters_DragEnter;
               grdDataFilters.DragDrop -= grdDataFilters_DragDrop;

               // The model's handler is removed too, so a model outliving this control no longer
               // references it.
               DataFilterModel dataFilter = _dataFilter;
               if (dataFilter != null) {
                  dataFilter.Entries_Changed -= dataFilter_Entries_Changed;
               }

               // The presenter is told to drop this view before the control's components are
               // disposed.
               DataFilterControlPresenter presenter = _presenter;
               if (presenter != null) {
                  presenter.UnregisterView();
               }
            } catch { /* ignored */ }

            if (components != null) {
               components.Dispose();
            }
         }

         base.Dispose(disposing);
      }

      #endregion Overrides

      private void grdDataFilters_Actions_Needed(object sender, GridViewActionsNeededEventArgs e) {
         OnDataFilters_Actions_Needed(e);
      }

      private void grdDataFilters_AddClick(object sender, EventArgs e) {
         OnAddDataFilter_Clicked(EventArgs.Empty);
      }

      private void grdDataFilters_CheckAll_Clicked(object sender, CheckAllClickedEventArgs e) {
         OnCheckAllDataFilters_Clicked(e);
      }

      private void grdDataFilters_DeleteAll_Clicked(object sender, EventArgs e) {
         OnDeleteAllDataFilters_Clicked(EventArgs.Empty);
      }

      private void grdDataFilters_DeleteClick(object sender, GridViewCellEventArgs e) {
         // A click with no row passes null as the item to delete.
         OnDeleteDataFilter_Clicked(new ObjectEventArgs(e.Row != null ? e.Row.DataBoundItem : null));
      }

      private void grdDataFilters_CellBeginEdit(object sender, GridViewCellCancelEventArgs e) {
         // These grid handlers log any exception through ErrorUtil and do not rethrow it, so a
         // failure stays inside the handler.
         try {
            // Only the entry at index 0 has its operator-type edit cancelled. Every later entry
            // keeps it editable, and so does an entry not found, where IndexOf returns -1.
            if (e.Column.Name == COLUMN_OPERATOR_TYPE && e.Row.DataBoundItem is LogDataFilterEntryModel) {
               e.Cancel = DataFilter.Entries.IndexOf((LogDataFilterEntryModel)e.Row.DataBoundItem) == 0;
            }
         } catch (Exception ex) { ErrorUtil.LogError(ex); }
      }

      private void grdDataFilters_CellEndEdit(object sender, GridViewCellEventArgs e) {
         try {
            // Runs after an InTable criteria edit set up in the EditorRequired handler. It unhooks
            // itself and turns auto-commit back on for the edits that follow.
            grdDataFilters.CellEndEdit -= grdDataFilters_CellEndEdit;
            grdDataFilters.AutoCommitOnValueChanged = true;
         } catch (Exception ex) { ErrorUtil.LogError(ex); }
      }

      private void grdDataFilters_EditorRequired(object sender, EditorRequiredEventArgs e) {
         try {
            GridDataCellElement currentCell = grdDataFilters.CurrentCell;
            GridViewRowInfo row = currentCell?.RowInfo;
            GridViewColumn col = currentCell?.ColumnInfo;
            var dataFilterEntry = row?.DataBoundItem as LogDataFilterEntryModel;

            string columnName = col?.Name ?? string.Empty;
            // Only the Criteria cell of an entry whose operation is InTable gets a custom editor;
            // every other cell keeps the grid's default editor.
            if (dataFilterEntry != null && columnName == COLUMN_CRITERIA && dataFilterEntry.OperationType == FilterOperationType.InTable) {
               // Removing before adding keeps a single CellEndEdit subscription even if the editor
               // is requested several times before the edit ends.
               grdDataFilters.CellEndEdit -= grdDataFilters_CellEndEdit;
               grdDataFilters.CellEndEdit += grdDataFilters_CellEndEdit;
               // Auto-commit is turned off while this dropdown edits, so selection changes are not
               // committed as they happen. CellEndEdit turns it back on.
               grdDataFilters.AutoCommitOnValueChanged = false;

               var dl = new CxDropDownListEditor() {
                  DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList
               };

               RadDropDownListEditorElement editorElement = dl.EditorElement as RadDropDownListEditorElement;
               // Fifteen items are listed before the dropdown needs a scrollbar.
               editorElement.DefaultItemsCountInDropDown = 15;  // Show more item before a scroll is required.

               editorElement.DisplayMember = "Key";
               editorElement.ValueMember = "Value";
               // Each specification table is listed by its LongName, with its Id as the value,
               // sorted by LongName. The Id is what gets written to the criteria.
               editorElement.DataSource = DataFilter.SpecificationDefinition.Tables.Values.Select(entry => new System.Collections.Generic.KeyValuePair<string, string>(entry.LongName, entry.Id)).OrderBy(entry => entry.Key);

               e.Editor = dl;
            }
         } catch (Exception ex) { ErrorUtil.LogError(ex); }
      }

      private void grdDataFilters_CellEditorInitialized(object sender, GridViewCellEventArgs e) {
         try {
            // Only dropdown editors on a row bound to a LogDataFilterEntryModel are filled; any
            // other editor is left as the grid made it.
            var drop = e.ActiveEditor as RadDropDownListEditor;
            if (drop != null) {
               LogDataFilterEntryModel dataFilterEntry = e.Row.DataBoundItem as LogDataFilterEntryModel;
               var editorElement = drop.EditorElement as RadDropDownListEditorElement;
               if (dataFilterEntry != null && editorElement != null) {

                  string columnName = e.Column.Name;
                  switch (columnName) {
                     case COLUMN_SEGMENT:
                        // Segment choices merge the model's SegmentNames, the specification's
                        // segment keys and the segments already typed in entries. Either of the
                        // first two sources may be missing.
                        System.Collections.Generic.HashSet<string> segmentsNames = (DataFilter.SegmentNames != null) ? new System.Collections.Generic.HashSet<string>(DataFilter.SegmentNames) : new System.Collections.Generic.HashSet<string>();
                        if (DataFilter.SpecificationDefinition != null) {
                           foreach (string key in DataFilter.SpecificationDefinition.Segments.Keys) {
                              segmentsNames.Add(key);
                           }
                        }

                        foreach (LogDataFilterEntryModel entry in DataFilter.Entries) {
                           // Typed segments are upper-cased before validation, so "obx" is offered
                           // as "OBX" if HL7Util.IsValidSegment accepts it.
                           string segment = entry.Segment.ToUpper();
                           if (HL7Util.IsValidSegment(segment)) {
                              segmentsNames.Add(segment);
                           }
                        }

                        // The HashSet removes duplicates across the three sources. For example,
                        // SegmentNames {PID}, specification {MSH, PID} and an entry "pid" give the
                        // sorted list MSH, PID.
                        editorElement.DataSource = segmentsNames.OrderBy(entry => entry).ToList();
                        break;
                     case COLUMN_FIELD:
                        editorElement.DisplayMember = "Key";
                        editorElement.ValueMember = "Value";
                        // Field choices depend on the segment already chosen in the same entry.
                        // Component and subcomponent narrow further using the entry's field and
                        // component values.
                        editorElement.DataSource = SpecificationDefinitionUtil.GetPossibleField(DataFilter.SpecificationDefinition, dataFilterEntry.SegmentValue);
                        break;
                     case COLUMN_COMPONENT:
                        editorElement.DisplayMember = "Key";
                        editorElement.ValueMember = "Value";
                        editorElement.DataSource = SpecificationDefinitionUtil.GetPossibleComponent(DataFilter.SpecificationDefinition, dataFilterEntry.SegmentValue, dataFilterEntry.FieldValue);
                        break;
                     case COLUMN_SUBCOMPONENT:
                        editorElement.DisplayMember = "Key";
                        editorElement.ValueMember = "Value";
                        editorElement.DataSource = SpecificationDefinitionUtil.GetPossibleSubComponent(DataFilter.SpecificationDefinition, dataFilterEntry.SegmentValue, dataFilterEntry.FieldValue, dataFilterEntry.ComponentValue);
                        break;
                  }
               }
            }
         } catch (Exception ex) { ErrorUtil.LogError(ex); }
      }

      #region Drag & Drop

      private void grdDataFilters_DragEnter(object sender, System.Windows.Forms.DragEventArgs e) {
         try {
            // Drags are ignored while read-only, so nothing can be dropped onto a locked grid.
            if (!IsReadOnly) {
               LibraryDragDropUtil.ManageDragEnter(e);
            }
         } catch (Exception ex) { ErrorUtil.LogError(ex); }
      }

      private void grdDataFilters_DragDrop(object sender, System.Windows.Forms.DragEventArgs e) {
         try {
            if (!IsReadOnly) {
               // A null result from ManageDragDrop is not forwarded; only a non-null one raises
               // SearchAndFilterSettings_DragDrop.
               LibraryDragDropEventArgs newArgs = LibraryDragDropUtil.ManageDragDrop(e);
               if (newArgs != null) {
                  OnSearchAndFilterSettings_DragDrop(newArgs);
               }
            }
         } catch (Exception ex) { ErrorUtil.LogError(ex); }
      }

      #endregion Drag & Drop

   }
}
