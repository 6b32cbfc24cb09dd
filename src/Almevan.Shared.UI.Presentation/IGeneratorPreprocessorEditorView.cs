/*
 * The generator preprocessor editor, with delete, OK and cancel clicks, an editor model that can
 * be read and set, and a close method.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public interface IGeneratorPreprocessorEditorView : IBaseView
    {
        event EventHandler<EventArgs> DeletePreprocessors_Clicked;
        event EventHandler<EventArgs> Ok_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;

        GeneratorPreprocessorEditorModel GeneratorPreprocessorEditorData { get; set; }

        void CloseGeneratorPreprocessorEditor();
    }
}
