using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace Almevan.Shared.UI.Util
{
    /// <summary>
    /// Helpers on the cells of the grid views.
    /// </summary>
    public static class CxGridViewUtil
    {
        #region Methods

        /// <summary>
        /// Gets the element of a cell editor as the given type (null when the editor is another kind).
        /// </summary>
        /// <typeparam name="T">Type of the editor element (a drop-down list element, for example).</typeparam>
        /// <param name="editor">The active editor of the cell.</param>
        public static T GetEditorElement<T>(IInputEditor editor) where T : RadElement
        {
            BaseInputEditor inputEditor = editor as BaseInputEditor;
            return inputEditor != null ? inputEditor.EditorElement as T : null;
        }

        #endregion
    }
}
