/*
 * Debugger view for a JsScript. It raises Execute_Clicked with the script, and the presenter
 * writes results and log text back through the two Append methods. ResetExecution is a separate
 * call on the view. Through IGenericDialogControlView it also reports when its host form closes.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public interface IJavascriptDebuggerControlView : IGenericDialogControlView, IBaseView
    {
        event EventHandler<ObjectEventArgs<JsScript>> Execute_Clicked;

        JsScript JsScript { get; set; }

        JavascriptEditorControlPresenter ShowJavascriptEditorControl();

        void ResetExecution();

        void AppendCallback(string result);

        void AppendLog(string log);

        void ShowGroupTextBox();

        NetworkConnectionEditorPresenter ShowNetworkConnectionEditor(string selectedConnectionId);

        JavascriptSnippetManagerControlPresenter ShowJavascriptSnippetManagerControl();
    }
}
