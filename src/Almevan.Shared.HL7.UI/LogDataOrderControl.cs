/*
 * Shows an ordered list of log data order entries in a grid bound to the DataOrders of a
 * LogDataOrderModel, and passes user actions on as events to the presenter that the constructor
 * registers. The segment, field, component and subcomponent combo editors get their choices from
 * the model's SpecificationDefinition, narrowed by the row's earlier choices, and they write the
 * chosen value back into the row's entry model. When a row is added, a cell changes or the model
 * reports an added item, UpdateRowCombo rewrites the row's field, component and subcomponent cells
 * with names looked up in the specification. InitializeDisplay fills the order type choices, and
 * the SegmentList setter fills the segment choices behind a leading "-" entry. LogDataOrder must
 * be set before rows are added or edited, because every lookup reads its SpecificationDefinition.
 */
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Presentation.Util;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
using TelerikCommon = Telerik.WinControls;
using Resource = Almevan.Shared.HL7.UI.Resources.Resource;
using Almevan.Shared.HL7.Util;

namespace Almevan.Shared.HL7.UI
{
    public partial class LogDataOrderControl : BaseControl, ILogDataOrderControlView
    {
        /// <summary>
        /// Presenter given in the constructor; it is unregistered and released in Dispose.
        /// </summary>
        private LogDataOrderControlPresenter _presenter;

        #region Columns

        /// <summary>
        /// These match the Name values of the grid columns and are used to look up columns, cells
        /// and sort descriptor property names. The Field, Component and SubComponent columns have
        /// no FieldName, so their cells are not bound and are filled only by UpdateRowCombo.
        /// </summary>
        private const string COLUMN_ENABLED = "Enabled";
        private const string COLUMN_SEGMENT = "Segment";
        private const string COLUMN_FIELD = "Field";
        private const string COLUMN_COMPONENT = "Component";
        private const string COLUMN_SUBCOMPONENT = "SubComponent";
        private const string COLUMN_ORDERTYPE = "OrderType";
        private const string COLUMN_MOVEUP = "MoveUp";
        private const string COLUMN_MOVEDOWN = "MoveDown";

        #endregion

        #region Constructor

