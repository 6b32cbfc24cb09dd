// Stands in for Telerik WinControls (no registry serves it): how RadGridView shows its template in a DataGridView.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Data;

namespace Telerik.WinControls.UI
{
    public partial class RadGridView
    {
        #region The DataGridView

        /// <summary>
        /// The DataGridView that shows the grid: virtual mode, read-only (the grid opens its own editors),
        /// its input passed on to the grid.
        /// </summary>
        private sealed class GridHost : DataGridView
        {
            private readonly RadGridView _owner;

            public GridHost(RadGridView owner)
            {
                _owner = owner;
                Dock = DockStyle.Fill;
                VirtualMode = true;
                ReadOnly = true;
                EditMode = DataGridViewEditMode.EditProgrammatically;
                AllowUserToAddRows = false;
                AllowUserToDeleteRows = false;
                AutoGenerateColumns = false;
                SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                BackgroundColor = SystemColors.Window;
                BorderStyle = BorderStyle.FixedSingle;
                ShowCellToolTips = true;
                StandardTab = true;
                DoubleBuffered = true;
                RowHeadersWidth = 24;
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                ColumnHeadersHeight = 23;
                RowTemplate.Height = 22;
            }

            public int HorizontalScrollMaximum
            {
                get { return HorizontalScrollBar.Maximum; }
            }

            public bool VerticalScrollVisible
            {
                get { return VerticalScrollBar.Visible; }
            }

            public bool HorizontalScrollVisible
            {
                get { return HorizontalScrollBar.Visible; }
            }

            public int VerticalScrollWidth
            {
                get { return VerticalScrollBar.Width; }
            }

            /// <summary>
            /// Scrolls back to the top when all rows fit but an earlier scroll (made while the view was
            /// small) left an offset behind (seen on Mono).
            /// </summary>
            public void ResetStaleScroll()
            {
                if (!VerticalScrollBar.Visible && VerticalScrollingOffset != 0)
                {
                    VerticalScrollBar.Value = VerticalScrollBar.Minimum;
                    if (VerticalScrollingOffset != 0 && RowCount > 0)
                    {
                        FirstDisplayedScrollingRowIndex = 0;
                    }
                    Invalidate();
                }
            }

            /// <summary>
            /// Notes whether an editor is open when the left button is pressed: Mono focuses the view (the editor is left
            /// and closes) before OnMouseDown. Mono grabs the pointer for the view after that focus: when a dialog shown
            /// as the editor closed (a question on the value it commits) took the release, nothing lets the grab go, and
            /// the next click, on the list the press dropped, went to the view; so it is let go here.
            /// </summary>
            protected override void WndProc(ref Message m)
            {
                if (m.Msg == 0x0201)
                {
                    _owner._editingOnPress = _owner.IsInEditMode;
                }
                base.WndProc(ref m);
                if (m.Msg == 0x0201 && (MouseButtons & MouseButtons.Left) == 0)
                {
                    Capture = false;
                }
            }

            /// <summary>Makes a cell current leaving the selection as it is (the CurrentCell setter selects the cell's row alone).</summary>
            public void SetCurrentCellKeepingSelection(int columnIndex, int rowIndex)
            {
                SetCurrentCellAddressCore(columnIndex, rowIndex, true, false, false);
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                _owner.OnViewMouseDown(e);
                if (_owner.HandleBehaviorMouseDown(e))
                {
                    return;
                }
                // A right press on one of several selected rows keeps them selected for the menu, as Telerik's does (the
                // DataGridView selects the row alone on any button).
                int row = HitTest(e.X, e.Y).RowIndex;
                if (e.Button == MouseButtons.Right && row >= 0 && Rows[row].Selected && SelectedRows.Count > 1)
                {
                    return;
                }
                base.OnMouseDown(e);
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);
                _owner.OnViewMouseUp(e);
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);
                _owner.OnViewMouseMove(e);
            }

            protected override void OnMouseClick(MouseEventArgs e)
            {
                base.OnMouseClick(e);
                _owner.OnMouseClick(e);
            }

