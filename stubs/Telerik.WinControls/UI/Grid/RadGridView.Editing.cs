// Stands in for Telerik WinControls (no registry serves it): RadGridView's cell editing (its editors placed over the DataGridView cell) and layout saving.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Telerik.WinControls.UI
{
    public partial class RadGridView
    {
        #region Fields

        private BaseInputEditor _activeEditor;
        private GridViewRowInfo _editRow;
        private GridViewColumn _editColumn;
        private object _editOldValue;
        private bool _ending;

        #endregion

        #region Properties

        /// <summary>The editor open on the current cell (null when not editing).</summary>
        [System.ComponentModel.Browsable(false)]
        public BaseInputEditor ActiveEditor
        {
            get { return _activeEditor; }
        }

        /// <summary>Whether an editor is open.</summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsInEditMode
        {
            get { return _activeEditor != null; }
        }

        #endregion

        #region Editing

        private bool CanEdit(GridViewRowInfo row, GridViewColumn column)
        {
            if (row == null || column == null || !row.IsDataRow)
            {
                return false;
            }
            if (_template.ReadOnly || !_template.AllowEditRow || column.ReadOnly || column is GridViewImageColumn)
            {
                return false;
            }
            return !row.Cells[column].ReadOnly;
        }

        /// <summary>Opens an editor on the current cell; false when the cell cannot be edited or a handler cancelled.</summary>
        public bool BeginEdit()
        {
            return BeginEditCore(null);
        }

        private void BeginEditWithText(string text)
        {
            if (!IsInEditMode)
            {
                BeginEditCore(text);
            }
        }

        private bool BeginEditCore(string typedText)
        {
            if (IsInEditMode)
            {
                return true;
            }
            GridViewRowInfo row = _currentRow;
            GridViewColumn column = CurrentColumn;
            if (!CanEdit(row, column))
            {
                return false;
            }
            GridViewCellCancelEventArgs begin = new GridViewCellCancelEventArgs(row, column, null);
            OnCellBeginEdit(this, begin);
            if (begin.Cancel)
            {
                return false;
            }

            EditorRequiredEventArgs required = new EditorRequiredEventArgs(column.GetDefaultEditorType());
            OnEditorRequired(this, required);
            BaseInputEditor editor = required.Editor as BaseInputEditor;
            if (editor == null && required.EditorType != null && typeof(BaseInputEditor).IsAssignableFrom(required.EditorType))
            {
                editor = (BaseInputEditor)Activator.CreateInstance(required.EditorType);
            }
            if (editor == null)
            {
                return false;
            }

            RadDropDownListEditor dropDown = editor as RadDropDownListEditor;
            GridViewComboBoxColumn comboColumn = column as GridViewComboBoxColumn;
            if (dropDown != null && comboColumn != null)
            {
                dropDown.LoadFrom(comboColumn);
            }
            RadDateTimeEditor dateEditor = editor as RadDateTimeEditor;
            if (dateEditor != null && column is GridViewDateTimeColumn)
            {
                dateEditor.LoadFrom((GridViewDateTimeColumn)column);
            }
            RadTextBoxEditor textEditor = editor as RadTextBoxEditor;
            GridViewTextBoxColumn textColumn = column as GridViewTextBoxColumn;
            if (textEditor != null && textColumn != null && textColumn.MaxLength > 0)
            {
                textEditor.MaxLength = textColumn.MaxLength;
            }

            _editRow = row;
            _editColumn = column;
            _editOldValue = row.Cells[column].Value;
            GridCellElement cellElement = GetCellElement(row, column);
            editor.Initialize(cellElement, _editOldValue);
            if (typedText != null && !(editor is RadDropDownListEditor))
            {
                editor.Value = typedText;
            }
            _activeEditor = editor;
            editor.ValueChanged += ActiveEditor_ValueChanged;

            Control control = editor is RadCheckBoxEditor ? null : editor.HostedControl;
            if (control != null)
            {
                int viewRow = GetViewRowIndex(row);
                Rectangle bounds = _view.GetCellDisplayRectangle(column.Index, viewRow, false);
                control.Bounds = bounds;
                control.Font = _view.Font;
                control.KeyDown += EditorControl_KeyDown;
                control.Leave += EditorControl_Leave;
                control.BindingContext = new BindingContext();
                bool syncing = _syncingView;
                _syncingView = true;
                try
                {
                    _view.Controls.Add(control);
                }
                finally
                {
                    _syncingView = syncing;
                }
                control.BringToFront();
                control.Focus();
                TextBox textBox = control as TextBox;
                if (textBox != null)
                {
                    if (typedText != null)
                    {
                        textBox.SelectionStart = textBox.TextLength;
                    }
                    else
                    {
                        textBox.SelectAll();
                    }
                }
            }
            editor.BeginEdit();
            editor.BeginInit();
            try
            {
                OnCellEditorInitialized(this, new GridViewCellEventArgs(row, column, editor));
                // A key typed over a list cell reaches its editor after CellEditorInitialized, as in Telerik's grid, with the caret
                // after it: the handlers there set the list from the cell's value (CxGridView, the network connections' HOST).
                ComboBox comboBox = control as ComboBox;
                if (typedText != null && comboBox != null && comboBox.DropDownStyle == ComboBoxStyle.DropDown)
                {
                    editor.Value = typedText;
                    comboBox.Select(comboBox.Text.Length, 0);
                }
            }
            finally
            {
                editor.EndInit();
            }
            return true;
        }

        private void ActiveEditor_ValueChanged(object sender, EventArgs e)
        {
            OnValueChanged(sender, e);
        }

        /// <summary>Commits the open editor's value (after CellValidating) and closes it.</summary>
        public bool EndEdit()
        {
            if (_activeEditor == null || _ending)
            {
                return true;
            }
            _ending = true;
            try
            {
                BaseInputEditor editor = _activeEditor;
                GridViewRowInfo row = _editRow;
                GridViewColumn column = _editColumn;
                if (!editor.Validate())
                {
                    return false;
                }
                object value = editor.Value;
                if (value is Telerik.WinControls.Enumerations.ToggleState)
                {
                    value = (Telerik.WinControls.Enumerations.ToggleState)value == Telerik.WinControls.Enumerations.ToggleState.On;
                }
                object current = row.Cells[column].Value;
                if (!CommitValue(row, column, value, current, editor))
                {
                    return false;
                }
                editor.EndEdit();
                CloseEditor();
                OnCellEndEdit(this, new GridViewCellEventArgs(row, column, null));
                return true;
            }
            finally
            {
                _ending = false;
            }
        }

        /// <summary>Closes the open editor without committing.</summary>
        public bool CancelEdit()
        {
            if (_activeEditor == null)
            {
                return true;
            }
            GridViewRowInfo row = _editRow;
            GridViewColumn column = _editColumn;
            _activeEditor.EndEdit();
            CloseEditor();
            OnCellEndEdit(this, new GridViewCellEventArgs(row, column, null));
            return true;
        }

        private void CloseEditor()
        {
            BaseInputEditor editor = _activeEditor;
            _activeEditor = null;
            _editRow = null;
            _editColumn = null;
            if (editor == null)
            {
                return;
            }
            editor.ValueChanged -= ActiveEditor_ValueChanged;
            Control control = editor.HostedControl;
            if (control != null && control.Parent == _view)
            {
                control.KeyDown -= EditorControl_KeyDown;
                control.Leave -= EditorControl_Leave;
                bool hadFocus = control.ContainsFocus;
                _view.Controls.Remove(control);
                if (hadFocus && !_view.IsDisposed)
                {
                    _view.Focus();
                }
            }
            if (IsHandleCreated && !IsDisposed)
            {
                BeginInvoke(new Action(editor.Dispose));
            }
            _view.Invalidate();
        }

        private void EditorControl_KeyDown(object sender, KeyEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                CancelEdit();
            }
            else if (e.KeyCode == Keys.Enter && (comboBox == null || !comboBox.DroppedDown))
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                if (EndEdit())
                {
                    MoveAfterEnter();
                }
            }
            else if (e.KeyCode == Keys.Tab)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                if (EndEdit())
                {
                    MoveToNextCell(!e.Shift);
                }
            }
        }

        private void EditorControl_Leave(object sender, EventArgs e)
        {
            EndEdit();
        }

        /// <summary>Keys of the DataGridView: F2 edits, Enter moves, Delete asks to delete rows.</summary>
        private bool HandleViewKey(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F2:
                    return BeginEdit();
                case Keys.Enter:
                    MoveAfterEnter();
                    return true;
                case Keys.Space:
                    GridViewCheckBoxColumn checkColumn = CurrentColumn as GridViewCheckBoxColumn;
                    if (checkColumn != null && _currentRow != null)
                    {
                        ToggleCheckBoxCell(_currentRow, checkColumn);
                        return true;
                    }
                    return false;
                case Keys.Delete:
                    return DeleteSelectedRows();
                default:
                    return false;
            }
        }

        private bool DeleteSelectedRows()
        {
            if (!_template.AllowDeleteRow || _template.ReadOnly)
            {
                return false;
            }
            GridViewRowInfo[] rows = SelectedRows.ToArray();
            if (rows.Length == 0)
            {
                return false;
            }
            GridViewRowCancelEventArgs deleting = new GridViewRowCancelEventArgs(rows);
            UserDeletingRow?.Invoke(this, deleting);
            if (deleting.Cancel)
            {
                return true;
            }
            foreach (GridViewRowInfo row in rows)
            {
                Rows.Remove(row);
            }
            UserDeletedRow?.Invoke(this, new GridViewRowEventArgs(rows));
            return true;
        }

        private void MoveAfterEnter()
        {
            if (EnterKeyMode == RadGridViewEnterKeyMode.EnterMovesToNextCell)
            {
                MoveToNextCell(true);
            }
            else if (EnterKeyMode == RadGridViewEnterKeyMode.EnterMovesToNextRow)
            {
                int index = _currentRow != null ? GetViewRowIndex(_currentRow) : -1;
                GridViewRowInfo next = GetViewRow(index + 1);
                if (next != null)
                {
                    SetCurrent(next, CurrentColumn, true);
                }
            }
        }

        private void MoveToNextCell(bool forward)
        {
            if (_currentRow == null)
            {
                return;
            }
            var visible = Columns.Where(entry => entry.IsVisible).ToList();
            int position = visible.IndexOf(CurrentColumn as GridViewDataColumn) + (forward ? 1 : -1);
            int rowIndex = GetViewRowIndex(_currentRow);
            if (position >= visible.Count)
            {
                position = 0;
                rowIndex++;
            }
            else if (position < 0)
            {
                position = visible.Count - 1;
                rowIndex--;
            }
            GridViewRowInfo row = GetViewRow(rowIndex);
            if (row != null && position >= 0 && position < visible.Count)
            {
                SetCurrent(row, visible[position], true);
            }
        }

        #endregion

        #region Layout

        /// <summary>Writes the column order, widths, visibility and sort order as XML.</summary>
        public void SaveLayout(Stream stream)
        {
            // This stub writes only each column's name, width, visibility and display index, plus
            // the sort descriptors, in its own simple XML. Telerik's SaveLayout stores more of the
            // grid's settings, such as grouping and filtering, in its own serialization format.
            // Layout files therefore do not carry over between this stub and the real control.
            XElement root = new XElement("RadGridView",
                new XElement("Columns", Columns.Select(column => new XElement("Column",
                    new XAttribute("Name", column.Name),
                    new XAttribute("Width", column.Width),
                    new XAttribute("IsVisible", column.IsVisible),
                    new XAttribute("DisplayIndex", column.Index < _view.ColumnCount ? _view.Columns[column.Index].DisplayIndex : column.Index)))),
                new XElement("SortDescriptors", SortDescriptors.Select(sort => new XElement("Sort",
                    new XAttribute("PropertyName", sort.PropertyName ?? string.Empty),
                    new XAttribute("Direction", sort.Direction)))));
            root.Save(stream);
        }

        public void SaveLayout(string fileName)
        {
            using (FileStream stream = File.Create(fileName))
            {
                SaveLayout(stream);
            }
        }

        /// <summary>Reads a layout written by SaveLayout and applies it to the columns of the same names.</summary>
        public void LoadLayout(Stream stream)
        {
            XElement root = XElement.Load(stream);
            using (DeferRefresh())
            {
                foreach (XElement entry in root.Element("Columns")?.Elements("Column") ?? Enumerable.Empty<XElement>())
                {
                    GridViewColumn column = Columns[(string)entry.Attribute("Name")];
                    if (column == null)
                    {
                        continue;
                    }
                    column.Width = (int?)entry.Attribute("Width") ?? column.Width;
                    column.IsVisible = (bool?)entry.Attribute("IsVisible") ?? column.IsVisible;
                }
                XElement sorts = root.Element("SortDescriptors");
                if (sorts != null)
                {
                    SortDescriptors.Clear();
                    foreach (XElement sort in sorts.Elements("Sort"))
                    {
                        System.ComponentModel.ListSortDirection direction;
                        Enum.TryParse((string)sort.Attribute("Direction"), out direction);
                        SortDescriptors.Add((string)sort.Attribute("PropertyName"), direction);
                    }
                }
            }
            foreach (XElement entry in root.Element("Columns")?.Elements("Column") ?? Enumerable.Empty<XElement>())
            {
                GridViewColumn column = Columns[(string)entry.Attribute("Name")];
                int? displayIndex = (int?)entry.Attribute("DisplayIndex");
                if (column != null && displayIndex.HasValue && column.Index < _view.ColumnCount && displayIndex.Value < _view.ColumnCount)
                {
                    _view.Columns[column.Index].DisplayIndex = displayIndex.Value;
                }
            }
        }

        public void LoadLayout(string fileName)
        {
            using (FileStream stream = File.OpenRead(fileName))
            {
                LoadLayout(stream);
            }
        }

        #endregion
    }
}
