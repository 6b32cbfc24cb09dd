/*
 * Snippet manager that opens the validation-rules and debugger controls and returns their
 * presenters. It reports quit requests with QuitClickedEventArgs and is closed through
 * CloseJavascriptSnippetManagerControl.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public interface IJavascriptSnippetManagerControlView : IBaseView
    {
        event EventHandler<QuitClickedEventArgs> Quit_Clicked;

        JavascriptValidationRulesControlPresenter ShowJavascriptValidationRulesControl();

        JavascriptDebuggerControlPresenter ShowJavascriptDebuggerControl();

        void CloseJavascriptSnippetManagerControl();
    }
}
