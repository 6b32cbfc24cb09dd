/*
 * Event data carrying a GeneratorPreprocessorEditorModel, given at construction or set later; the
 * parameterless constructor leaves it null.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public class GeneratorPreprocessorEditorEventArgs : EventArgs
    {
        #region Constructors

        public GeneratorPreprocessorEditorEventArgs()
        {
        }

        public GeneratorPreprocessorEditorEventArgs(GeneratorPreprocessorEditorModel generatorPreprocessorEditor)
        {
            GeneratorPreprocessorEditor = generatorPreprocessorEditor;
        }

        #endregion

        #region Properties

        public GeneratorPreprocessorEditorModel GeneratorPreprocessorEditor { get; set; }

        #endregion
    }
}