        public LogDataOrderControl(LogDataOrderControlPresenter presenter)
        {
            _presenter = presenter;

            // InitializeComponent runs before registration, so the grid and its columns already
            // exist when the presenter receives this view.
            InitializeComponent();
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Events

        /// <summary>
        /// Handles DataChanged of the current model. Only an ItemAdded list change refreshes the
        /// names on all rows, but every change, of any kind, is passed on through
        /// DataOrder_DataChanged. If the refresh throws, the exception is logged and the change is
        /// not passed on.
        /// </summary>
        private void logDataOrder_DataChanged(object sender, EventArgs e)
        {
            try
            {
                if (e is ListChangedEventArgs && ((ListChangedEventArgs)e).ListChangedType == ListChangedType.ItemAdded)
                {
                    UpdateDisplayedElement();
                }

                OnDataOrder_DataChanged(sender, e);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Runs each time a cell editor opens. All four value handlers are removed first, so if the
        /// same editor object serves another column, only the handler for the current column stays
        /// attached and a choice made in Field cannot also be written to Segment.
        /// </summary>
        private void grdDataOrder_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            if (e != null)
            {
                try
                {
                    RadDropDownListEditor drop = e.ActiveEditor as RadDropDownListEditor;
                    if (drop != null)
                    {
                        if (e.Column is GridViewComboBoxColumn)
                        {
                            drop.ValueChanged -= new EventHandler(combo_Segment_ValueChanged);
                            drop.ValueChanged -= new EventHandler(combo_Field_ValueChanged);
                            drop.ValueChanged -= new EventHandler(combo_Component_ValueChanged);
                            drop.ValueChanged -= new EventHandler(combo_SubComponent_ValueChanged);

                            LogDataOrderEntryModel logOrderEntryModel = e.Row.DataBoundItem as LogDataOrderEntryModel;
                            if (logOrderEntryModel != null)
                            {
                                List<KeyValuePair<string, int>> list = null;
                                // Field choices depend on the row's segment, component choices on
                                // segment and field, and subcomponent choices on all three. For
                                // Segment and OrderType the list stays null, so the editor keeps
                                // the column's own DataSource, which SegmentList and
                                // FillOrderTypeComboBoxList fill; OrderType gets no value handler.
                                switch (e.Column.Name)
                                {
                                    case COLUMN_SEGMENT:
                                        drop.ValueChanged += new EventHandler(combo_Segment_ValueChanged);
                                        break;

                                    case COLUMN_FIELD:
                                        list = SpecificationDefinitionUtil.GetPossibleField(LogDataOrder.SpecificationDefinition, logOrderEntryModel.SegmentValue);
                                        drop.ValueChanged += new EventHandler(combo_Field_ValueChanged);
                                        break;

                                    case COLUMN_COMPONENT:
                                        list = SpecificationDefinitionUtil.GetPossibleComponent(LogDataOrder.SpecificationDefinition, logOrderEntryModel.SegmentValue, logOrderEntryModel.FieldValue);
                                        drop.ValueChanged += new EventHandler(combo_Component_ValueChanged);
                                        break;

                                    case COLUMN_SUBCOMPONENT:
                                        list = SpecificationDefinitionUtil.GetPossibleSubComponent(LogDataOrder.SpecificationDefinition, logOrderEntryModel.SegmentValue, logOrderEntryModel.FieldValue, logOrderEntryModel.ComponentValue);
                                        drop.ValueChanged += new EventHandler(combo_SubComponent_ValueChanged);
                                        break;
                                }

                                RadDropDownListEditorElement dropElement = drop.EditorElement as RadDropDownListEditorElement;

                                // Each pair shows its Key as text and yields its int Value as the
                                // editor value; the members are set before DataSource so the
                                // binding uses them from the start.
                                if (list != null && dropElement != null)
                                {
                                    dropElement.DisplayMember = "Key";
                                    dropElement.ValueMember = "Value";
                                    dropElement.DataSource = list;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorUtil.LogError(ex);
                }
            }
        }

        /// <summary>
        /// Writes the chosen segment into the grid's current entry as a string, and a null editor
        /// value stores null. The handler removes itself after the first change, so one editor
        /// session writes at most one value; the next CellEditorInitialized attaches it again.
        /// </summary>
        private void combo_Segment_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                RadDropDownListEditor drop = sender as RadDropDownListEditor;
                LogDataOrderEntryModel logOrderEntryModel = grdDataOrder.GetCurrentDataBoundItem() as LogDataOrderEntryModel;
                if (drop != null && logOrderEntryModel != null)
                {
                    drop.ValueChanged -= new EventHandler(combo_Segment_ValueChanged);
                    logOrderEntryModel.Segment = (drop.Value != null) ? drop.Value.ToString() : null;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Same pattern as the segment handler. The editor value here is the int Value of a pair
        /// from the list built in CellEditorInitialized and is stored in string form, so a value of
        /// 3 becomes "3".
        /// </summary>
        private void combo_Field_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                RadDropDownListEditor drop = sender as RadDropDownListEditor;
                LogDataOrderEntryModel logOrderEntryModel = grdDataOrder.GetCurrentDataBoundItem() as LogDataOrderEntryModel;
                if (drop != null && logOrderEntryModel != null)
                {
                    drop.ValueChanged -= new EventHandler(combo_Field_ValueChanged);
                    logOrderEntryModel.Field = (drop.Value != null) ? drop.Value.ToString() : null;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Same self-removing pattern; stores the chosen component value as a string on the current
        /// entry.
        /// </summary>
        private void combo_Component_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                RadDropDownListEditor drop = sender as RadDropDownListEditor;
                LogDataOrderEntryModel logOrderEntryModel = grdDataOrder.GetCurrentDataBoundItem() as LogDataOrderEntryModel;
                if (drop != null && logOrderEntryModel != null)
                {
                    drop.ValueChanged -= new EventHandler(combo_Component_ValueChanged);
                    logOrderEntryModel.Component = (drop.Value != null) ? drop.Value.ToString() : null;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Same self-removing pattern; stores the chosen subcomponent value as a string on the
        /// current entry.
        /// </summary>
        private void combo_SubComponent_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                RadDropDownListEditor drop = sender as RadDropDownListEditor;
                LogDataOrderEntryModel logOrderEntryModel = grdDataOrder.GetCurrentDataBoundItem() as LogDataOrderEntryModel;
                if (drop != null && logOrderEntryModel != null)
                {
                    drop.ValueChanged -= new EventHandler(combo_SubComponent_ValueChanged);
                    logOrderEntryModel.SubComponent = (drop.Value != null) ? drop.Value.ToString() : null;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Passes the grid's selection change straight to subscribers, keeping the grid as sender.
        /// </summary>
        private void grdDataOrder_RowSelectionChanged(object sender, Almevan.Shared.UI.Presentation.RowSelectionChangedEventArgs e)
        {
            OnGridDataOrder_SelectionChanged(sender, e);
        }

        /// <summary>
        /// A newly added row gets its name cells filled from the specification.
        /// </summary>
        private void grdDataOrder_RowAdded(object sender, GridViewRowEventArgs e)
        {
            try
            {
                UpdateRowCombo(e.Row);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Any cell change recomputes the three name cells of that row. UpdateRowCombo detaches
        /// this handler while it writes, so its own writes do not trigger this method again.
        /// </summary>
        private void grdDataOrder_CellValueChanged(object sender, GridViewCellEventArgs e)
        {
            try
            {
                UpdateRowCombo(e.Row);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// The cell arguments are dropped: subscribers get the grid as sender and null EventArgs,
        /// so the clicked cell is not passed on.
        /// </summary>
        private void grdDataOrder_MoveDownClick(object sender, GridViewCellEventArgs e)
        {
            OnGridDataOrder_MoveDown_Clicked(sender, null);
        }

        private void grdDataOrder_MoveUpClick(object sender, GridViewCellEventArgs e)
        {
            OnGridDataOrder_MoveUp_Clicked(sender, null);
        }

        /// <summary>
        /// Sender becomes this control rather than the grid; the check state arguments are passed
        /// through.
        /// </summary>
        private void grdDataOrder_CheckAll_Clicked(object sender, CheckAllClickedEventArgs e)
        {
            OnCheckAllOrders_Clicked(this, e);
        }

        /// <summary>
        /// Passed on with this control as sender and EventArgs.Empty.
        /// </summary>
        private void grdDataOrder_DeleteAll_Clicked(object sender, EventArgs e)
        {
            OnDeleteAllOrders_Clicked(this, EventArgs.Empty);
        }

        /// <summary>
        /// Compares rows by the entries' value properties instead of the cell text for Field,
        /// Component and SubComponent. Each sort descriptor in turn writes SortResult, so the last
        /// descriptor for which both values are non-null sets the result; descending order swaps
        /// the operands, so if comparable1.CompareTo(comparable2) gives -1, descending gives 1. For
        /// any other column both values stay null and the event is marked unhandled.
        /// </summary>
        private void grdDataOrder_CustomSorting(object sender, GridViewCustomSortingEventArgs e)
        {
            try
            {
                GridViewRowInfo row1 = e.Row1;
                GridViewRowInfo row2 = e.Row2;

                if (row1 != null && row2 != null)
                {
                    LogDataOrderEntryModel data1 = row1.DataBoundItem as LogDataOrderEntryModel;
                    LogDataOrderEntryModel data2 = row2.DataBoundItem as LogDataOrderEntryModel;

                    if (data1 != null && data2 != null)
                    {
                        foreach (SortDescriptor descriptor in grdDataOrder.SortDescriptors)
                        {
                            IComparable comparable1 = null;
                            IComparable comparable2 = null;
                            switch (descriptor.PropertyName)
                            {
                                case COLUMN_FIELD:
                                    comparable1 = data1.FieldValue;
                                    comparable2 = data2.FieldValue;
                                    break;

                                case COLUMN_COMPONENT:
                                    comparable1 = data1.ComponentValue;
                                    comparable2 = data2.ComponentValue;
                                    break;

                                case COLUMN_SUBCOMPONENT:
                                    comparable1 = data1.SubComponentValue;
                                    comparable2 = data2.SubComponentValue;
                                    break;
                            }

                            if (comparable1 != null && comparable2 != null)
                            {
                                e.SortResult = (descriptor.Direction == ListSortDirection.Ascending) ? comparable1.CompareTo(comparable2) : comparable2.CompareTo(comparable1);
                            }
                            else
                            {
                                e.Handled = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// The drag-enter decision is left entirely to LibraryDragDropUtil.
        /// </summary>
        private void grdDataOrder_DragEnter(object sender, DragEventArgs e)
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

        /// <summary>
        /// Only a drop that LibraryDragDropUtil turns into non-null arguments raises
        /// SearchAndFilterSettings_DragDrop; otherwise nothing is raised.
        /// </summary>
        private void grdDataOrder_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                LibraryDragDropEventArgs args = LibraryDragDropUtil.ManageDragDrop(e);
                if (args != null)
                {
                    OnSearchAndFilterSettings_DragDrop(args);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Backing model; Dispose also reads it to detach the DataChanged handler.
        /// </summary>
        private LogDataOrderModel _logDataOrder = null;
        public LogDataOrderModel LogDataOrder
        {
            get
            {
                return _logDataOrder;
            }
            // Moves the DataChanged subscription from the old model to the new one, so the old
            // model no longer drives this control. Editing is then enabled, since the designer
            // leaves the grid ReadOnly, DataOrders is bound through a new BindingSource, and the
            // names are refreshed on all rows. The value must be non-null because it is used at
            // once.
            set
            {
                if (_logDataOrder != null)
                    _logDataOrder.DataChanged -= logDataOrder_DataChanged;

                _logDataOrder = value;
                _logDataOrder.DataChanged += logDataOrder_DataChanged;
                grdDataOrder.ReadOnly = false;
                BindingSource bindingSource = new BindingSource();
                bindingSource.DataSource = _logDataOrder.DataOrders;
                grdDataOrder.DataSource = bindingSource;

                UpdateDisplayedElement();
            }
        }

        /// <summary>
        /// The grid's current bound item, or null when there is none or it is not an entry model.
        /// </summary>
        public LogDataOrderEntryModel SelectedDataOrder
        {
            get
            {
                return grdDataOrder.GetCurrentDataBoundItem() as LogDataOrderEntryModel;
            }
        }

        public List<string> SegmentList
        {
            get
            {
                // Returns the segment keys in the column's list without the "-" entry. The result
                // is empty if the column is missing or its DataSource is not a list of string
                // pairs.
                GridViewComboBoxColumn segmentColumn = grdDataOrder.Columns[COLUMN_SEGMENT] as GridViewComboBoxColumn;
                List<string> list = new List<string>();

                if (segmentColumn != null)
                {
                    List<KeyValuePair<string, string>> kvlist = segmentColumn.DataSource as List<KeyValuePair<string, string>>;

                    if (kvlist != null)
                    {
                        foreach (var item in kvlist)
                        {
                            if (!item.Key.Equals("-"))
                            {
                                list.Add(item.Key);
                            }
                        }
                    }
                }

                return list;
            }
            set
            {
                // Always puts "-" first, so a null value leaves only that entry. For example,
                // setting {"A", "B"} gives the source [-, A, B], and reading it back returns [A,
                // B].
                GridViewComboBoxColumn segmentColumn = grdDataOrder.Columns[COLUMN_SEGMENT] as GridViewComboBoxColumn;

                if (segmentColumn != null)
                {
                    List<KeyValuePair<String, String>> kvlist = new List<KeyValuePair<String, String>>();
                    kvlist.Add(new KeyValuePair<string, string>("-", "-"));

                    if (value != null)
                    {
                        foreach (String item in value)
                        {
                            kvlist.Add(new KeyValuePair<string, string>(item, item));
                        }
                    }
                    segmentColumn.DataSource = kvlist;
                    segmentColumn.DisplayMember = "Key";
                    segmentColumn.ValueMember = "Value";
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Recomputes the name cells of every row; the LogDataOrder setter and the ItemAdded change
        /// call it.
        /// </summary>
        public void UpdateDisplayedElement()
        {
            foreach (GridViewRowInfo rowInfo in grdDataOrder.Rows)
            {
                UpdateRowCombo(rowInfo);
            }
        }

        /// <summary>
        /// Fills only the order type choices; the segment choices come through SegmentList.
        /// </summary>
        public void InitializeDisplay()
        {
            FillOrderTypeComboBoxList();
        }

        #endregion

        #region Event Member

        /// <summary>
        /// Each raise helper invokes its event only when it has subscribers, passing on the given
        /// sender and arguments.
        /// </summary>
        protected void OnSearchAndFilterSettings_DragDrop(LibraryDragDropEventArgs e)
        {
            if (SearchAndFilterSettings_DragDrop != null)
                SearchAndFilterSettings_DragDrop(this, e);
        }

        protected void OnDataOrder_DataChanged(object sender, EventArgs e)
        {
            if (DataOrder_DataChanged != null)
                DataOrder_DataChanged(sender, e);
        }

        protected void OnGridDataOrder_SelectionChanged(object sender, Almevan.Shared.UI.Presentation.RowSelectionChangedEventArgs e)
        {
            if (GridDataOrder_SelectionChanged != null)
                GridDataOrder_SelectionChanged(sender, e);
        }

        protected void OnGridDataOrder_MoveUp_Clicked(object sender, EventArgs e)
        {
            if (GridDataOrder_MoveUp_Clicked != null)
                GridDataOrder_MoveUp_Clicked(sender, e);
        }

        protected void OnAddOrder_Clicked(object sender, EventArgs e)
        {
            if (AddOrder_Clicked != null)
                AddOrder_Clicked(sender, e);
        }

        protected void OnGridDataOrder_MoveDown_Clicked(object sender, EventArgs e)
        {
            if (GridDataOrder_MoveDown_Clicked != null)
                GridDataOrder_MoveDown_Clicked(sender, e);
        }

        protected void OnCheckAllOrders_Clicked(object sender, CheckAllClickedEventArgs e)
        {
            if (CheckAllOrders_Clicked != null)
                CheckAllOrders_Clicked(sender, e);
        }

        protected void OnDeleteAllOrders_Clicked(object sender, EventArgs e)
        {
            if (DeleteAllOrders_Clicked != null)
                DeleteAllOrders_Clicked(sender, e);
        }

        #endregion

        #region Event
        // Description:
        // All event used for ILogDataOrderControlView
        public event EventHandler<LibraryDragDropEventArgs> SearchAndFilterSettings_DragDrop;

        public event EventHandler<EventArgs> DataOrder_DataChanged;

        public event EventHandler<Almevan.Shared.UI.Presentation.RowSelectionChangedEventArgs> GridDataOrder_SelectionChanged;

        public event EventHandler<EventArgs> GridDataOrder_MoveUp_Clicked;

        public event EventHandler<EventArgs> GridDataOrder_MoveDown_Clicked;

        public event EventHandler<EventArgs> AddOrder_Clicked;

        public event EventHandler<CheckAllClickedEventArgs> CheckAllOrders_Clicked;

        public event EventHandler<EventArgs> DeleteAllOrders_Clicked;

        #endregion

        #region Private Methods

        /// <summary>
        /// Writes the name cells from specification lookups that use the row's segment, field,
        /// component and subcomponent values. CellValueChanged is detached during the three writes
        /// so they do not call grdDataOrder_CellValueChanged and come back here, then it is
        /// attached again.
        /// </summary>
        private void UpdateRowCombo(GridViewRowInfo row)
        {
            if (row != null)
            {
                LogDataOrderEntryModel drop = row.DataBoundItem as LogDataOrderEntryModel;
                if (drop != null)
                {
                    grdDataOrder.CellValueChanged -= grdDataOrder_CellValueChanged;

                    row.Cells[COLUMN_FIELD].Value = SpecificationDefinitionUtil.GetFieldName(LogDataOrder.SpecificationDefinition, drop.SegmentValue, drop.FieldValue);
                    row.Cells[COLUMN_COMPONENT].Value = SpecificationDefinitionUtil.GetComponentName(LogDataOrder.SpecificationDefinition, drop.SegmentValue, drop.FieldValue, drop.ComponentValue);
                    row.Cells[COLUMN_SUBCOMPONENT].Value = SpecificationDefinitionUtil.GetSubComponentName(LogDataOrder.SpecificationDefinition, drop.SegmentValue, drop.FieldValue, drop.ComponentValue, drop.SubComponentValue);

                    grdDataOrder.CellValueChanged += grdDataOrder_CellValueChanged;
                }
            }
        }

        /// <summary>
        /// Adds one pair per LogDataOrderType member, with its display name as text and the enum
        /// value as the value. Display and value members are set before DataSource.
        /// </summary>
        private void FillOrderTypeComboBoxList()
        {
            GridViewComboBoxColumn orderTypeColumn = grdDataOrder.Columns[COLUMN_ORDERTYPE] as GridViewComboBoxColumn;

            if (orderTypeColumn != null)
            {
                List<KeyValuePair<string, LogDataOrderType>> kvlist = new List<KeyValuePair<string, LogDataOrderType>>();
                foreach (LogDataOrderType item in Enum.GetValues(typeof(LogDataOrderType)))
                {
                    kvlist.Add(new KeyValuePair<string, LogDataOrderType>(LogDataOrderTypeUtil.GetDisplayName(item), item));
                }
                orderTypeColumn.DisplayMember = "Key";
                orderTypeColumn.ValueMember = "Value";
                orderTypeColumn.DataSource = kvlist;
            }
        }

        #endregion

        #region IDisposable Support

        /// <summary>
        /// On disposing, detaches every grid handler the designer attached, unbinds and disposes
        /// the grid, detaches from the model and unregisters from the presenter. Exceptions in
        /// these steps are swallowed, so components and the base Dispose still run.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    grdDataOrder.CellEditorInitialized -= grdDataOrder_CellEditorInitialized;
                    grdDataOrder.RowSelectionChanged -= grdDataOrder_RowSelectionChanged;
                    grdDataOrder.RowAdded -= grdDataOrder_RowAdded;
                    grdDataOrder.CellValueChanged -= grdDataOrder_CellValueChanged;
                    grdDataOrder.MoveDownClick -= grdDataOrder_MoveDownClick;
                    grdDataOrder.MoveUpClick -= grdDataOrder_MoveUpClick;
                    grdDataOrder.CheckAll_Clicked -= grdDataOrder_CheckAll_Clicked;
                    grdDataOrder.DeleteAll_Clicked -= grdDataOrder_DeleteAll_Clicked;
                    grdDataOrder.CustomSorting -= grdDataOrder_CustomSorting;
                    grdDataOrder.DragEnter -= grdDataOrder_DragEnter;
                    grdDataOrder.DragDrop -= grdDataOrder_DragDrop;

                    grdDataOrder.DataSource = null;
                    grdDataOrder.Dispose();
                    grdDataOrder = null;

                    if (_logDataOrder != null)
                    {
                        _logDataOrder.DataChanged -= logDataOrder_DataChanged;
                        _logDataOrder = null;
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
