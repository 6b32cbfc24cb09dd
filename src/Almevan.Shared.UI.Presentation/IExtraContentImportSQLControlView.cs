/*
 * A SQL import control holding the value grid and the SQL import model, and able to show a SQL
 * query control whose presenter it returns.
 */
namespace Almevan.Shared.UI.Presentation
{
    public interface IExtraContentImportSQLControlView : IBaseView
    {
        CustomControlValueGrid ValueGrid { get; set; }
        ExtraContentImportSQLModel ExtraContentImportSQL { get; set; }

        SQLQueryControlPresenter ShowSQLQueryControl();
    }
}
