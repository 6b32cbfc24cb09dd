// Stands in for Telerik WinControls (no registry serves it): RadGridView's painting, formatting, clicks, sorting, menus and drag input on its DataGridView.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Data;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI.Localization;

namespace Telerik.WinControls.UI
{
    public partial class RadGridView
    {
        #region Fields

        private bool _cellWasCurrentOnMouseDown;
        private bool _editingOnPress;
        private GridCellElement _hoveredElement;
        private bool _rowDragActive;

        #endregion

        #region Hooking the view

        private void HookView()
        {
            _view.CellValueNeeded += View_CellValueNeeded;
            _view.CellFormatting += View_CellFormatting;
            _view.CellPainting += View_CellPainting;
            _view.RowPrePaint += View_RowPrePaint;
            _view.RowPostPaint += View_RowPostPaint;
            _view.CellClick += View_CellClick;
            _view.CellDoubleClick += View_CellDoubleClick;
            _view.CellMouseMove += View_CellMouseMove;
            _view.CellMouseDown += View_CellMouseDown;
            _view.ColumnHeaderMouseClick += View_ColumnHeaderMouseClick;
            _view.CurrentCellChanged += View_CurrentCellChanged;
            _view.SelectionChanged += View_SelectionChanged;
            _view.ColumnWidthChanged += View_ColumnWidthChanged;
            _view.ColumnDisplayIndexChanged += View_ColumnDisplayIndexChanged;
            _view.CellToolTipTextNeeded += View_CellToolTipTextNeeded;
            _view.DataError += (sender, e) => e.ThrowException = false;
        }

        #endregion

        #region Values and formatting

        private void View_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            GridViewRowInfo row = GetViewRow(e.RowIndex);
            if (row == null || e.ColumnIndex < 0 || e.ColumnIndex >= Columns.Count)
            {
                return;
            }
            GridViewColumn column = Columns[e.ColumnIndex];
            if (row is GridViewGroupRowInfo)
            {
                e.Value = null;
                return;
            }
            GridViewSummaryRowInfo summaryRow = row as GridViewSummaryRowInfo;
            if (summaryRow != null)
            {
                e.Value = SummaryText(summaryRow, column);
                return;
            }
            object value;
            if (VirtualMode)
            {
                GridViewCellValueEventArgs args = new GridViewCellValueEventArgs(row, column, row.Index, e.ColumnIndex);
                CellValueNeeded?.Invoke(this, args);
                value = args.Value;
            }
            else
            {
                value = row.Cells[column].Value;
            }
            e.Value = ToDisplayValue(column, value);
        }

        /// <summary>The text of a summary row under a column: its summary item evaluated over the rows shown.</summary>
        private string SummaryText(GridViewSummaryRowInfo row, GridViewColumn column)
        {
            GridViewSummaryItem item = row.SummaryRowItem != null ? row.SummaryRowItem.FirstOrDefault(entry => entry.Name == column.Name) : null;
            if (item == null)
            {
                return null;
            }
            object value = item.Evaluate(_template.ChildRows);
            try
            {
                return string.Format(CultureInfo.CurrentCulture, string.IsNullOrEmpty(item.FormatString) ? "{0}" : item.FormatString, value);
            }
            catch (FormatException)
            {
                return Convert.ToString(value, CultureInfo.CurrentCulture);
            }
        }

        private static object ToDisplayValue(GridViewColumn column, object value)
        {
            if (value == DBNull.Value)
            {
                value = null;
            }
            if (column is GridViewCheckBoxColumn)
            {
                if (value is ToggleState)
                {
                    return (ToggleState)value == ToggleState.On;
                }
                bool parsed;
                return value is bool ? value : (value != null && bool.TryParse(value.ToString(), out parsed) && parsed);
            }
            if (column is GridViewImageColumn)
            {
                return value as Image;
            }
            GridViewComboBoxColumn comboColumn = column as GridViewComboBoxColumn;
            if (comboColumn != null)
            {
                value = comboColumn.GetLookupValue(value);
            }
            GridViewDataColumn dataColumn = column as GridViewDataColumn;
            if (dataColumn != null && value != null && !string.IsNullOrEmpty(dataColumn.FormatString) && dataColumn.FormatString.Contains("{"))
            {
                try
                {
                    return string.Format(CultureInfo.CurrentCulture, dataColumn.FormatString, value);
                }
                catch (FormatException)
                {
                }
            }
            if (column is GridViewHyperlinkColumn || column is GridViewTextBoxColumn || column is GridViewComboBoxColumn)
            {
                return value != null ? Convert.ToString(value, CultureInfo.CurrentCulture) : null;
            }
            return value;
        }

