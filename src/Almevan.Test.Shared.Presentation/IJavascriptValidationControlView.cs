/*
 * JavaScript validation view with no events. It exposes a read/write validation detail model and
 * shows validation rules and debugger controls, returning their presenters.
 */
namespace Almevan.Test.Shared.Presentation
{
    public interface IJavascriptValidationControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events
        #endregion
        #region Properties

        BaseValidationDetailModel ValidationDetail { get; set; }
        #endregion

        #region Methods
        Almevan.Shared.UI.Presentation.JavascriptValidationRulesControlPresenter ShowJavascriptValidationRules();
        
        Almevan.Shared.UI.Presentation.JavascriptDebuggerControlPresenter ShowJavascriptDebuggerControl();

        #endregion
    }
}
