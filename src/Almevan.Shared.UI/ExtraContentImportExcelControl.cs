using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.Util;
using Telerik.WinControls.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Control that is used to import extra content data from excel file
    /// </summary>
    public partial class ExtraContentImportExcelControl : BaseControl, IExtraContentImportExcelControlView
    {
        private ExtraContentImportExcelControlPresenter _presenter;
       
        private CustomControlValueGrid _valueGrid;
        private ExtraContentImportExcelColumnMappingModel _extraContentImportExcelColumnMapping;
        private OpenSaveEntry _sourceFile;

        private const string COLUMN_WORKSHEET = "Worksheet";
        private const string COLUMN_COLUMNINDEX = "ColumnIndex";
        /// <summary>
        /// Occurs when data at Extra Content Import file load control changed
        /// </summary>
        public event EventHandler<EventArgs> ExtraContentImportExcelColumnMapping_DataChanged;

        /// <summary>
        /// Occurs when data at Extra Content Import file load control column mapping entry changed
        /// </summary>
        public event EventHandler<DataChangedEventArgs> ExtraContentImportExcelColumMapping_Entry_DataChanged;

        /// <summary>
        /// Occurs when data at Extra Content Import file load control column mapping selection changed
        /// </summary>
        public event EventHandler<EventArgs> ExtraContentImportExcelColumnMapping_SelectedIndexChanged;

        /// <summary>
        /// Occurs when the file path of the excel file has changed
        /// </summary>
        public event EventHandler<EventArgs> PathSource_Changed;

        /// <summary>
        /// Occurs when Browse button was clicked
        /// </summary>
        public event EventHandler<EventArgs> Browse_Clicked;

        /// <summary>
        /// Constructor of ExtraContentImportExcelControl
        /// </summary>
        /// <param name="presenter"> presenter instance</param>
        public ExtraContentImportExcelControl(ExtraContentImportExcelControlPresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();

            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        void ExtraContentImportExcelColumnMappingModel_DataChanged(object sender, EventArgs e)
        {
            OnExtraContentImportExcelColumnMapping_DataChanged(sender, e);
        }

        void ExtraContentImportExcelColumnMappingEntryModel_DataChanged(object sender, DataChangedEventArgs e)
        {
            OnExtraContentImportExcelColumMapping_Entry_DataChanged(sender, e);
        }

        /// <summary>
        /// Gets or sets value grid
        /// </summary>
        public CustomControlValueGrid ValueGrid
        {
            get { return _valueGrid; }
            set { _valueGrid = value; }
        }

        /// <summary>
        /// Gets or sets Extra Content Import file load control column mapping data
        /// </summary>
        public ExtraContentImportExcelColumnMappingModel ExtraContentImportExcelColumnMapping
        {
            get
            {
                return _extraContentImportExcelColumnMapping;
            }
            set
            {
                if (_extraContentImportExcelColumnMapping != null)
                {
                    _extraContentImportExcelColumnMapping.DataChanged -= ExtraContentImportExcelColumnMappingModel_DataChanged;
                    _extraContentImportExcelColumnMapping.Entry_DataChanged -= ExtraContentImportExcelColumnMappingEntryModel_DataChanged;
                }

                _extraContentImportExcelColumnMapping = value;

                this.grdColumnMapping.DataSource = new BindingSource() {DataSource = _extraContentImportExcelColumnMapping.Entries} ;
                UpdateRows();

                _extraContentImportExcelColumnMapping.DataChanged += ExtraContentImportExcelColumnMappingModel_DataChanged;
                _extraContentImportExcelColumnMapping.Entry_DataChanged += ExtraContentImportExcelColumnMappingEntryModel_DataChanged;
            }
        }

        /// <summary>
        /// Gets the selected index at Extra Content Import file load control column mapping
        /// </summary>
        public int SelectedExtraContentImportExcelColumnMapping
        {
            get
            {
                if(this.grdColumnMapping.CurrentCell == null)
                {
                    return -1;
                }
                return this.grdColumnMapping.CurrentCell.RowIndex;
            }
        }

        /// <summary>
        /// Gets or sets Source File
        /// </summary>
        public OpenSaveEntry SourceFile
        {
            get { return _sourceFile; }
            set { _sourceFile = value; }
        }

        /// <summary>
        /// Gets or sets excel file path
        /// </summary>
        public String PathSource
        {
            get { return this.txtFile.Text; }
            set { this.txtFile.Text = value; }
        }

        private void txtFile_TextChanged(object sender, EventArgs e)
        {
             OnPathSource_Changed(sender, e);
        }

        private void grdColumnMapping_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    RadDropDownListEditor cellEditor = e.ActiveEditor as RadDropDownListEditor;
                    if (cellEditor != null && e.Column is GridViewComboBoxColumn)
                    {
                        cellEditor.ValueChanged -= combo_ColumnIndex_ValueChanged;

                        ExtraContentImportExcelColumnMappingEntryModel entry = e.Row.DataBoundItem as ExtraContentImportExcelColumnMappingEntryModel;
                        if (entry != null)
                        {
                            string columnName = e.Column.Name;
                            switch (columnName)
                            {
                                case COLUMN_WORKSHEET:
                                    var editorWorksheet = cellEditor.EditorElement as RadDropDownListEditorElement;
                                    if (editorWorksheet != null && ExcelTemplate != null && ExcelTemplate.Keys.Count > 0)
                                    {
                                        editorWorksheet.DisplayMember = "Key";
                                        editorWorksheet.ValueMember = "Value";
                                        editorWorksheet.DataSource = ExcelTemplate.Keys.ToList();
                                    }
                                    break;
                                case COLUMN_COLUMNINDEX:
                                    var editor = cellEditor.EditorElement as RadDropDownListEditorElement;
                                    if (editor != null && ExcelTemplate != null && ExcelTemplate.ContainsKey(entry.Worksheet))
                                    {
                                        editor.DisplayMember = "Key";
                                        editor.ValueMember = "Value";
                                        editor.DataSource = ExcelTemplate[entry.Worksheet].Columns;
                                    }

                                    cellEditor.ValueChanged += combo_ColumnIndex_ValueChanged;
                                    break;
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
                        ExtraContentImportExcelColumnMappingEntryModel entry = e.Row.DataBoundItem as ExtraContentImportExcelColumnMappingEntryModel;
                        if (row != null && entry != null && !String.IsNullOrEmpty(entry.Worksheet))
                        {
                            row.Cells[COLUMN_WORKSHEET].Value = entry.Worksheet;
                            
                            if (ExcelTemplate.ContainsKey(entry.Worksheet))
                            {
                                var template = ExcelTemplate[entry.Worksheet];
                                if (template != null && template.Columns.Count > 0)
                                {
                                    var columnName = template.Columns.FirstOrDefault(p => p.Value == entry.ColumnIndex).Key;
                                    if (columnName != null)
                                    {
                                        row.Cells[COLUMN_COLUMNINDEX].Value = columnName;
                                    }
                                }
                            }   
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
           
            grdColumnMapping.CellValueChanged += grdColumnMapping_CellValueChanged;
        }

        private void combo_ColumnIndex_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                RadDropDownListEditor control = sender as RadDropDownListEditor;
                ExtraContentImportExcelColumnMappingEntryModel selectedEntry = grdColumnMapping.GetCurrentDataBoundItem() as ExtraContentImportExcelColumnMappingEntryModel;
                if (control != null && selectedEntry != null)
                {
                    control.ValueChanged -= combo_ColumnIndex_ValueChanged;
                    string columnName = control.Value != null ? control.Value.ToString() : null;
                    selectedEntry.ColumnIndex = (!String.IsNullOrEmpty(columnName)) ? int.Parse(columnName) : 1;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void grdColumnMapping_RowSelectionChanged(object sender, RowSelectionChangedEventArgs e)
        {
            OnExtraContentImportExcelColumnMapping_SelectedIndexChanged(sender, e);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OnBrowse_Clicked(sender, e);
        }

        /// <summary>
        /// Raises the <see cref="ExtraContentImportExcelColumnMapping_DataChanged"></see> event
        /// </summary>
        /// <param name="sender"> source of the event, could be null</param>
        /// <param name="e">0 or 1 or more arguments sent to the event</param>
        protected void OnExtraContentImportExcelColumnMapping_DataChanged(object sender, EventArgs e)
        {
            if (ExtraContentImportExcelColumnMapping_DataChanged != null)
            {
                ExtraContentImportExcelColumnMapping_DataChanged(sender, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="ExtraContentImportExcelColumMapping_Entry_DataChanged"></see> event
        /// </summary>
        /// <param name="sender"> source of the event, could be null</param>
        /// <param name="e">0 or 1 or more arguments sent to the event</param>
        protected void OnExtraContentImportExcelColumMapping_Entry_DataChanged(object sender, DataChangedEventArgs e)
        {
            if (ExtraContentImportExcelColumMapping_Entry_DataChanged != null)
            {
                ExtraContentImportExcelColumMapping_Entry_DataChanged(sender, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="ExtraContentImportExcelColumnMapping_SelectedIndexChanged"></see> event
        /// </summary>
        /// <param name="sender"> source of the event, could be null</param>
        /// <param name="e">0 or 1 or more arguments sent to the event</param>
        protected void OnExtraContentImportExcelColumnMapping_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ExtraContentImportExcelColumnMapping_SelectedIndexChanged != null)
            {
                ExtraContentImportExcelColumnMapping_SelectedIndexChanged(sender, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="PathSource_Changed"></see> event
        /// </summary>
        /// <param name="sender"> source of the event, could be null</param>
        /// <param name="e">0 or 1 or more arguments sent to the event</param>
        protected void OnPathSource_Changed(object sender, EventArgs e)
        {
            if (PathSource_Changed != null)
            {
                PathSource_Changed(sender, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="Browse_Clicked"></see> event
        /// </summary>
        /// <param name="sender"> source of the event, could be null</param>
        /// <param name="e">0 or 1 or more arguments sent to the event</param>
        protected void OnBrowse_Clicked(object sender, EventArgs e)
        {
            if (Browse_Clicked != null)
            {
                Browse_Clicked(sender, e);
            }
        }

        private void UpdateRows()
        {
            if (ExcelTemplate != null)
            {
                foreach (GridViewRowInfo row in grdColumnMapping.Rows)
                {
                    ExtraContentImportExcelColumnMappingEntryModel entry = row.DataBoundItem as ExtraContentImportExcelColumnMappingEntryModel;
                    if (entry != null && !String.IsNullOrEmpty(entry.Worksheet) && entry.ColumnIndex > 0 && ExcelTemplate.ContainsKey(entry.Worksheet))
                    {
                        var template = ExcelTemplate[entry.Worksheet];
                        row.Cells[COLUMN_COLUMNINDEX].Value = template.Columns.FirstOrDefault(column => column.Value == entry.ColumnIndex).Key;
                    }
                }
            }

        }

        /// <summary>
        /// Gets or sets the columns defined in the template.
        /// </summary>
        public Dictionary<string, ExcelColumnAndRow> ExcelTemplate { get; set; }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    //Unsubscribe events
                    this.btnBrowse.Click -= new EventHandler(this.btnBrowse_Click);
                    this.txtFile.TextChanged -= new EventHandler(this.txtFile_TextChanged);
                    this.grdColumnMapping.CellEditorInitialized -= this.grdColumnMapping_CellEditorInitialized;
                    this.grdColumnMapping.CellValueChanged -= this.grdColumnMapping_CellValueChanged;
                    this.grdColumnMapping.RowSelectionChanged -= this.grdColumnMapping_RowSelectionChanged;
                
                    this.grdColumnMapping.DataSource = null;
                    this.grdColumnMapping.Dispose();
                    if (_extraContentImportExcelColumnMapping != null)
                    {
                        _extraContentImportExcelColumnMapping.DataChanged -= ExtraContentImportExcelColumnMappingModel_DataChanged;
                        _extraContentImportExcelColumnMapping.Entry_DataChanged -= ExtraContentImportExcelColumnMappingEntryModel_DataChanged;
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
    }
}
