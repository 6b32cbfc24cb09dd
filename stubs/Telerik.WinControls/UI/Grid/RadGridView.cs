// Stands in for Telerik WinControls (no registry serves it): RadGridView, a data grid shown with a Windows Forms DataGridView.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Data;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A grid of rows and columns: binds to a data source (or holds its own rows), filters, sorts and
    /// groups them through its descriptors, lets the user edit cells and raises the cell events. It shows
    /// its template through a DataGridView in virtual mode, which it fills and whose events it translates.
    /// </summary>
    public partial class RadGridView : RadControl, IElementHitTester, IElementTreeOwner
    {
        #region Fields

        private readonly GridHost _view;
        private readonly FlowLayoutPanel _bottomStrip;
        private readonly MasterGridViewTemplate _template;
        private readonly GridTableElement _tableElement;
        private readonly RadGridViewElement _gridViewElement;
        private readonly BaseGridBehavior _gridBehavior;
        private readonly RadScrollBarElement _hScrollBar;
        private readonly RadScrollBarElement _vScrollBar;
        private readonly Dictionary<GridViewColumn, GridHeaderCellElement> _headerCells = new Dictionary<GridViewColumn, GridHeaderCellElement>();
        private readonly Dictionary<GridViewRowInfo, GridRowElement> _rowElements = new Dictionary<GridViewRowInfo, GridRowElement>();
        private readonly Dictionary<Tuple<GridViewRowInfo, GridViewColumn>, GridCellElement> _cellElements = new Dictionary<Tuple<GridViewRowInfo, GridViewColumn>, GridCellElement>();
        private GridTableHeaderRowElement _headerRowElement;
        private GridViewRowInfo _currentRow;
        private GridViewColumn _lastCurrentColumn;
        private bool _syncingView;
        private bool _columnsDirty;
        private int _deferCount;
        private bool _bottomStripDirty;
        private bool _formatting;
        private ViewDefinition _viewDefinition;

        #endregion

        #region Constructor

        public RadGridView()
        {
            _template = new MasterGridViewTemplate();
            _template.Owner = this;

            _view = new GridHost(this);
            _bottomStrip = new FlowLayoutPanel
            {
                Dock = DockStyle.Bottom,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                FlowDirection = FlowDirection.TopDown,
                WrapContents = false,
                BackColor = Color.White,
                Visible = false
            };
            Controls.Add(_view);
            Controls.Add(_bottomStrip);

            _hScrollBar = new RadScrollBarElement(() => _view.HorizontalScrollingOffset, value => _view.HorizontalScrollingOffset = value, () => _view.HorizontalScrollMaximum);
            // The vertical bar here counts rows, not pixels: its value is the index of the first
            // row shown, its maximum is the last row's index (0 with no rows), and a value outside
            // the rows is dropped. Telerik's own vertical scroll bar works in pixels, as the
            // horizontal bar here does.
            _vScrollBar = new RadScrollBarElement(() => Math.Max(0, _view.FirstDisplayedScrollingRowIndex), value =>
            {
                if (value >= 0 && value < _view.RowCount)
                {
                    _view.FirstDisplayedScrollingRowIndex = value;
                }
            }, () => Math.Max(0, _view.RowCount - 1));
            _tableElement = new GridTableElement(this, _hScrollBar, _vScrollBar);
            _gridViewElement = new RadGridViewElement(this, _tableElement);
            RootElement.Children.Add(_gridViewElement);
            _gridBehavior = new BaseGridBehavior(this);
            _headerRowElement = new GridTableHeaderRowElement(this, MasterView.TableHeaderRow);
            _headerRowElement.ElementTree = ElementTree;
            HookView();

            _template.SortDescriptors.CollectionChanged += (sender, e) => UpdateSortGlyphs();
            SyncViewSettings();
        }

        #endregion

        #region Events

        public event GridViewCellEventHandler CellClick;
        public event GridViewCellEventHandler CellDoubleClick;
        public event GridViewCellEventHandler CellValueChanged;
        public event GridViewCellEventHandler CellEditorInitialized;
        public event GridViewCellEventHandler CellEndEdit;
        public event GridViewCellCancelEventHandler CellBeginEdit;
        public event CellValidatingEventHandler CellValidating;
        public event CellValidatedEventHandler CellValidated;
        public event CellFormattingEventHandler CellFormatting;
        public event CellFormattingEventHandler ViewCellFormatting;
        public event RowFormattingEventHandler RowFormatting;
        public event CellMouseMoveEventHandler CellMouseMove;
        public event GridViewCellValueEventHandler CellValueNeeded;
        public event GridViewCellValueEventHandler CellValuePushed;
        public event CurrentRowChangedEventHandler CurrentRowChanged;
        public event EventHandler SelectionChanged;
        public event EditorRequiredEventHandler EditorRequired;
        public event GridViewCustomSortingEventHandler CustomSorting;
        public event GroupSummaryEvaluateEventHandler GroupSummaryEvaluate;
        public event System.Windows.Forms.ColumnWidthChangedEventHandler ColumnWidthChanged;
        public event GridViewCollectionChangedEventHandler RowsChanged;
        public event GridViewCollectionChangedEventHandler FilterChanged;
        public event GridViewCollectionChangedEventHandler GroupByChanged;
        public event GridViewBindingCompleteEventHandler DataBindingComplete;
        public event ContextMenuOpeningEventHandler ContextMenuOpening;
        public event GridViewRowCancelEventHandler UserDeletingRow;
        public event GridViewRowEventHandler UserDeletedRow;
        public event EventHandler ValueChanged;

        #endregion

        #region Properties: template and view

        /// <summary>The template of the grid (columns, rows, settings).</summary>
        [Browsable(false)]
        public MasterGridViewTemplate MasterTemplate
        {
            get { return _template; }
        }

        /// <summary>The view of the template.</summary>
        [Browsable(false)]
        public GridViewInfo MasterView
        {
            get { return _template.MasterViewInfo; }
        }

        [Browsable(false)]
        public RadGridViewElement GridViewElement
        {
            get { return _gridViewElement; }
        }

        [Browsable(false)]
        public GridTableElement TableElement
        {
            get { return _tableElement; }
        }

        /// <summary>The row behaviours of the grid.</summary>
        [Browsable(false)]
        public IGridBehavior GridBehavior
        {
            get { return _gridBehavior; }
        }

        [Browsable(false)]
        public GridViewColumnCollection Columns
        {
            get { return _template.Columns; }
        }

        [Browsable(false)]
        public GridViewRowCollection Rows
        {
            get { return _template.Rows; }
        }

        /// <summary>The data rows shown, in order.</summary>
        [Browsable(false)]
        public GridViewChildRowCollection ChildRows
        {
            get { return _template.ChildRows; }
        }

        /// <summary>The row groups (empty when not grouped).</summary>
        [Browsable(false)]
        public List<DataGroup> Groups
        {
            get { return _template.Groups; }
        }

        [Browsable(false)]
        public object DataSource
        {
            get { return _template.DataSource; }
            set { _template.DataSource = value; }
        }

        public string DataMember
        {
            get { return _template.DataMember; }
            set { _template.DataMember = value; }
        }

        [Browsable(false)]
        public SortDescriptorCollection SortDescriptors
        {
            get { return _template.SortDescriptors; }
        }

        [Browsable(false)]
        public GroupDescriptorCollection GroupDescriptors
        {
            get { return _template.GroupDescriptors; }
        }

        [Browsable(false)]
        public FilterDescriptorCollection FilterDescriptors
        {
            get { return _template.FilterDescriptors; }
        }

        public List<GridViewSummaryRowItem> SummaryRowsTop
        {
            get { return _template.SummaryRowsTop; }
        }

        /// <summary>The layout of the columns (column groups); kept for the callers, the view shows plain columns.</summary>
        public ViewDefinition ViewDefinition
        {
            get { return _viewDefinition ?? (_viewDefinition = new TableViewDefinition()); }
            set { _viewDefinition = value; }
        }

        /// <summary>
        /// The number of rows; in virtual mode, setting it makes that many rows whose values
        /// CellValueNeeded gives.
        /// </summary>
        [Browsable(false)]
        public int RowCount
        {
            get { return _template.Rows.Count; }
            set
            {
                if (!VirtualMode)
                {
                    return;
                }
                List<GridViewRowInfo> rows = Enumerable.Range(0, Math.Max(0, value)).Select(entry => (GridViewRowInfo)new GridViewDataRowInfo(MasterView)).ToList();
                _template.Rows.Reset(rows);
                _template.OnRowsChanged(NotifyCollectionChangedAction.Reset, null);
            }
        }

        /// <summary>The number of columns.</summary>
        [Browsable(false)]
        public int ColumnCount
        {
            get { return _template.Columns.Count; }
            set
            {
                if (!VirtualMode)
                {
                    return;
                }
                while (_template.Columns.Count < value)
                {
                    _template.Columns.Add(new GridViewTextBoxColumn("Column" + _template.Columns.Count));
                }
                while (_template.Columns.Count > value && value >= 0)
                {
                    _template.Columns.RemoveAt(_template.Columns.Count - 1);
                }
            }
        }

        /// <summary>Whether cell values come from CellValueNeeded instead of rows.</summary>
        public bool VirtualMode { get; set; }

        #endregion

        #region Properties: settings

        public bool ReadOnly
        {
            get { return _template.ReadOnly; }
            set
            {
                _template.ReadOnly = value;
                if (value)
                {
                    EndEdit();
                }
            }
        }

        public bool AllowAddNewRow
        {
            get { return _template.AllowAddNewRow; }
            set { _template.AllowAddNewRow = value; }
        }

        public bool AllowDeleteRow
        {
            get { return _template.AllowDeleteRow; }
            set { _template.AllowDeleteRow = value; }
        }

        public bool AllowEditRow
        {
            get { return _template.AllowEditRow; }
            set { _template.AllowEditRow = value; }
        }

        public bool AllowColumnReorder
        {
            get { return _template.AllowColumnReorder; }
            set
            {
                _template.AllowColumnReorder = value;
                SyncViewSettings();
            }
        }

        public bool AllowColumnResize
        {
            get { return _template.AllowColumnResize; }
            set
            {
                _template.AllowColumnResize = value;
                SyncViewSettings();
            }
        }

        public bool AllowRowResize
        {
            get { return _template.AllowRowResize; }
            set
            {
                _template.AllowRowResize = value;
                SyncViewSettings();
            }
        }

        public bool AllowCellContextMenu
        {
            get { return _template.AllowCellContextMenu; }
            set { _template.AllowCellContextMenu = value; }
        }

        public bool AllowColumnHeaderContextMenu
        {
            get { return _template.AllowColumnHeaderContextMenu; }
            set { _template.AllowColumnHeaderContextMenu = value; }
        }

        public bool AllowColumnChooser
        {
            get { return _template.AllowColumnChooser; }
            set { _template.AllowColumnChooser = value; }
        }

        public bool AllowRowReorder
        {
            get { return _template.AllowRowReorder; }
            set { _template.AllowRowReorder = value; }
        }

        public bool AutoGenerateColumns
        {
            get { return _template.AutoGenerateColumns; }
            set { _template.AutoGenerateColumns = value; }
        }

        public GridViewAutoSizeColumnsMode AutoSizeColumnsMode
        {
            get { return _template.AutoSizeColumnsMode; }
            set
            {
                _template.AutoSizeColumnsMode = value;
                SyncViewSettings();
            }
        }

        public bool EnableSorting
        {
            get { return _template.EnableSorting; }
            set
            {
                _template.EnableSorting = value;
                RefreshTemplate();
            }
        }

        public bool EnableCustomSorting
        {
            get { return _template.EnableCustomSorting; }
            set
            {
                _template.EnableCustomSorting = value;
                RefreshTemplate();
            }
        }

        public bool EnableGrouping
        {
            get { return _template.EnableGrouping; }
            set
            {
                _template.EnableGrouping = value;
                RefreshTemplate();
            }
        }

        public bool EnableFiltering
        {
            get { return _template.EnableFiltering; }
            set { _template.EnableFiltering = value; }
        }

        public bool ShowFilteringRow
        {
            get { return _template.ShowFilteringRow; }
            set { _template.ShowFilteringRow = value; }
        }

        public bool ShowHeaderCellButtons
        {
            get { return _template.ShowHeaderCellButtons; }
            set { _template.ShowHeaderCellButtons = value; }
        }

        public bool ShowRowHeaderColumn
        {
            get { return _template.ShowRowHeaderColumn; }
            set
            {
                _template.ShowRowHeaderColumn = value;
                SyncViewSettings();
            }
        }

        public bool ShowColumnHeaders
        {
            get { return _template.ShowColumnHeaders; }
            set
            {
                _template.ShowColumnHeaders = value;
                SyncViewSettings();
            }
        }

        public bool MultiSelect
        {
            get { return _template.MultiSelect; }
            set
            {
                _template.MultiSelect = value;
                SyncViewSettings();
            }
        }

        public bool ShowGroupPanel { get; set; }
        public bool EnableHotTracking { get; set; } = true;
        public bool AutoSizeRows { get; set; }
        public bool ShowNoDataText { get; set; } = true;
        public bool ShowRowErrors { get; set; } = true;
        public bool StandardTab { get; set; }

        /// <summary>What Enter does in a cell.</summary>
        public RadGridViewEnterKeyMode EnterKeyMode { get; set; }

        public override bool AllowDrop
        {
            get { return base.AllowDrop; }
            set
            {
                base.AllowDrop = value;
                _view.AllowDrop = value;
            }
        }

        public override ContextMenuStrip ContextMenuStrip
        {
            get { return base.ContextMenuStrip; }
            set
            {
                if (value != null)
                {
                    value.Opening += ContextMenuStrip_Opening;
                }
                base.ContextMenuStrip = value;
            }
        }

        /// <summary>
        /// Mono shows the grid's menu by itself on a right click, even with no entry (an empty box); Windows opens
        /// no menu without an entry.
        /// </summary>
        private static void ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            e.Cancel |= ((ContextMenuStrip)sender).Items.Count == 0;
        }

        public override Font Font
        {
            get { return base.Font; }
            set
            {
                base.Font = value;
                _view.Font = value;
            }
        }

        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;
                if (_view != null)
                {
                    _view.BackgroundColor = value;
                }
            }
        }

        #endregion

        #region Properties: current and selection

        /// <summary>The current row (null when none).</summary>
        [Browsable(false)]
        public GridViewRowInfo CurrentRow
        {
            get { return _currentRow; }
            set
            {
                if (value == null)
                {
                    EndEdit();
                    SetCurrent(null, CurrentColumn, true);
                    return;
                }
                SetCurrent(value, CurrentColumn ?? FirstVisibleColumn(), true);
            }
        }

        /// <summary>The column of the current cell.</summary>
        [Browsable(false)]
        public GridViewColumn CurrentColumn
        {
            get
            {
                DataGridViewCell cell = _view.CurrentCell;
                if (cell != null && cell.ColumnIndex >= 0 && cell.ColumnIndex < Columns.Count)
                {
                    return Columns[cell.ColumnIndex];
                }
                return _lastCurrentColumn;
            }
            set
            {
                _lastCurrentColumn = value;
                if (value != null && _currentRow != null)
                {
                    SetCurrent(_currentRow, value, true);
                }
            }
        }

        /// <summary>The current cell (null when there is no current row).</summary>
        [Browsable(false)]
        public GridDataCellElement CurrentCell
        {
            get
            {
                GridViewRowInfo row = _currentRow;
                GridViewColumn column = CurrentColumn;
                if (row == null || column == null)
                {
                    return null;
                }
                return GetCellElement(row, column) as GridDataCellElement;
            }
        }

        /// <summary>The selected rows, in view order.</summary>
        [Browsable(false)]
        public GridViewSelectedRowsCollection SelectedRows
        {
            get
            {
                List<GridViewRowInfo> rows = new List<GridViewRowInfo>();
                IList<GridViewRowInfo> viewRows = _template.ViewRows;
                foreach (DataGridViewRow row in _view.SelectedRows)
                {
                    if (row.Index >= 0 && row.Index < viewRows.Count && viewRows[row.Index].IsDataRow)
                    {
                        rows.Add(viewRows[row.Index]);
                    }
                }
                rows.Sort((left, right) => GetViewRowIndex(left).CompareTo(GetViewRowIndex(right)));
                return new GridViewSelectedRowsCollection(rows);
            }
        }

        #endregion

        #region Methods: public

        /// <summary>Suspends refreshing until the returned object is disposed.</summary>
        public IDisposable DeferRefresh()
        {
            _deferCount++;
            return new DeferToken(this);
        }

        /// <summary>Closes an update batch; with performUpdate the rows are worked out again.</summary>
        public void EndUpdate(bool performUpdate)
        {
            EndUpdate();
            if (performUpdate && !IsUpdating)
            {
                RefreshTemplate();
            }
        }

        /// <summary>Sizes every column to its content.</summary>
        public void BestFitColumns()
        {
            BestFitColumns(BestFitColumnMode.DisplayedCells);
        }

        public void BestFitColumns(BestFitColumnMode mode)
        {
            DataGridViewAutoSizeColumnMode autoSize = mode == BestFitColumnMode.HeaderCells ? DataGridViewAutoSizeColumnMode.ColumnHeader
                : mode == BestFitColumnMode.DisplayedDataCells ? DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader
                : mode == BestFitColumnMode.AllCells ? DataGridViewAutoSizeColumnMode.AllCells : DataGridViewAutoSizeColumnMode.DisplayedCells;
            foreach (DataGridViewColumn column in _view.Columns)
            {
                if (!column.Visible)
                {
                    continue;
                }
                if (column.InheritedAutoSizeMode == DataGridViewAutoSizeColumnMode.Fill)
                {
                    column.FillWeight = Math.Max(1, column.GetPreferredWidth(autoSize, true));
                }
                else
                {
                    _view.AutoResizeColumn(column.Index, autoSize);
                }
            }
        }

        /// <summary>Unselects all rows.</summary>
        public void ClearSelection()
        {
            _view.ClearSelection();
        }

        /// <summary>Selects all rows.</summary>
        public void SelectAll()
        {
            _view.SelectAll();
        }

        /// <summary>The number of columns shown (wholly, or also partly).</summary>
        public int DisplayedColumnCount(bool includePartialColumns)
        {
            return _view.DisplayedColumnCount(includePartialColumns);
        }

        /// <summary>Works out the rows shown again and repaints.</summary>
        public override void Refresh()
        {
            RefreshTemplate();
            base.Refresh();
        }

        #endregion

        #region Protected raising methods

        protected virtual void OnCellClick(object sender, GridViewCellEventArgs e)
        {
            CellClick?.Invoke(sender, e);
        }

        protected virtual void OnCellDoubleClick(object sender, GridViewCellEventArgs e)
        {
            CellDoubleClick?.Invoke(sender, e);
        }

        protected virtual void OnCellValueChanged(object sender, GridViewCellEventArgs e)
        {
            CellValueChanged?.Invoke(sender, e);
        }

        protected virtual void OnCellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            CellEditorInitialized?.Invoke(sender, e);
        }

        protected virtual void OnCellBeginEdit(object sender, GridViewCellCancelEventArgs e)
        {
            CellBeginEdit?.Invoke(sender, e);
        }

        protected virtual void OnCellEndEdit(object sender, GridViewCellEventArgs e)
        {
            CellEndEdit?.Invoke(sender, e);
        }

        protected virtual void OnCellValidating(object sender, CellValidatingEventArgs e)
        {
            CellValidating?.Invoke(sender, e);
        }

        protected virtual void OnCellValidated(object sender, CellValidatedEventArgs e)
        {
            CellValidated?.Invoke(sender, e);
        }

        protected virtual void OnCellFormatting(object sender, CellFormattingEventArgs e)
        {
            ViewCellFormatting?.Invoke(sender, e);
            if (!(e.CellElement is GridHeaderCellElement))
            {
                CellFormatting?.Invoke(sender, e);
            }
        }

        protected virtual void OnRowFormatting(object sender, RowFormattingEventArgs e)
        {
            RowFormatting?.Invoke(sender, e);
        }

        protected virtual void OnCurrentRowChanged(object sender, CurrentRowChangedEventArgs e)
        {
            CurrentRowChanged?.Invoke(sender, e);
        }

        protected virtual void OnSelectionChanged(object sender, EventArgs e)
        {
            SelectionChanged?.Invoke(sender, e);
        }

        protected virtual void OnEditorRequired(object sender, EditorRequiredEventArgs e)
        {
            EditorRequired?.Invoke(sender, e);
        }

        protected virtual void OnColumnWidthChanged(object sender, System.Windows.Forms.ColumnWidthChangedEventArgs e)
        {
            ColumnWidthChanged?.Invoke(sender, e);
        }

        protected virtual void OnDataBindingComplete(object sender, GridViewBindingCompleteEventArgs e)
        {
            DataBindingComplete?.Invoke(sender, e);
        }

        protected virtual void OnCustomSorting(object sender, GridViewCustomSortingEventArgs e)
        {
            CustomSorting?.Invoke(sender, e);
        }

        protected virtual void OnGroupSummaryEvaluate(object sender, GroupSummaryEvaluationEventArgs e)
        {
            GroupSummaryEvaluate?.Invoke(sender, e);
        }

        protected virtual void OnContextMenuOpening(object sender, ContextMenuOpeningEventArgs e)
        {
            ContextMenuOpening?.Invoke(sender, e);
        }

        protected virtual void OnValueChanged(object sender, EventArgs e)
        {
            ValueChanged?.Invoke(sender, e);
        }

        #endregion

        #region Template notifications

        internal void RaiseCustomSorting(GridViewCustomSortingEventArgs e)
        {
            if (CustomSorting == null && !IsCustomSortingOverridden())
            {
                e.Handled = false;
                return;
            }
            OnCustomSorting(this, e);
        }

        private bool IsCustomSortingOverridden()
        {
            return GetType().GetMethod("OnCustomSorting", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic,
                null, new[] { typeof(object), typeof(GridViewCustomSortingEventArgs) }, null).DeclaringType != typeof(RadGridView);
        }

        internal string EvaluateGroupHeader(DataGroup group)
        {
            GroupSummaryEvaluationEventArgs args = new GroupSummaryEvaluationEventArgs(group.Key.Length > 0 ? group.Key[0] : null, group, group.Header, null, null, group.GroupRow);
            OnGroupSummaryEvaluate(this, args);
            return args.FormatString;
        }

        internal void OnTemplateColumnsChanged()
        {
            _columnsDirty = true;
            if (_deferCount == 0 && !IsUpdating)
            {
                RebuildColumns();
            }
        }

        internal void OnTemplateColumnPropertyChanged(GridViewColumn column)
        {
            SyncColumn(column);
        }

        internal void OnTemplateRowsChanged(GridViewCollectionChangedEventArgs e)
        {
            RefreshView();
            RowsChanged?.Invoke(this, e);
        }

        internal void OnTemplateDataBound(ListChangedType type, GridViewRowInfo added = null)
        {
            RefreshView();
            if (type == ListChangedType.Reset && _currentRow == null && _deferCount == 0 && !IsUpdating)
            {
                GridViewRowInfo first = _template.ViewRows.FirstOrDefault(entry => entry.IsDataRow);
                if (first != null)
                {
                    SetCurrent(first, FirstVisibleColumn(), true);
                }
            }
            // A row added to the bound list becomes current, as Telerik's SelectLastAddedRow (true by default) makes it.
            if (added != null && _deferCount == 0 && !IsUpdating)
            {
                SetCurrent(added, CurrentColumn, true);
            }
            OnDataBindingComplete(this, new GridViewBindingCompleteEventArgs(type));
        }

        internal void OnTemplateDescriptorsChanged(object descriptors)
        {
            RefreshView();
            GridViewCollectionChangedEventArgs args = new GridViewCollectionChangedEventArgs(_template, NotifyCollectionChangedAction.Reset, null);
            if (descriptors == _template.FilterDescriptors)
            {
                FilterChanged?.Invoke(this, args);
            }
            else if (descriptors == _template.GroupDescriptors)
            {
                GroupByChanged?.Invoke(this, args);
            }
        }

        /// <summary>Works out the rows shown again (filters, sorting, grouping, hidden rows) and shows them.</summary>
        internal void RefreshTemplate()
        {
            _template.RebuildView();
            RefreshView();
        }

        protected override void OnUpdateEnded()
        {
            base.OnUpdateEnded();
            if (_columnsDirty)
            {
                RebuildColumns();
            }
            RefreshTemplate();
        }

        /// <summary>Called by DeferRefresh's token.</summary>
        private void EndDefer()
        {
            if (_deferCount > 0 && --_deferCount == 0)
            {
                if (_columnsDirty)
                {
                    RebuildColumns();
                }
                RefreshTemplate();
            }
        }

        private sealed class DeferToken : IDisposable
        {
            private RadGridView _grid;

            public DeferToken(RadGridView grid)
            {
                _grid = grid;
            }

            public void Dispose()
            {
                if (_grid != null)
                {
                    _grid.EndDefer();
                    _grid = null;
                }
            }
        }

        #endregion

        #region Element tree owner

        void IElementTreeOwner.OnElementChanged(RadElement element)
        {
            ((IElementTreeOwner)this).OnElementInvalidated(element);
            if (_bottomStripDirty || !IsInBottomPanel(element))
            {
                return;
            }
            _bottomStripDirty = true;
            if (IsHandleCreated)
            {
                BeginInvoke(new Action(RebuildBottomStrip));
            }
            else
            {
                RebuildBottomStrip();
            }
        }

        /// <summary>Repaints the part of the view an element shows (not while the view is formatting cells).</summary>
        void IElementTreeOwner.OnElementInvalidated(RadElement element)
        {
            if (_formatting || _view == null || _view.IsDisposed)
            {
                return;
            }
            GridCellElement cell = element as GridCellElement;
            if (cell != null && cell.ColumnInfo != null && cell.RowInfo != null)
            {
                int column = cell.ColumnInfo.Index;
                int row = cell.RowInfo is GridViewTableHeaderRowInfo ? -1 : GetViewRowIndex(cell.RowInfo);
                if (column >= 0 && column < _view.ColumnCount && row >= -1 && row < _view.RowCount)
                {
                    _view.InvalidateCell(column, row);
                }
                return;
            }
            if (!IsInBottomPanel(element))
            {
                _view.Invalidate();
            }
        }

        /// <summary>Whether an element is (in) one of the elements added beside the table.</summary>
        private bool IsInBottomPanel(RadElement element)
        {
            for (RadElement current = element; current != null; current = current.Parent)
            {
                if (current == _tableElement)
                {
                    return false;
                }
                if (current.Parent == _gridViewElement.Panel || current == _gridViewElement.Panel)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Shows the elements added to the grid's panel (beside the table) as a strip of links under the grid.
        /// </summary>
        private void RebuildBottomStrip()
        {
            _bottomStripDirty = false;
            if (IsDisposed)
            {
                return;
            }
            _bottomStrip.SuspendLayout();
            foreach (Control control in _bottomStrip.Controls.Cast<Control>().ToList())
            {
                control.Dispose();
            }
            _bottomStrip.Controls.Clear();
            foreach (RadElement child in _gridViewElement.Panel.Children)
            {
                if (child != _tableElement && child.Visibility == ElementVisibility.Visible)
                {
                    AddStripItems(child);
                }
            }
            _bottomStrip.Visible = _bottomStrip.Controls.Count > 0;
            _bottomStrip.ResumeLayout(true);
        }

        private void AddStripItems(RadElement element)
        {
            if (element.Visibility != ElementVisibility.Visible)
            {
                return;
            }
            if (element is SeparatorElement)
            {
                _bottomStrip.Controls.Add(new Label { AutoSize = false, Height = 2, Width = Math.Max(10, Width - 4), BorderStyle = BorderStyle.Fixed3D });
                return;
            }
            if (element.Children.Count == 0 || element.Children.All(entry => entry is Telerik.WinControls.Primitives.LinePrimitive))
            {
                if (!string.IsNullOrEmpty(element.Text))
                {
                    RadElement target = element;
                    LightVisualElement visual = element as LightVisualElement;
                    LinkLabel link = new LinkLabel
                    {
                        Text = element.Text,
                        AutoSize = true,
                        AccessibleName = element.AccessibleName,
                        AccessibleDescription = element.AccessibleDescription,
                        // The element's image keeps its room as a margin: Mono's LinkLabel clips its text by a left padding twice.
                        Margin = visual != null && visual.Image != null ? new Padding(element.Margin.Left + visual.Image.Width + 2, element.Margin.Top, element.Margin.Right, element.Margin.Bottom) : element.Margin
                    };
                    link.LinkClicked += (sender, e) => target.PerformClick();
                    _bottomStrip.Controls.Add(link);
                }
                return;
            }
            foreach (RadElement child in element.Children)
            {
                AddStripItems(child);
            }
        }

        #endregion
    }

    /// <summary>
    /// What Enter does in a grid cell.
    /// </summary>
    public enum RadGridViewEnterKeyMode
    {
        None,
        EnterMovesToNextCell,
        EnterMovesToNextRow
    }

    /// <summary>
    /// Which cells a best fit measures.
    /// </summary>
    public enum BestFitColumnMode
    {
        None,
        AllCells,
        DisplayedCells,
        DisplayedDataCells,
        HeaderCells
    }
}