            protected override void OnMouseDoubleClick(MouseEventArgs e)
            {
                base.OnMouseDoubleClick(e);
                _owner.OnMouseDoubleClick(e);
            }

            protected override void OnMouseLeave(EventArgs e)
            {
                base.OnMouseLeave(e);
                _owner.SetHoveredElement(null);
                _owner.OnMouseLeave(e);
            }

            protected override void OnMouseEnter(EventArgs e)
            {
                base.OnMouseEnter(e);
                _owner.OnMouseEnter(e);
            }

            protected override void OnMouseWheel(MouseEventArgs e)
            {
                _owner.EndEdit();
                base.OnMouseWheel(e);
            }

            protected override void OnKeyDown(KeyEventArgs e)
            {
                _owner.OnKeyDown(e);
                if (e.Handled)
                {
                    return;
                }
                if (_owner.HandleViewKey(e))
                {
                    e.Handled = true;
                    return;
                }
                base.OnKeyDown(e);
            }

            /// <summary>
            /// Return in the grid's editor reaches the view here (not the editor's KeyDown): the editor commits, as
            /// Telerik's does in every row, before the view moves down (in the last row it cannot move).
            /// </summary>
            protected override bool ProcessDialogKey(Keys keyData)
            {
                if ((keyData & Keys.KeyCode) == Keys.Enter && !_owner.EndEdit())
                {
                    return true;
                }
                return base.ProcessDialogKey(keyData);
            }

            protected override void OnKeyUp(KeyEventArgs e)
            {
                base.OnKeyUp(e);
                _owner.OnKeyUp(e);
            }

            protected override void OnKeyPress(KeyPressEventArgs e)
            {
                base.OnKeyPress(e);
                _owner.OnKeyPress(e);
                if (!e.Handled && !char.IsControl(e.KeyChar))
                {
                    _owner.BeginEditWithText(e.KeyChar.ToString());
                }
            }

            protected override void OnDragEnter(DragEventArgs drgevent)
            {
                base.OnDragEnter(drgevent);
                _owner.OnDragEnter(drgevent);
            }

            protected override void OnDragOver(DragEventArgs drgevent)
            {
                base.OnDragOver(drgevent);
                _owner.OnDragOver(drgevent);
            }

            protected override void OnDragDrop(DragEventArgs drgevent)
            {
                base.OnDragDrop(drgevent);
                _owner.OnDragDrop(drgevent);
            }

            protected override void OnDragLeave(EventArgs e)
            {
                base.OnDragLeave(e);
                _owner.OnDragLeave(e);
            }

            protected override void OnScroll(ScrollEventArgs e)
            {
                base.OnScroll(e);
                _owner.OnViewScroll(e);
            }

            protected override void OnLayout(LayoutEventArgs e)
            {
                base.OnLayout(e);
                if (_owner != null)
                {
                    ResetStaleScroll();
                    _owner.UpdateScrollBarVisibility();
                }
            }

            protected override void OnGotFocus(EventArgs e)
            {
                base.OnGotFocus(e);
                _owner.OnGotFocus(e);
            }

