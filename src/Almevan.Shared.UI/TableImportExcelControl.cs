/*
 * A WinForms view that maps a table's columns to Excel worksheet columns, driven by the presenter
 * it registers with in its constructor. Grid, text box and button events are forwarded as the
 * view's own public events, and so are the mapping model's change events. ExcelTemplate maps each
 * worksheet name to its columns as key/value pairs; the grid shows a column's key while the entry
 * stores its int value in ColumnIndex. Combo editors are filled from ExcelTemplate when a cell
 * editor opens, and the chosen value is written back to the entry. ExcelTemplate has to be set
 * before TableImportExcelColumnMapping for UpdateRows to show column keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Telerik.WinControls.UI;

namespace Almevan.Shared.UI
{
    public partial class TableImportExcelControl : BaseControl, ITableImportExcelControlView
    {
        /// <summary>
        /// Compared with the grid column Name to decide which editor to fill and which cells to
        /// rewrite.
        /// </summary>
        private const string COLUMN_WORKSHEET = "Worksheet";
        private const string COLUMN_COLUMNINDEX = "ColumnIndex";

        #region Event Declarations

        public event EventHandler<EventArgs> TableImportExcelColumnMapping_DataChanged;
        public event EventHandler<DataChangedEventArgs> TableImportExcelColumMapping_Entry_DataChanged;
        public event EventHandler<EventArgs> TableImportExcelColumnMapping_SelectedIndexChanged;
        public event EventHandler<EventArgs> PathSource_Changed;
        public event EventHandler<EventArgs> Browse_Clicked;

        #endregion

        private TableImportExcelControlPresenter _presenter;
        private TableModel _table;
        private TableImportExcelColumnMappingModel _tableImportExcelColumnMapping;
        private OpenSaveEntry _sourceFile;

        #region Constructors

        /// <summary>
        /// InitializeComponent runs first so the grid and text box exist before the presenter
        /// receives the view.
        /// </summary>
        public TableImportExcelControl(TableImportExcelControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        private void TableImportExcelColumnMappingModel_DataChanged(object sender, EventArgs e)
        {
            OnTableImportExcelColumnMapping_DataChanged(sender,e);
        }

        private void TableImportExcelColumnMappingEntryModel_DataChanged(object sender, DataChangedEventArgs e)
        {
            OnTableImportExcelColumMapping_Entry_DataChanged(sender, e);
        }

        private void txtFile_TextChanged(object sender, EventArgs e)
        {
            OnPathSource_Changed(sender, e);
        }

        /// <summary>
        /// Fills the combo editor of a Worksheet or ColumnIndex cell. The ColumnIndex handler is
        /// removed first, so it is attached at most once however often an editor opens. It is added
        /// back only for the ColumnIndex column.
        /// </summary>
        private void grdColumnMapping_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    var combobox = e.ActiveEditor as RadDropDownListEditor;
                    if (combobox != null && e.Column is GridViewComboBoxColumn)
                    {
                        combobox.ValueChanged -= combo_ColumnIndex_ValueChanged;

                        var entry = e.Row.DataBoundItem as TableImportExcelColumnMappingEntryModel;
                        if (entry != null)
                        {
                            string columnName = e.Column.Name;

                            switch (columnName)
                            {
                                case COLUMN_WORKSHEET:
                                    // Worksheet choices are the worksheet names, the keys of
                                    // ExcelTemplate; nothing is bound when the template is null or
                                    // empty.
                                    var radDropDownListEditorWorksheet = combobox.EditorElement as RadDropDownListEditorElement;
                                    if (radDropDownListEditorWorksheet != null && ExcelTemplate != null && ExcelTemplate.Keys.Count > 0)
                                    {
                                        radDropDownListEditorWorksheet.DisplayMember = "Key";
                                        radDropDownListEditorWorksheet.ValueMember = "Value";
                                        radDropDownListEditorWorksheet.DataSource = ExcelTemplate.Keys.ToList();
                                    }
                                    break;
                                case COLUMN_COLUMNINDEX:
                                    var radDropDownListEditorColumnIndex = combobox.EditorElement as RadDropDownListEditorElement;
                                    // Column choices come from the entry's own worksheet. A null
                                    // Worksheet makes ContainsKey throw, and the catch below logs
                                    // it.
                                    if (radDropDownListEditorColumnIndex != null && ExcelTemplate != null && ExcelTemplate.ContainsKey(entry.Worksheet))
                                    {
                                        radDropDownListEditorColumnIndex.DisplayMember = "Key";
                                        radDropDownListEditorColumnIndex.ValueMember = "Value";
                                        radDropDownListEditorColumnIndex.DataSource = ExcelTemplate[entry.Worksheet].Columns;
                                    }

                                    // Attached even when no worksheet matched, so picking a value
                                    // still reaches the entry.
                                    combobox.ValueChanged += combo_ColumnIndex_ValueChanged;
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Shared.Util.ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Rewrites the Worksheet and ColumnIndex cells from the bound entry. The handler
        /// unsubscribes itself so its own cell writes do not call it again. It subscribes again
        /// after the try/catch, so this also happens when an exception was logged.
        /// </summary>
        private void grdColumnMapping_CellValueChanged(object sender, GridViewCellEventArgs e)
        {
            grdColumnMapping.CellValueChanged -= grdColumnMapping_CellValueChanged;
            try
            {
                if (e != null && e.Column != null)
                {
                    if (COLUMN_WORKSHEET == e.Column.Name || COLUMN_COLUMNINDEX == e.Column.Name)
                    {
                        GridViewRowInfo row = e.Row;
                        TableImportExcelColumnMappingEntryModel entry = e.Row.DataBoundItem as TableImportExcelColumnMappingEntryModel;

                        if (row != null && entry != null && !string.IsNullOrEmpty(entry.Worksheet))
                        {
                            // Worksheet is written first; the column key is shown only if the
                            // worksheet is in ExcelTemplate and has columns.
                            row.Cells[COLUMN_WORKSHEET].Value = entry.Worksheet;

                            if (ExcelTemplate.ContainsKey(entry.Worksheet))
                            {
                                var excelColumnAndRow = ExcelTemplate[entry.Worksheet];
                                if (excelColumnAndRow != null && excelColumnAndRow.Columns.Count > 0)
                                {
                                    // Finds the key whose value equals the stored index. With
                                    // columns ("A",1) and ("B",2) and ColumnIndex 2, the cell
                                    // shows "B". With no match, the default pair has a null key
                                    // and the cell is left as it is.
                                    var columnKey = excelColumnAndRow.Columns.FirstOrDefault(p => p.Value == entry.ColumnIndex).Key;
                                    if (columnKey != null)
                                    {
                                        row.Cells[COLUMN_COLUMNINDEX].Value = columnKey;    
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Shared.Util.ErrorUtil.LogError(ex);
            }
            grdColumnMapping.CellValueChanged += grdColumnMapping_CellValueChanged;
        }

        /// <summary>
        /// Writes the picked column value to the current entry. The handler detaches itself after
        /// the first change, so only one value is written each time an editor opens;
        /// CellEditorInitialized attaches it again.
        /// </summary>
        private void combo_ColumnIndex_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                var comboColumnIndex = sender as RadDropDownListEditor;
                var entry = grdColumnMapping.GetCurrentDataBoundItem() as TableImportExcelColumnMappingEntryModel;
                if (comboColumnIndex != null && entry != null)
                {
                    comboColumnIndex.ValueChanged -= combo_ColumnIndex_ValueChanged;
                    // A null or empty value stores 1. Text that is not an integer makes int.Parse
                    // throw, which is logged, and ColumnIndex is left unchanged.
                    var strValue = comboColumnIndex.Value != null ? comboColumnIndex.Value.ToString() : null;
                    //Set the value to the ViewModel
                    entry.ColumnIndex = !string.IsNullOrEmpty(strValue) ? int.Parse(strValue) : 1;
                }
            }
            catch (Exception ex)
            {
                Shared.Util.ErrorUtil.LogError(ex);
            }
        }

        private void grdColumnMapping_RowSelectionChanged(object sender, RowSelectionChangedEventArgs e)
        {
            OnTableImportExcelColumnMapping_SelectedIndexChanged(sender, e);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OnBrowse_Clicked(sender, e);
        }

        public TableModel Table { get { return _table; } set { _table = value; } }
        /// <summary>
        /// Detaches from the previous model, binds the new entries through a BindingSource, and
        /// shows column keys with UpdateRows. Only then does it attach the change handlers, so
        /// model changes are forwarded only after the grid is bound.
        /// </summary>
        public TableImportExcelColumnMappingModel TableImportExcelColumnMapping { get => _tableImportExcelColumnMapping; set {
                if(_tableImportExcelColumnMapping != null)
                {
                    _tableImportExcelColumnMapping.DataChanged -= TableImportExcelColumnMappingModel_DataChanged;
                    _tableImportExcelColumnMapping.Entry_DataChanged -= TableImportExcelColumnMappingEntryModel_DataChanged;
                }
                _tableImportExcelColumnMapping = value;

                grdColumnMapping.DataSource = new  BindingSource() { DataSource = _tableImportExcelColumnMapping.Entries };
                UpdateRows();

                _tableImportExcelColumnMapping.DataChanged += TableImportExcelColumnMappingModel_DataChanged;
                _tableImportExcelColumnMapping.Entry_DataChanged += TableImportExcelColumnMappingEntryModel_DataChanged;
            }}
        
        /// <summary>
        /// The row index of the grid's current cell, or -1 when there is no current cell.
        /// </summary>
        public int SelectedTableImportExcelColumnMapping => grdColumnMapping.CurrentCell != null ? grdColumnMapping.CurrentCell.RowIndex: -1;
        public OpenSaveEntry SourceFile { get => _sourceFile; set => _sourceFile = value; }
        public string PathSource { get => txtFile.Text; set => txtFile.Text = value; }
        public Dictionary<string, ExcelColumnAndRow> ExcelTemplate { get; set; }

        /// <summary>
        /// Passes on the original sender and arguments, so listeners see the model or control that
        /// raised the change.
        /// </summary>
        protected void OnTableImportExcelColumnMapping_DataChanged(object sender, EventArgs e)
        {
            if (TableImportExcelColumnMapping_DataChanged != null)
                TableImportExcelColumnMapping_DataChanged.Invoke(sender, e);
        }

        protected void OnTableImportExcelColumMapping_Entry_DataChanged(object sender, DataChangedEventArgs e)
        {
            if (TableImportExcelColumMapping_Entry_DataChanged != null)
                TableImportExcelColumMapping_Entry_DataChanged.Invoke(sender, e);
        }

        protected void OnTableImportExcelColumnMapping_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (TableImportExcelColumnMapping_SelectedIndexChanged != null)
                TableImportExcelColumnMapping_SelectedIndexChanged.Invoke(sender, e);
        }

        protected void OnPathSource_Changed(object sender, EventArgs e)
        {
            if (PathSource_Changed != null)
                PathSource_Changed.Invoke(sender, e);
        }

        protected void OnBrowse_Clicked(object sender, EventArgs e)
        {
            if (Browse_Clicked != null)
            {
                Browse_Clicked.Invoke(sender, e);
            }
        }


        /// <summary>
        /// For each row whose entry has a worksheet and a ColumnIndex above zero, shows the
        /// matching column key in the ColumnIndex cell. It does nothing when ExcelTemplate is null,
        /// and a worksheet missing from the template leaves its row unchanged.
        /// </summary>
        private void UpdateRows()
        {
            if (ExcelTemplate != null)
            {
                foreach (GridViewRowInfo row in grdColumnMapping.Rows)
                {
                    TableImportExcelColumnMappingEntryModel entry = row.DataBoundItem as TableImportExcelColumnMappingEntryModel;
                    if (entry != null && !string.IsNullOrEmpty(entry.Worksheet) && entry.ColumnIndex > 0)
                    {
                        if (ExcelTemplate.ContainsKey(entry.Worksheet))
                        {
                            var excelColumnAndRow = ExcelTemplate[entry.Worksheet];
                            row.Cells[COLUMN_COLUMNINDEX].Value = excelColumnAndRow.Columns.FirstOrDefault(column => column.Value == entry.ColumnIndex).Key;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Unhooks the grid and control handlers, clears and disposes the grid, detaches from the
        /// model and unregisters from the presenter before disposing components. Any exception
        /// thrown here, including from base.Dispose, is swallowed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    btnBrowse.Click -= btnBrowse_Click;
                    txtFile.TextChanged -= txtFile_TextChanged;

                    grdColumnMapping.CellEditorInitialized -= grdColumnMapping_CellEditorInitialized;
                    grdColumnMapping.CellValueChanged -= grdColumnMapping_CellValueChanged;
                    grdColumnMapping.RowSelectionChanged -= grdColumnMapping_RowSelectionChanged;
                    grdColumnMapping.DataSource = null;
                    grdColumnMapping.Dispose();

                    if(_tableImportExcelColumnMapping != null)
                    {
                        _tableImportExcelColumnMapping.DataChanged -= TableImportExcelColumnMappingModel_DataChanged;
                        _tableImportExcelColumnMapping.Entry_DataChanged -= TableImportExcelColumnMappingEntryModel_DataChanged;
                    }

                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }

                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }
            catch 
            { 
            }
        }

        /// <summary>
        /// Explicit IBaseView member; it forwards to Control.Show.
        /// </summary>
        void IBaseView.Show()
        {
            this.Show();
        }
    }
}
