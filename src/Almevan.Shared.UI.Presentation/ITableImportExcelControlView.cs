/*
 * Views for the three ways a table can be filled. The Excel view maps spreadsheet columns through
 * a column-mapping model, a source file and path, and a template that keys a column and row
 * position by string. The SQL view wraps a table-import model and opens an SQL query control. The
 * text view takes raw input, a header-skip flag and a DataTable configuration.
 */
using System;
using System.Collections.Generic;
using System.Data;


namespace Almevan.Shared.UI.Presentation
{
    public interface ITableImportExcelControlView : IBaseView
    {
        event EventHandler<EventArgs> TableImportExcelColumnMapping_DataChanged;
        event EventHandler<DataChangedEventArgs> TableImportExcelColumMapping_Entry_DataChanged;
        event EventHandler<EventArgs> TableImportExcelColumnMapping_SelectedIndexChanged;
        event EventHandler<EventArgs> PathSource_Changed;
        event EventHandler<EventArgs> Browse_Clicked;

        TableModel Table { get; set; }
        TableImportExcelColumnMappingModel TableImportExcelColumnMapping { get; set; }
        /// <summary>
        /// An index into the mappings, not the mapping itself, and read-only for the presenter.
        /// </summary>
        int SelectedTableImportExcelColumnMapping { get; }
        OpenSaveEntry SourceFile { get; set; }
        string PathSource { get; set; }
        /// <summary>
        /// Each string key maps to a spreadsheet cell position held in ExcelColumnAndRow.
        /// </summary>
        Dictionary<string, ExcelColumnAndRow> ExcelTemplate { get; set; }
    }

    public interface ITableImportSQLControlView : IBaseView
    {
        TableModel Table { get; set; }
        TableImportSQLModel TableImportSQL { get; set; }

        SQLQueryControlPresenter ShowSQLQueryControl();
    }

    public interface ITableImportTextControlView : IBaseView
    {
        TableModel Table { get; set; }
        bool SkipHeaderRow { get; set; }
        string InputText { get; set; }
        /// <summary>
        /// Uses a plain System.Data.DataTable rather than a custom model.
        /// </summary>
        DataTable Configuration { get; set; }
    }
}
