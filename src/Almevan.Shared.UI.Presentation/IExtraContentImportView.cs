/*
 * The extra content import dialog raises a data source type selection event plus OK and cancel.
 * For the chosen ImportExtraContentEntryType, the caller can show either the Excel or the SQL
 * import control, and each Show returns that control's presenter.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public interface IExtraContentImportView : IBaseView
    {
        event EventHandler<System.EventArgs> DataSourceType_SelectedIndexChanged;

        event EventHandler<System.EventArgs> Ok_Clicked;
        event EventHandler<System.EventArgs> Cancel_Clicked;

        CustomControlValueGrid ValueGrid { get; set; }
        ImportExtraContentEntryType SelectedImportExtraContentEntryType { get; set; }

        void InitializeDisplay();
        ExtraContentImportExcelControlPresenter ShowExtraContentImportExcelControl();
        ExtraContentImportSQLControlPresenter ShowExtraContentImportSQLControl();
        void CloseExtraContentImport();
    }
}
