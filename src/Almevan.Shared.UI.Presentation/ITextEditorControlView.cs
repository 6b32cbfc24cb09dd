/*
 * Text editor view holding a TextBoxEditorModel. It asks the presenter which actions apply to the
 * selected text.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public interface ITextEditorControlView : IBaseView
    {
        event EventHandler<TextSelectionActionsNeededEventArgs> Actions_Needed;

        TextBoxEditorModel TextBoxEditor { get; set; }

    }
}