        private void View_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            GridViewRowInfo row = GetViewRow(e.RowIndex);
            if (row == null || !row.IsDataRow)
            {
                return;
            }
            bool formatting = _formatting;
            _formatting = true;
            try
            {
                OnRowFormatting(this, new RowFormattingEventArgs(GetRowElement(row)));
            }
            finally
            {
                _formatting = formatting;
            }
        }

        private void View_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.ColumnIndex >= Columns.Count)
            {
                return;
            }
            GridViewRowInfo row = e.RowIndex < 0 ? MasterView.TableHeaderRow : GetViewRow(e.RowIndex);
            if (row == null || !row.IsDataRow)
            {
                return;
            }
            GridViewColumn column = Columns[e.ColumnIndex];
            GridCellElement element = GetCellElement(row, column);
            string shown = e.Value != null && !(e.Value is Image) ? Convert.ToString(e.Value, CultureInfo.CurrentCulture) : string.Empty;
            bool formatting = _formatting;
            _formatting = true;
            try
            {
                element.Text = shown;
                OnCellFormatting(this, new CellFormattingEventArgs(element));
            }
            finally
            {
                _formatting = formatting;
            }
            if (column is GridViewImageColumn)
            {
                e.Value = element.Image ?? e.Value as Image;
                e.FormattingApplied = true;
            }

            GridRowElement rowElement = GetRowElement(row);
            if (row is GridViewSummaryRowInfo)
            {
                e.CellStyle.Font = new Font(_view.Font, FontStyle.Bold);
                e.CellStyle.BackColor = SystemColors.ControlLight;
            }
            ApplyStyle(e.CellStyle, rowElement);
            ApplyStyle(e.CellStyle, element);
            e.CellStyle.Alignment = ToCellAlignment(element.TextAlignment);
            if (element.Text != shown && !(e.Value is bool) && !(e.Value is Image))
            {
                e.Value = element.Text;
                e.FormattingApplied = true;
            }
        }

        private static void ApplyStyle(DataGridViewCellStyle style, RadElement element)
        {
            if (!element.ForeColor.IsEmpty)
            {
                style.ForeColor = element.ForeColor;
                style.SelectionForeColor = element.ForeColor;
            }
            if (!element.BackColor.IsEmpty)
            {
                style.BackColor = element.BackColor;
            }
            if (element.GetValue(RadElement.FontProperty) != null)
            {
                style.Font = element.Font;
            }
            if (element.Padding != Padding.Empty)
            {
                style.Padding = element.Padding;
            }
        }

        private void View_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.ColumnIndex >= Columns.Count)
            {
                return;
            }
            GridViewColumn column = Columns[e.ColumnIndex];
            if (e.RowIndex < 0)
            {
                GridHeaderCellElement header;
                if (_headerCells.TryGetValue(column, out header) && header.Children.Count > 0)
                {
                    e.PaintBackground(e.CellBounds, false);
                    foreach (RadElement child in header.Children)
                    {
                        RadCheckBoxElement checkBox = child as RadCheckBoxElement;
                        RadImageButtonElement button = child as RadImageButtonElement;
                        if (checkBox != null)
                        {
                            checkBox.Paint(e.Graphics, e.CellBounds);
                        }
                        else if (button != null)
                        {
                            button.Paint(e.Graphics, e.CellBounds);
                        }
                    }
                    e.Handled = true;
                }
                return;
            }
            GridViewRowInfo row = GetViewRow(e.RowIndex);
            if (row is GridViewGroupRowInfo)
            {
                e.Handled = true;
                return;
            }
            if (row is GridViewSummaryRowInfo && (column is GridViewCheckBoxColumn || column is GridViewImageColumn))
            {
                e.PaintBackground(e.CellBounds, false);
                string text = SummaryText((GridViewSummaryRowInfo)row, column);
                if (!string.IsNullOrEmpty(text))
                {
                    TextRenderer.DrawText(e.Graphics, text, e.CellStyle.Font ?? _view.Font, e.CellBounds, e.CellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
                }
                e.Handled = true;
                return;
            }
            if (row == null || column is GridViewImageColumn)
            {
                return;
            }
            GridCellElement element;
            if (_cellElements.TryGetValue(Tuple.Create(row, column), out element) && element.Image != null)
            {
                e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
                Image image = element.Image;
                Rectangle bounds = e.CellBounds;
                int x = bounds.Right - image.Width - 2;
                if (element.ImageAlignment == ContentAlignment.MiddleLeft || element.ImageAlignment == ContentAlignment.TopLeft || element.ImageAlignment == ContentAlignment.BottomLeft)
                {
                    x = bounds.Left + 2;
                }
                else if (element.ImageAlignment == ContentAlignment.MiddleCenter || element.ImageAlignment == ContentAlignment.TopCenter || element.ImageAlignment == ContentAlignment.BottomCenter)
                {
                    x = bounds.Left + (bounds.Width - image.Width) / 2;
                }
                e.Graphics.DrawImage(image, x, bounds.Top + (bounds.Height - image.Height) / 2, image.Width, image.Height);
                e.Handled = true;
            }
        }

        private void View_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            GridViewGroupRowInfo group = GetViewRow(e.RowIndex) as GridViewGroupRowInfo;
            if (group == null)
            {
                return;
            }
            // Group rows are drawn here as a flat band showing only the bold header text, without
            // the expand or collapse button that Telerik's group rows show.
            Rectangle bounds = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, e.RowBounds.Width - 1, e.RowBounds.Height - 1);
            using (Brush background = new SolidBrush(SystemColors.ControlLight))
            {
                e.Graphics.FillRectangle(background, bounds);
            }
            using (Font font = new Font(_view.Font, FontStyle.Bold))
            {
                Rectangle textBounds = new Rectangle(bounds.Left + (_view.RowHeadersVisible ? _view.RowHeadersWidth : 0) + 4, bounds.Top, bounds.Width, bounds.Height);
                TextRenderer.DrawText(e.Graphics, group.HeaderText ?? string.Empty, font, textBounds, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            }
        }

        private void View_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.ColumnIndex >= Columns.Count)
            {
                return;
            }
            GridViewRowInfo row = e.RowIndex < 0 ? MasterView.TableHeaderRow : GetViewRow(e.RowIndex);
            if (row == null)
            {
                return;
            }
            GridCellElement element = GetCellElement(row, Columns[e.ColumnIndex]);
            ToolTipTextNeededEventArgs args = new ToolTipTextNeededEventArgs(Behavior.ToolTip, element.ToolTipText ?? string.Empty) { Item = element };
            OnToolTipTextNeeded(element, args);
            e.ToolTipText = args.ToolTipText ?? string.Empty;
        }

        #endregion

        #region Current row, selection, widths, scrolling

        private void View_CurrentCellChanged(object sender, EventArgs e)
        {
            if (_syncingView)
            {
                return;
            }
            EndEdit();
            UpdateCurrentRow();
        }

        private void View_SelectionChanged(object sender, EventArgs e)
        {
            if (_syncingView)
            {
                return;
            }
            OnSelectionChanged(this, EventArgs.Empty);
        }

        private void View_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            GridViewColumn column = e.Column.Tag as GridViewColumn;
            if (column == null || _syncingView)
            {
                return;
            }
            _syncingView = true;
            try
            {
                column.Width = e.Column.Width;
            }
            finally
            {
                _syncingView = false;
            }
            OnColumnWidthChanged(this, new System.Windows.Forms.ColumnWidthChangedEventArgs(column.Index));
        }

        private void View_ColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (_syncingView)
            {
                return;
            }
            GridViewColumn column = e.Column.Tag as GridViewColumn;
            if (column == null || !column.AllowReorder)
            {
                return;
            }
        }

        private void OnViewScroll(ScrollEventArgs e)
        {
            EndEdit();
            if (e.ScrollOrientation == ScrollOrientation.VerticalScroll)
            {
                _vScrollBar.RaiseValueChanged(e);
            }
            else
            {
                _hScrollBar.RaiseValueChanged(e);
            }
        }

        private void UpdateScrollBarVisibility()
        {
            if (_view == null || _vScrollBar == null)
            {
                return;
            }
            ElementVisibility vertical = _view.VerticalScrollVisible ? ElementVisibility.Visible : ElementVisibility.Collapsed;
            ElementVisibility horizontal = _view.HorizontalScrollVisible ? ElementVisibility.Visible : ElementVisibility.Collapsed;
            _vScrollBar.SetDesiredWidth(_view.VerticalScrollWidth);
            _hScrollBar.SetDesiredWidth(_view.VerticalScrollWidth);
            if (_vScrollBar.Visibility != vertical)
            {
                _vScrollBar.Visibility = vertical;
            }
            if (_hScrollBar.Visibility != horizontal)
            {
                _hScrollBar.Visibility = horizontal;
            }
        }

        #endregion

        #region Mouse

        private void OnViewMouseDown(MouseEventArgs e)
        {
            DataGridView.HitTestInfo hit = _view.HitTest(e.X, e.Y);
            DataGridViewCell current = _view.CurrentCell;
            _cellWasCurrentOnMouseDown = current != null && hit.Type == DataGridViewHitTestType.Cell && current.RowIndex == hit.RowIndex && current.ColumnIndex == hit.ColumnIndex;
            if (IsInEditMode && hit.Type != DataGridViewHitTestType.None)
            {
                EndEdit();
            }
            OnMouseDown(Translate(e));
        }

        private void OnViewMouseUp(MouseEventArgs e)
        {
            GridViewDragUp();
            OnMouseUp(Translate(e));
            GridRowBehavior behavior = _gridBehavior.GetBehaviorFor(GetRowAtPoint(Translate(e).Location));
            if (behavior != null)
            {
                behavior.OnMouseUp(Translate(e));
            }
        }

        private void OnViewMouseMove(MouseEventArgs e)
        {
            MouseEventArgs translated = Translate(e);
            OnMouseMove(translated);
            if (_rowDragActive)
            {
                _gridViewElement.GetService<RadGridViewDragDropService>().OnMouseMove(_view.PointToScreen(e.Location));
            }
            GridRowBehavior behavior = _gridBehavior.GetBehaviorFor(GetRowAtPoint(translated.Location));
            if (behavior != null)
            {
                behavior.OnMouseMove(translated);
            }
        }

        private bool HandleBehaviorMouseDown(MouseEventArgs e)
        {
            MouseEventArgs translated = Translate(e);
            GridViewRowInfo row = GetRowAtPoint(translated.Location);
            GridRowBehavior behavior = _gridBehavior.GetBehaviorFor(row);
            if (behavior == null)
            {
                return false;
            }
            if (row != null && e.Button == MouseButtons.Left)
            {
                DataGridView.HitTestInfo hit = _view.HitTest(e.X, e.Y);
                if (hit.ColumnIndex >= 0 && hit.RowIndex >= 0)
                {
                    SetCurrent(row, Columns[hit.ColumnIndex], true);
                }
            }
            return behavior.OnMouseDown(translated);
        }

        private MouseEventArgs Translate(MouseEventArgs e)
        {
            return new MouseEventArgs(e.Button, e.Clicks, e.X + _view.Left, e.Y + _view.Top, e.Delta);
        }

        /// <summary>The mouse moved over a cell: tells the cell elements it left and entered, and raises CellMouseMove.</summary>
        private void View_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.ColumnIndex >= Columns.Count)
            {
                SetHoveredElement(null);
                return;
            }
            GridViewRowInfo row = e.RowIndex < 0 ? MasterView.TableHeaderRow : GetViewRow(e.RowIndex);
            if (row == null)
            {
                SetHoveredElement(null);
                return;
            }
            GridCellElement element = GetCellElement(row, Columns[e.ColumnIndex]);
            Rectangle bounds = _view.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
            MouseEventArgs args = new MouseEventArgs(e.Button, e.Clicks, bounds.Left + e.X + _view.Left, bounds.Top + e.Y + _view.Top, e.Delta);
            SetHoveredElement(element);
            element.OnMouseMove(args);
            CellMouseMove?.Invoke(element, args);
        }

        private void SetHoveredElement(GridCellElement element)
        {
            if (_hoveredElement == element)
            {
                return;
            }
            GridCellElement old = _hoveredElement;
            _hoveredElement = element;
            if (old != null)
            {
                old.OnMouseLeave(EventArgs.Empty);
            }
            if (element != null)
            {
                element.OnMouseEnter(EventArgs.Empty);
            }
        }

        private void View_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right || e.ColumnIndex < 0 || e.ColumnIndex >= Columns.Count)
            {
                return;
            }
            GridViewColumn column = Columns[e.ColumnIndex];
            if (e.RowIndex < 0)
            {
                if (_template.AllowColumnHeaderContextMenu && ContextMenuStrip == null)
                {
                    ShowHeaderMenu(column, e);
                }
                return;
            }
            GridViewRowInfo row = GetViewRow(e.RowIndex);
            if (row != null && row.IsDataRow && !IsRowSelected(row))
            {
                SetCurrent(row, column, true);
            }
        }

        private void View_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.ColumnIndex >= Columns.Count)
            {
                return;
            }
            GridViewColumn column = Columns[e.ColumnIndex];
            if (e.RowIndex < 0)
            {
                OnCellClick(this, new GridViewCellEventArgs(MasterView.TableHeaderRow, column, null));
                return;
            }
            GridViewRowInfo row = GetViewRow(e.RowIndex);
            if (row == null || !row.IsDataRow)
            {
                return;
            }
            OnCellClick(this, new GridViewCellEventArgs(row, column, ActiveEditor));
            if (column is GridViewCheckBoxColumn)
            {
                ToggleCheckBoxCell(row, (GridViewCheckBoxColumn)column);
            }
            else if (_cellWasCurrentOnMouseDown || _editingOnPress)
            {
                // A cell clicked while an editor was open is edited too, as Telerik's grid moves the editing on to it (a list
                // cell clicked from another cell's editor opened nothing, and Down/Up then moved the grid's current row).
                BeginEdit();
            }
        }

        private void View_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.ColumnIndex >= Columns.Count)
            {
                return;
            }
            GridViewRowInfo row = e.RowIndex < 0 ? MasterView.TableHeaderRow : GetViewRow(e.RowIndex);
            if (row == null || !row.IsDataRow)
            {
                return;
            }
            OnCellDoubleClick(this, new GridViewCellEventArgs(row, Columns[e.ColumnIndex], ActiveEditor));
            if (e.RowIndex >= 0 && !IsInEditMode && !(Columns[e.ColumnIndex] is GridViewCheckBoxColumn))
            {
                BeginEdit();
            }
        }

        private void View_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || e.ColumnIndex < 0 || e.ColumnIndex >= Columns.Count)
            {
                return;
            }
            GridViewColumn column = Columns[e.ColumnIndex];
            GridHeaderCellElement header;
            if (_headerCells.TryGetValue(column, out header))
            {
                Rectangle cellBounds = _view.GetCellDisplayRectangle(e.ColumnIndex, -1, false);
                Point point = new Point(cellBounds.Left + e.X, cellBounds.Top + e.Y);
                foreach (RadElement child in header.Children.ToArray())
                {
                    if (child.Bounds.Contains(point))
                    {
                        EndEdit();
                        child.PerformClick();
                        _view.InvalidateCell(e.ColumnIndex, -1);
                        return;
                    }
                }
            }
            if (!_template.EnableSorting || !column.AllowSort)
            {
                return;
            }
            EndEdit();
            RadSortOrder order = column.SortOrder;
            RadSortOrder next = order == RadSortOrder.None ? RadSortOrder.Ascending : order == RadSortOrder.Ascending ? RadSortOrder.Descending : RadSortOrder.None;
            _template.SortDescriptors.Clear();
            column.SortOrder = next;
        }

        /// <summary>A click on a check box cell: opens its check box editor, toggles it and commits.</summary>
        private void ToggleCheckBoxCell(GridViewRowInfo row, GridViewCheckBoxColumn column)
        {
            if (!CanEdit(row, column))
            {
                return;
            }
            if (_currentRow != row || CurrentColumn != column)
            {
                SetCurrent(row, column, true);
            }
            if (!BeginEdit())
            {
                return;
            }
            RadCheckBoxEditor editor = _activeEditor as RadCheckBoxEditor;
            if (editor != null)
            {
                editor.Value = (ToggleState)editor.Value == ToggleState.On ? ToggleState.Off : ToggleState.On;
            }
            EndEdit();
        }

        /// <summary>
        /// Sets the value of a cell after CellValidating, and raises CellValueChanged and CellValidated
        /// (from the edit manager, still in edit mode, when an editor commits).
        /// </summary>
        private bool CommitValue(GridViewRowInfo row, GridViewColumn column, object value, object oldValue, IInputEditor editor)
        {
            CellValidatingEventArgs validating = new CellValidatingEventArgs(row, column, value, oldValue, editor);
            OnCellValidating(this, validating);
            if (validating.Cancel)
            {
                return false;
            }
            bool changed = !Equals(ToComparable(value), ToComparable(oldValue));
            if (changed)
            {
                row.Cells[column].Value = value;
                OnCellValueChanged(this, new GridViewCellEventArgs(row, column, editor));
            }
            OnCellValidated(editor != null ? (object)_gridViewElement.EditorManager : this, new CellValidatedEventArgs(row, column, value));
            return true;
        }

        private static object ToComparable(object value)
        {
            if (value == DBNull.Value)
            {
                return null;
            }
            if (value is string && ((string)value).Length == 0)
            {
                return null;
            }
            return value;
        }

        #endregion

        #region Row drag

        private void GridViewDragUp()
        {
            if (_rowDragActive)
            {
                _gridViewElement.GetService<RadGridViewDragDropService>().OnMouseUp(Cursor.Position);
            }
        }

        internal void BeginRowDrag()
        {
            _rowDragActive = true;
            _view.Capture = true;
        }

        internal void EndRowDrag()
        {
            _rowDragActive = false;
            _view.Capture = false;
        }

        #endregion

        #region Header menu

        private void ShowHeaderMenu(GridViewColumn column, DataGridViewCellMouseEventArgs e)
        {
            RadGridLocalizationProvider texts = RadGridLocalizationProvider.CurrentProvider ?? new RadGridLocalizationProvider();
            RadDropDownMenu menu = new RadDropDownMenu();
            if (_template.EnableSorting && column.AllowSort)
            {
                menu.Items.Add(MenuItem(texts.GetLocalizedString(RadGridStringId.SortAscendingMenuItem), () => { SortDescriptors.Clear(); column.SortOrder = RadSortOrder.Ascending; }));
                menu.Items.Add(MenuItem(texts.GetLocalizedString(RadGridStringId.SortDescendingMenuItem), () => { SortDescriptors.Clear(); column.SortOrder = RadSortOrder.Descending; }));
                menu.Items.Add(MenuItem(texts.GetLocalizedString(RadGridStringId.ClearSortingMenuItem), () => SortDescriptors.Clear()));
                menu.Items.Add(new RadMenuSeparatorItem());
            }
            if (column.AllowHide)
            {
                menu.Items.Add(MenuItem(texts.GetLocalizedString(RadGridStringId.HideMenuItem), () => column.IsVisible = false));
            }
            if (_template.AllowColumnChooser)
            {
                menu.Items.Add(MenuItem(texts.GetLocalizedString(RadGridStringId.ColumnChooserMenuItem), ShowColumnChooser));
            }
            menu.Items.Add(new RadMenuSeparatorItem());
            menu.Items.Add(MenuItem(texts.GetLocalizedString(RadGridStringId.BestFitMenuItem), () => _view.AutoResizeColumn(column.Index, DataGridViewAutoSizeColumnMode.AllCells)));

            ContextMenuOpeningEventArgs args = new ContextMenuOpeningEventArgs(GetCellElement(MasterView.TableHeaderRow, column), menu);
            OnContextMenuOpening(this, args);
            if (args.Cancel || args.ContextMenu == null)
            {
                return;
            }
            Rectangle bounds = _view.GetCellDisplayRectangle(e.ColumnIndex, -1, false);
            args.ContextMenu.Show(_view, new Point(bounds.Left + e.X, bounds.Top + e.Y));
        }

        private static RadMenuItem MenuItem(string text, Action action)
        {
            RadMenuItem item = new RadMenuItem(text);
            item.Click += (sender, e) => action();
            return item;
        }

        /// <summary>Lets the user show hidden columns again.</summary>
        private void ShowColumnChooser()
        {
            // The column chooser here is a plain context menu at the cursor that lists the hidden
            // columns, and picking one shows that column again. Telerik's column chooser is a
            // separate window from which column headers are dragged back into the grid.
            ContextMenuStrip strip = new ContextMenuStrip();
            foreach (GridViewColumn column in Columns.Where(entry => entry.VisibleInColumnChooser && !entry.IsVisible))
            {
                GridViewColumn target = column;
                strip.Items.Add(column.HeaderText, null, (sender, e) => target.IsVisible = true);
            }
            if (strip.Items.Count == 0)
            {
                strip.Dispose();
                return;
            }
            strip.Closed += (sender, e) => BeginInvoke(new Action(strip.Dispose));
            strip.Show(this, PointToClient(Cursor.Position));
        }

        #endregion
    }
}