            protected override void OnLostFocus(EventArgs e)
            {
                base.OnLostFocus(e);
                _owner.OnLostFocus(e);
            }
        }

        #endregion

        #region Settings and columns

        private void SyncViewSettings()
        {
            _view.RowHeadersVisible = _template.ShowRowHeaderColumn;
            _view.ColumnHeadersHeight = Math.Max(4, MasterView.TableHeaderRow.Height);
            _view.ColumnHeadersVisible = _template.ShowColumnHeaders;
            _view.MultiSelect = _template.MultiSelect;
            _view.AllowUserToOrderColumns = _template.AllowColumnReorder;
            _view.AllowUserToResizeColumns = _template.AllowColumnResize;
            _view.AllowUserToResizeRows = _template.AllowRowResize;
            _view.AutoSizeColumnsMode = _template.AutoSizeColumnsMode == GridViewAutoSizeColumnsMode.Fill
                ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            // Mono fills the columns only at the view's next layout (an editor added, say): laid out now.
            _view.PerformLayout();
        }

        private void RebuildColumns()
        {
            _columnsDirty = false;
            EndEdit();
            SyncViewSettings();
            _syncingView = true;
            try
            {
                foreach (GridHeaderCellElement header in _headerCells.Values)
                {
                    header.Detach();
                    header.Dispose();
                }
                _headerCells.Clear();
                _cellElements.Clear();
                _view.Columns.Clear();
                foreach (GridViewColumn column in _template.Columns)
                {
                    column.PropertyChanged -= Column_PropertyChanged;
                    column.PropertyChanged += Column_PropertyChanged;
                    DataGridViewColumn viewColumn = column.CreateViewColumn();
                    viewColumn.Tag = column;
                    viewColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
                    _view.Columns.Add(viewColumn);
                    SyncColumn(column);
                    CreateHeaderCell(column);
                }
                SyncDisplayOrder();
            }
            finally
            {
                _syncingView = false;
            }
            UpdateSortGlyphs();
            RefreshView();
        }

        private void Column_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SyncColumn((GridViewColumn)sender);
        }

        private void SyncColumn(GridViewColumn column)
        {
            int index = column.Index;
            if (index < 0 || index >= _view.Columns.Count || _view.Columns[index].Tag != column)
            {
                return;
            }
            bool syncing = _syncingView;
            _syncingView = true;
            try
            {
                DataGridViewColumn viewColumn = _view.Columns[index];
                viewColumn.Name = column.Name;
                viewColumn.HeaderText = column.HeaderText;
                viewColumn.MinimumWidth = Math.Max(2, column.MinWidth);
                viewColumn.Width = Math.Max(viewColumn.MinimumWidth, column.Width);
                viewColumn.FillWeight = Math.Max(1, column.Width);
                if (viewColumn.Visible != column.IsVisible)
                {
                    viewColumn.Visible = column.IsVisible;
                    SyncDisplayOrder();
                }
                viewColumn.Resizable = column.AllowResize && _template.AllowColumnResize ? DataGridViewTriState.True : DataGridViewTriState.False;
                viewColumn.HeaderCell.Style.Alignment = ToCellAlignment(column.HeaderTextAlignment);
                viewColumn.DefaultCellStyle.Alignment = ToCellAlignment(column.TextAlignment);
                viewColumn.DefaultCellStyle.WrapMode = column.WrapText ? DataGridViewTriState.True : DataGridViewTriState.False;
                GridViewDataColumn dataColumn = column as GridViewDataColumn;
                if (dataColumn != null && !string.IsNullOrEmpty(dataColumn.FormatString) && !dataColumn.FormatString.Contains("{"))
                {
                    viewColumn.DefaultCellStyle.Format = dataColumn.FormatString;
                }
            }
            finally
            {
                _syncingView = syncing;
            }
        }

        /// <summary>
        /// Shows the columns in the order of the grid's columns, the hidden ones after the shown ones. Mono's DataGridView,
        /// making a clicked cell current, takes a column whose display index (hidden columns counted) passes the number
        /// of shown columns for one cut off on the right and scrolls before the click is raised: a click right of hidden
        /// columns then named another column (Delete), and the row moved under it.
        /// </summary>
        private void SyncDisplayOrder()
        {
            List<DataGridViewColumn> order = _view.Columns.Cast<DataGridViewColumn>().OrderBy(entry => entry.Visible ? 0 : 1).ThenBy(entry => entry.Index).ToList();
            if (order.Select((entry, position) => entry.DisplayIndex == position).All(entry => entry))
            {
                return;
            }
            bool syncing = _syncingView;
            _syncingView = true;
            try
            {
                foreach (DataGridViewColumn viewColumn in order)
                {
                    // Past the others: Mono sorts the columns by display index and numbers them again without moving
                    // the others aside, so the column goes after those placed before it.
                    viewColumn.DisplayIndex = order.Count;
                }
            }
            finally
            {
                _syncingView = syncing;
            }
        }

        /// <summary>
        /// Makes the header cell of the type the column names (a check box, an image button). IsCompatible is not
        /// asked: it only tells whether a cell may be reused for another column, and each column gets its own here.
        /// </summary>
        private void CreateHeaderCell(GridViewColumn column)
        {
            Type cellType = column.GetCellType(MasterView.TableHeaderRow);
            if (cellType == null || cellType == typeof(GridHeaderCellElement) || !typeof(GridHeaderCellElement).IsAssignableFrom(cellType))
            {
                return;
            }
            try
            {
                GridHeaderCellElement header = (GridHeaderCellElement)Activator.CreateInstance(cellType, column, (GridRowElement)_headerRowElement);
                _headerRowElement.Children.Add(header);
                header.Attach(column, _headerRowElement);
                _headerCells[column] = header;
            }
            catch (MissingMethodException)
            {
            }
        }

        internal static DataGridViewContentAlignment ToCellAlignment(ContentAlignment alignment)
        {
            switch (alignment)
            {
                case ContentAlignment.TopLeft: return DataGridViewContentAlignment.TopLeft;
                case ContentAlignment.TopCenter: return DataGridViewContentAlignment.TopCenter;
                case ContentAlignment.TopRight: return DataGridViewContentAlignment.TopRight;
                case ContentAlignment.MiddleCenter: return DataGridViewContentAlignment.MiddleCenter;
                case ContentAlignment.MiddleRight: return DataGridViewContentAlignment.MiddleRight;
                case ContentAlignment.BottomLeft: return DataGridViewContentAlignment.BottomLeft;
                case ContentAlignment.BottomCenter: return DataGridViewContentAlignment.BottomCenter;
                case ContentAlignment.BottomRight: return DataGridViewContentAlignment.BottomRight;
                default: return DataGridViewContentAlignment.MiddleLeft;
            }
        }

        private void UpdateSortGlyphs()
        {
            foreach (DataGridViewColumn viewColumn in _view.Columns)
            {
                GridViewColumn column = viewColumn.Tag as GridViewColumn;
                RadSortOrder order = column != null ? column.SortOrder : RadSortOrder.None;
                viewColumn.HeaderCell.SortGlyphDirection = order == RadSortOrder.Ascending ? SortOrder.Ascending
                    : order == RadSortOrder.Descending ? SortOrder.Descending : SortOrder.None;
            }
        }

        private GridViewColumn FirstVisibleColumn()
        {
            return _template.Columns.FirstOrDefault(entry => entry.IsVisible);
        }

        #endregion

        #region Rows shown

        /// <summary>Shows the template's current view rows again, keeping the current row.</summary>
        internal void RefreshView()
        {
            if (_deferCount > 0 || IsUpdating || IsDisposed)
            {
                return;
            }
            if (_columnsDirty)
            {
                RebuildColumns();
                return;
            }
            GridViewRowInfo current = _currentRow;
            GridViewColumn currentColumn = CurrentColumn;
            List<GridViewRowInfo> selected = SelectedRows.ToList();
            EndEdit();
            _syncingView = true;
            try
            {
                _cellElements.Clear();
                _rowElements.Clear();
                _hoveredElement = null;
                int count = _template.ViewRows.Count;
                if (_view.RowCount != count)
                {
                    _view.RowCount = 0;
                    _view.RowCount = count;
                }
                _view.ClearSelection();
                int index = current != null ? _template.GetViewIndex(current) : -1;
                if (index >= 0 && currentColumn != null && currentColumn.Index >= 0 && currentColumn.Index < _view.ColumnCount && _view.Columns[currentColumn.Index].Visible)
                {
                    _view.CurrentCell = _view.Rows[index].Cells[currentColumn.Index];
                }
                else if (index < 0)
                {
                    _view.CurrentCell = null;
                }
                foreach (GridViewRowInfo row in selected)
                {
                    int selectedIndex = _template.GetViewIndex(row);
                    if (selectedIndex >= 0)
                    {
                        _view.Rows[selectedIndex].Selected = true;
                    }
                }
                if (index >= 0 && selected.Count == 0)
                {
                    _view.Rows[index].Selected = true;
                }
            }
            finally
            {
                _syncingView = false;
            }
            UpdateCurrentRow();
            foreach (GridHeaderCellElement header in _headerCells.Values)
            {
                header.SetContent();
            }
            _view.ResetStaleScroll();
            _view.Invalidate();
            // Mono shows or hides its vertical scroll bar as it paints, and then fills the columns again in the width
            // the bar leaves: painted now, before the rows' owner sizes the columns from their widths. Only on the grid's
            // own thread: a wait icon's thread disabling the form refreshes the grid too, and libgdiplus crashes drawing
            // text on two threads at once.
            if (!_view.InvokeRequired)
            {
                _view.Update();
            }
        }

        /// <summary>Repaints the row of a row info.</summary>
        internal void InvalidateRowInfo(GridViewRowInfo row)
        {
            int index = _template.GetViewIndex(row);
            if (index >= 0 && index < _view.RowCount)
            {
                _view.InvalidateRow(index);
            }
            if (_headerCells.Count > 0)
            {
                foreach (GridHeaderCellElement header in _headerCells.Values)
                {
                    header.SetContent();
                }
                _view.Invalidate(new Rectangle(0, 0, _view.Width, _view.ColumnHeadersHeight));
            }
        }

        /// <summary>Whether a row passes the template's filters (and so shows).</summary>
        internal bool IsShown(GridViewRowInfo row)
        {
            return _template.GetViewIndex(row) >= 0;
        }

        /// <summary>The index of a row among the rows shown (-1 when hidden).</summary>
        internal int GetViewRowIndex(GridViewRowInfo row)
        {
            return _template.GetViewIndex(row);
        }

        private GridViewRowInfo GetViewRow(int index)
        {
            IList<GridViewRowInfo> rows = _template.ViewRows;
            return index >= 0 && index < rows.Count ? rows[index] : null;
        }

        internal bool IsRowSelected(GridViewRowInfo row)
        {
            int index = GetViewRowIndex(row);
            return index >= 0 && index < _view.RowCount && _view.Rows[index].Selected;
        }

        internal void SetRowSelected(GridViewRowInfo row, bool selected)
        {
            int index = GetViewRowIndex(row);
            if (index >= 0 && index < _view.RowCount)
            {
                _view.Rows[index].Selected = selected;
            }
        }

        internal void EnsureRowVisible(GridViewRowInfo row)
        {
            int index = GetViewRowIndex(row);
            if (index < 0 || index >= _view.RowCount)
            {
                return;
            }
            int displayed = Math.Max(1, _view.DisplayedRowCount(false));
            int first = _view.FirstDisplayedScrollingRowIndex;
            if (first < 0 || index < first)
            {
                _view.FirstDisplayedScrollingRowIndex = index;
            }
            else if (index >= first + displayed)
            {
                _view.FirstDisplayedScrollingRowIndex = Math.Max(0, index - displayed + 1);
            }
        }

        /// <summary>Makes a cell current (and its row selected).</summary>
        private void SetCurrent(GridViewRowInfo row, GridViewColumn column, bool select)
        {
            int index = row != null ? GetViewRowIndex(row) : -1;
            if (row != null && index < 0)
            {
                return;
            }
            EndEdit();
            if (index < 0)
            {
                _view.CurrentCell = null;
                UpdateCurrentRow();
                return;
            }
            column = column != null && column.IsVisible ? column : FirstVisibleColumn();
            if (column == null || column.Index < 0 || column.Index >= _view.ColumnCount)
            {
                return;
            }
            // In a multi-select grid a Ctrl+click, and a right click on a selected row, keep the selection, as Telerik's press
            // leaves it before the grid's MouseDown (CxGridView) makes the row current: the DataGridView's press then adds the
            // row or takes it out (the CurrentCell setter selected the row alone first, which that press took out: nothing).
            bool keepSelection = _template.MultiSelect && (((ModifierKeys & Keys.Control) != 0 && (MouseButtons & MouseButtons.Left) != 0)
                || ((MouseButtons & MouseButtons.Right) != 0 && _view.Rows[index].Selected));
            if (keepSelection)
            {
                _view.SetCurrentCellKeepingSelection(column.Index, index);
            }
            else
            {
                _view.CurrentCell = _view.Rows[index].Cells[column.Index];
            }
            if (select && !keepSelection && !_view.Rows[index].Selected)
            {
                if (!_template.MultiSelect || (ModifierKeys & (Keys.Control | Keys.Shift)) == 0)
                {
                    _view.ClearSelection();
                }
                _view.Rows[index].Selected = true;
            }
            UpdateCurrentRow();
        }

        private void UpdateCurrentRow()
        {
            DataGridViewCell cell = _view.CurrentCell;
            GridViewRowInfo row = cell != null ? GetViewRow(cell.RowIndex) : null;
            if (cell != null && cell.ColumnIndex >= 0 && cell.ColumnIndex < Columns.Count)
            {
                _lastCurrentColumn = Columns[cell.ColumnIndex];
            }
            if (row is GridViewSummaryRowInfo && IsHandleCreated)
            {
                GridViewRowInfo next = _template.ViewRows.FirstOrDefault(entry => entry.IsDataRow);
                GridViewColumn column = CurrentColumn;
                if (next != null)
                {
                    BeginInvoke(new Action(() => SetCurrent(next, column, true)));
                }
            }
            if (row == _currentRow)
            {
                return;
            }
            GridViewRowInfo old = _currentRow;
            _currentRow = row;
            OnCurrentRowChanged(this, new CurrentRowChangedEventArgs(old, row));
        }

        #endregion

        #region Elements

        /// <summary>The element of a row (kept while the row shows, so styles set on it persist).</summary>
        private GridRowElement GetRowElement(GridViewRowInfo row)
        {
            if (row is GridViewTableHeaderRowInfo)
            {
                return _headerRowElement;
            }
            GridRowElement element;
            if (!_rowElements.TryGetValue(row, out element))
            {
                element = row is GridViewGroupRowInfo ? new GridGroupHeaderRowElement(this, row)
                    : row is GridViewSummaryRowInfo ? new GridSummaryRowElement(this, row)
                    : (GridRowElement)new GridDataRowElement(this, row);
                element.AllowDrag = _template.AllowRowReorder;
                element.AllowDrop = _template.AllowRowReorder;
                element.ElementTree = ElementTree;
                _rowElements[row] = element;
            }
            return element;
        }

        /// <summary>The element of a cell (kept while the row shows, so styles set on it persist).</summary>
        internal GridCellElement GetCellElement(GridViewRowInfo row, GridViewColumn column)
        {
            if (row is GridViewTableHeaderRowInfo)
            {
                GridHeaderCellElement header;
                if (_headerCells.TryGetValue(column, out header))
                {
                    return header;
                }
            }
            Tuple<GridViewRowInfo, GridViewColumn> key = Tuple.Create(row, column);
            GridCellElement element;
            if (!_cellElements.TryGetValue(key, out element))
            {
                GridRowElement rowElement = GetRowElement(row);
                if (row is GridViewTableHeaderRowInfo)
                {
                    element = new GridHeaderCellElement(column, rowElement);
                }
                else if (row is GridViewGroupRowInfo)
                {
                    element = new GridGroupContentCellElement(column, rowElement);
                }
                else if (row is GridViewSummaryRowInfo)
                {
                    element = new GridSummaryCellElement(column, rowElement);
                }
                else if (column is GridViewImageColumn)
                {
                    element = new GridImageCellElement(column, rowElement);
                }
                else if (column is GridViewComboBoxColumn)
                {
                    element = new GridComboBoxCellElement(column, rowElement);
                }
                else if (column is GridViewCheckBoxColumn)
                {
                    element = new GridCheckBoxCellElement(column, rowElement);
                }
                else
                {
                    element = new GridDataCellElement(column, rowElement);
                }
                element.TextAlignment = column.TextAlignment;
                element.ElementTree = ElementTree;
                _cellElements[key] = element;
            }
            return element;
        }

        /// <summary>The rows on screen.</summary>
        internal IEnumerable<GridRowElement> GetVisualRows()
        {
            List<GridRowElement> rows = new List<GridRowElement>();
            if (_template.ShowColumnHeaders)
            {
                rows.Add(_headerRowElement);
            }
            int first = Math.Max(0, _view.FirstDisplayedScrollingRowIndex);
            int count = _view.DisplayedRowCount(true);
            for (int i = first; i < first + count && i < _template.ViewRows.Count; i++)
            {
                rows.Add(GetRowElement(_template.ViewRows[i]));
            }
            return rows;
        }

        internal Rectangle GetCellBounds(GridViewRowInfo row, GridViewColumn column)
        {
            int rowIndex = row is GridViewTableHeaderRowInfo ? -1 : GetViewRowIndex(row);
            int columnIndex = column != null ? column.Index : -1;
            if (columnIndex < 0 || columnIndex >= _view.ColumnCount || (rowIndex < 0 && !(row is GridViewTableHeaderRowInfo)))
            {
                return Rectangle.Empty;
            }
            Rectangle bounds = _view.GetCellDisplayRectangle(columnIndex, rowIndex, false);
            bounds.Offset(_view.Location);
            return bounds;
        }

        internal Rectangle GetRowBounds(GridViewRowInfo row)
        {
            int rowIndex = GetViewRowIndex(row);
            if (rowIndex < 0)
            {
                return Rectangle.Empty;
            }
            Rectangle bounds = _view.GetRowDisplayRectangle(rowIndex, false);
            bounds.Offset(_view.Location);
            return bounds;
        }

        /// <summary>The element under a point of the grid: a cell, a header cell (or its button), a row, the table.</summary>
        RadElement IElementHitTester.HitTestElement(Point point)
        {
            Point local = new Point(point.X - _view.Left, point.Y - _view.Top);
            if (!_view.ClientRectangle.Contains(local))
            {
                return null;
            }
            DataGridView.HitTestInfo hit = _view.HitTest(local.X, local.Y);
            if (hit.ColumnIndex >= 0 && hit.ColumnIndex < Columns.Count)
            {
                GridViewColumn column = Columns[hit.ColumnIndex];
                if (hit.Type == DataGridViewHitTestType.ColumnHeader)
                {
                    GridCellElement header = GetCellElement(MasterView.TableHeaderRow, column);
                    foreach (RadElement child in header.Children)
                    {
                        if (child.Bounds.Contains(local))
                        {
                            return child;
                        }
                    }
                    return header;
                }
                GridViewRowInfo row = GetViewRow(hit.RowIndex);
                if (row != null && hit.Type == DataGridViewHitTestType.Cell)
                {
                    return GetCellElement(row, column);
                }
            }
            GridViewRowInfo hitRow = GetViewRow(hit.RowIndex);
            if (hitRow != null)
            {
                return GetRowElement(hitRow);
            }
            return _tableElement;
        }

        /// <summary>The row under a point of the grid.</summary>
        internal GridViewRowInfo GetRowAtPoint(Point point)
        {
            DataGridView.HitTestInfo hit = _view.HitTest(point.X - _view.Left, point.Y - _view.Top);
            return GetViewRow(hit.RowIndex);
        }

        /// <summary>The row element under a point of the grid.</summary>
        internal GridRowElement GetRowElementAtPoint(Point point)
        {
            GridViewRowInfo row = GetRowAtPoint(point);
            return row != null ? GetRowElement(row) : null;
        }

        /// <summary>What a dragged row would be dropped on at a point: a data row element, or the table.</summary>
        internal object GetDropTarget(Point point)
        {
            GridViewRowInfo row = GetRowAtPoint(point);
            if (row is GridViewDataRowInfo)
            {
                return GetRowElement(row);
            }
            return _tableElement;
        }

        #endregion
    }
}
