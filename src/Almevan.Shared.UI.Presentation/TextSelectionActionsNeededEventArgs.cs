namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Asks for the actions (menu entries) that apply to a text selection.
    /// </summary>
    public class TextSelectionActionsNeededEventArgs : ActionsNeededEventArgs
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TextSelectionActionsNeededEventArgs"/> class.
        /// </summary>
        /// <param name="startPosition">The start of the selection.</param>
        /// <param name="endPosition">The end of the selection.</param>
        /// <param name="selectedText">The selected text.</param>
        public TextSelectionActionsNeededEventArgs(int startPosition, int endPosition, string selectedText)
        {
            StartPosition = startPosition;
            EndPosition = endPosition;
            SelectedText = selectedText;
        }

        #endregion

        #region Properties

        public int StartPosition { get; private set; }

        public int EndPosition { get; private set; }

        public string SelectedText { get; private set; }

        #endregion
    }
}
