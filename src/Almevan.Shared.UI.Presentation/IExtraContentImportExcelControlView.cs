/*
 * The Excel import control raises events for the column mapping list, path changes and browse
 * clicks. The value grid, mapping model, source file, path and a string-keyed map of
 * column-and-row entries can be read and set.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation
{
    public interface IExtraContentImportExcelControlView : IBaseView
    {
        event EventHandler<EventArgs> ExtraContentImportExcelColumnMapping_DataChanged;
        event EventHandler<DataChangedEventArgs> ExtraContentImportExcelColumMapping_Entry_DataChanged;
        event EventHandler<EventArgs> ExtraContentImportExcelColumnMapping_SelectedIndexChanged;

        event EventHandler<EventArgs> PathSource_Changed;
        event EventHandler<EventArgs> Browse_Clicked;

        CustomControlValueGrid ValueGrid { get; set; }
        ExtraContentImportExcelColumnMappingModel ExtraContentImportExcelColumnMapping { get; set; }
        /// <summary>
        /// A read-only int giving the selected mapping's position, for example 0 for the first
        /// mapping row.
        /// </summary>
        int SelectedExtraContentImportExcelColumnMapping { get; }
        OpenSaveEntry SourceFile { get; set; }
        string PathSource { get; set; }
        Dictionary<string, ExcelColumnAndRow> ExcelTemplate { get; set; }
    }
}
