// Stands in for Telerik WinControls (no registry serves it): the event data and handlers of RadGridView's cell, row and data events.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls.Data;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A cell event: the row, the column and the active editor.
    /// </summary>
    public class GridViewCellEventArgsBase : EventArgs
    {
        public GridViewCellEventArgsBase(GridViewRowInfo row, GridViewColumn column, IInputEditor editor)
        {
            Row = row;
            Column = column;
            ActiveEditor = editor as BaseInputEditor;
        }

        /// <summary>The row of the cell.</summary>
        public GridViewRowInfo Row { get; private set; }

        /// <summary>The column of the cell.</summary>
        public GridViewColumn Column { get; private set; }

        /// <summary>The editor open on the cell, if any.</summary>
        public BaseInputEditor ActiveEditor { get; private set; }

        /// <summary>The index of the row in the grid's rows.</summary>
        public int RowIndex
        {
            get { return Row != null ? Row.Index : -1; }
        }

        /// <summary>The index of the column.</summary>
        public int ColumnIndex
        {
            get { return Column != null ? Column.Index : -1; }
        }

        /// <summary>The value of the cell.</summary>
        public object Value
        {
            get
            {
                if (Row == null || Column == null || Row is GridViewTableHeaderRowInfo)
                {
                    return null;
                }
                return Row.Cells[Column].Value;
            }
        }
    }

    public class GridViewCellEventArgs : GridViewCellEventArgsBase
    {
        public GridViewCellEventArgs(GridViewRowInfo row, GridViewColumn column, IInputEditor editor)
            : base(row, column, editor)
        {
        }
    }

    public delegate void GridViewCellEventHandler(object sender, GridViewCellEventArgs e);

    /// <summary>
    /// A cancellable cell event (begin edit).
    /// </summary>
    public class GridViewCellCancelEventArgs : GridViewCellEventArgsBase
    {
        public GridViewCellCancelEventArgs(GridViewRowInfo row, GridViewColumn column, IInputEditor editor)
            : base(row, column, editor)
        {
        }

        public bool Cancel { get; set; }
    }

    public delegate void GridViewCellCancelEventHandler(object sender, GridViewCellCancelEventArgs e);

    /// <summary>
    /// Asks for a cell value in virtual mode.
    /// </summary>
    public class GridViewCellValueEventArgs : EventArgs
    {
        public GridViewCellValueEventArgs(GridViewRowInfo row, GridViewColumn column, int rowIndex, int columnIndex)
        {
            Row = row;
            Column = column;
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
        }

        public GridViewRowInfo Row { get; private set; }
        public GridViewColumn Column { get; private set; }
        public int RowIndex { get; private set; }
        public int ColumnIndex { get; private set; }

        /// <summary>The value the handler gives.</summary>
        public object Value { get; set; }
    }

    public delegate void GridViewCellValueEventHandler(object sender, GridViewCellValueEventArgs e);

    /// <summary>
    /// A row event.
    /// </summary>
    public class GridViewRowEventArgs : EventArgs
    {
        public GridViewRowEventArgs(params GridViewRowInfo[] rows)
        {
            Rows = rows ?? new GridViewRowInfo[0];
        }

        /// <summary>The (first) row.</summary>
        public GridViewRowInfo Row
        {
            get { return Rows.Length > 0 ? Rows[0] : null; }
        }

        /// <summary>The rows.</summary>
        public GridViewRowInfo[] Rows { get; private set; }
    }

    public delegate void GridViewRowEventHandler(object sender, GridViewRowEventArgs e);

    /// <summary>
    /// A cancellable row event.
    /// </summary>
    public class GridViewRowCancelEventArgs : CancelEventArgs
    {
        public GridViewRowCancelEventArgs(params GridViewRowInfo[] rows)
        {
            Rows = rows ?? new GridViewRowInfo[0];
        }

        public GridViewRowInfo[] Rows { get; private set; }
    }

    public delegate void GridViewRowCancelEventHandler(object sender, GridViewRowCancelEventArgs e);

    /// <summary>
    /// A change of the rows, columns or descriptors of a template.
    /// </summary>
    public class GridViewCollectionChangedEventArgs : NotifyCollectionChangedEventArgs
    {
        public GridViewCollectionChangedEventArgs(GridViewTemplate template, NotifyCollectionChangedAction action, IList items)
            : base(action, items, -1)
        {
            GridViewTemplate = template;
        }

        /// <summary>The template that changed.</summary>
        public GridViewTemplate GridViewTemplate { get; private set; }
    }

    public delegate void GridViewCollectionChangedEventHandler(object sender, GridViewCollectionChangedEventArgs e);

    /// <summary>
    /// Lets the handler compare two rows itself.
    /// </summary>
    public class GridViewCustomSortingEventArgs : EventArgs
    {
        public GridViewCustomSortingEventArgs(GridViewTemplate template, GridViewRowInfo row1, GridViewRowInfo row2)
        {
            Template = template;
            Row1 = row1;
            Row2 = row2;
        }

        public GridViewTemplate Template { get; private set; }
        public GridViewRowInfo Row1 { get; private set; }
        public GridViewRowInfo Row2 { get; private set; }

        /// <summary>The comparison result the handler gives.</summary>
        public int SortResult { get; set; }

        /// <summary>Whether the handler compared the rows (otherwise the sort descriptors do).</summary>
        public bool Handled { get; set; } = true;
    }

    public delegate void GridViewCustomSortingEventHandler(object sender, GridViewCustomSortingEventArgs e);

    /// <summary>
    /// Data binding finished.
    /// </summary>
    public class GridViewBindingCompleteEventArgs : EventArgs
    {
        public GridViewBindingCompleteEventArgs(ListChangedType listChangedType)
        {
            ListChangedType = listChangedType;
        }

        public ListChangedType ListChangedType { get; private set; }
    }

    public delegate void GridViewBindingCompleteEventHandler(object sender, GridViewBindingCompleteEventArgs e);

    /// <summary>
    /// Lets the handler style a cell before it is painted.
    /// </summary>
    public class CellFormattingEventArgs : GridViewCellEventArgsBase
    {
        public CellFormattingEventArgs(GridCellElement cellElement)
            : base(cellElement.RowInfo, cellElement.ColumnInfo, null)
        {
            CellElement = cellElement;
        }

        /// <summary>The cell element to style.</summary>
        public GridCellElement CellElement { get; private set; }
    }

    public delegate void CellFormattingEventHandler(object sender, CellFormattingEventArgs e);

    /// <summary>
    /// Lets the handler style a row before it is painted.
    /// </summary>
    public class RowFormattingEventArgs : EventArgs
    {
        public RowFormattingEventArgs(GridRowElement rowElement)
        {
            RowElement = rowElement;
        }

        public GridRowElement RowElement { get; private set; }
    }

    public delegate void RowFormattingEventHandler(object sender, RowFormattingEventArgs e);

    /// <summary>
    /// A cell value about to be committed; the handler may cancel.
    /// </summary>
    public class CellValidatingEventArgs : GridViewCellCancelEventArgs
    {
        public CellValidatingEventArgs(GridViewRowInfo row, GridViewColumn column, object value, object oldValue, IInputEditor editor)
            : base(row, column, editor)
        {
            Value = value;
            OldValue = oldValue;
        }

        /// <summary>The new value.</summary>
        public new object Value { get; private set; }

        /// <summary>The value before the edit.</summary>
        public object OldValue { get; private set; }
    }

    public delegate void CellValidatingEventHandler(object sender, CellValidatingEventArgs e);

    /// <summary>
    /// A cell value was committed.
    /// </summary>
    public class CellValidatedEventArgs : GridViewCellEventArgsBase
    {
        public CellValidatedEventArgs(GridViewRowInfo row, GridViewColumn column, object value)
            : base(row, column, null)
        {
            Value = value;
        }

        public new object Value { get; private set; }
    }

    public delegate void CellValidatedEventHandler(object sender, CellValidatedEventArgs e);

    /// <summary>
    /// The mouse moved over a cell.
    /// </summary>
    public delegate void CellMouseMoveEventHandler(object sender, MouseEventArgs e);

    /// <summary>
    /// The current row changed.
    /// </summary>
    public class CurrentRowChangedEventArgs : EventArgs
    {
        public CurrentRowChangedEventArgs(GridViewRowInfo oldRow, GridViewRowInfo currentRow)
        {
            OldRow = oldRow;
            CurrentRow = currentRow;
        }

        public GridViewRowInfo OldRow { get; private set; }
        public GridViewRowInfo CurrentRow { get; private set; }
    }

    public delegate void CurrentRowChangedEventHandler(object sender, CurrentRowChangedEventArgs e);

    /// <summary>
    /// Asks for the editor of a cell about to be edited.
    /// </summary>
    public class EditorRequiredEventArgs : EventArgs
    {
        public EditorRequiredEventArgs(Type editorType)
        {
            EditorType = editorType;
        }

        /// <summary>The editor type to make (the handler may change it).</summary>
        public Type EditorType { get; set; }

        /// <summary>An editor the handler made (used instead of EditorType).</summary>
        public IInputEditor Editor { get; set; }
    }

    public delegate void EditorRequiredEventHandler(object sender, EditorRequiredEventArgs e);

    /// <summary>
    /// The context menu of the grid is about to open.
    /// </summary>
    public class ContextMenuOpeningEventArgs : CancelEventArgs
    {
        public ContextMenuOpeningEventArgs(object contextMenuProvider, RadDropDownMenu contextMenu)
        {
            ContextMenuProvider = contextMenuProvider;
            ContextMenu = contextMenu;
        }

        /// <summary>The element the menu is for (a cell element).</summary>
        public object ContextMenuProvider { get; private set; }

        /// <summary>The menu (the handler may change it).</summary>
        public RadDropDownMenu ContextMenu { get; set; }
    }

    public delegate void ContextMenuOpeningEventHandler(object sender, ContextMenuOpeningEventArgs e);
}
