/*
 * Import dialog. The presenter sets the table, reads the chosen source type and keep-values flag,
 * and opens the Excel, SQL or text control, each returning its presenter.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public interface ITableImportView : IBaseView
    {
        event EventHandler<EventArgs> DataSourceType_SelectedIndexChanged;
        event EventHandler<EventArgs> Ok_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;

        TableModel Table { get; set; }
        /// <summary>
        /// Fully qualified because ImportTableEntryType lives in another namespace.
        /// </summary>
        Almevan.Shared.Table.ImportTableEntryType SelectedImportTableEntryType { get; set; }
        bool KeepCurrentValues { get; set; }

        void InitializeDisplay();

        TableImportExcelControlPresenter ShowTableImportExcelControl();
        TableImportSQLControlPresenter ShowTableImportSQLControl();
        TableImportTextControlPresenter ShowTableImportTextControl();
        void CloseTableImport();
    }
}
