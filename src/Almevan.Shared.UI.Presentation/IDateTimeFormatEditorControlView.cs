/*
 * Joins the generic dialog control contract with IBaseView around a date-time format model.
 */
namespace Almevan.Shared.UI.Presentation
{
    public interface IDateTimeFormatEditorControlView : IGenericDialogControlView, IBaseView
    {
        DateTimeFormatEditorModel Data { get; set; }
    }
}
