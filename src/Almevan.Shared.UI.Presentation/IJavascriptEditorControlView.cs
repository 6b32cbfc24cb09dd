/*
 * Holds a JavascriptEditorControlModel. Through Actions_Needed it asks the presenter which actions
 * apply to the selected text, and it replaces that selection with a value the presenter supplies.
 */
using System;
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    public interface IJavascriptEditorControlView : IBaseView
    {
        event EventHandler<TextSelectionActionsNeededEventArgs> Actions_Needed;
        event EventHandler<PropertyChangedEventArgs> JavascriptEditor_PropertyChanged;

        JavascriptEditorControlModel JavascriptEditor { get; set; }

        void ReplaceJsScriptSelectionWithValue(string value);
    }
}
