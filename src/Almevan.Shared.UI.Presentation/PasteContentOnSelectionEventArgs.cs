/*
 * Event data for pasting content over a selection range; content and range are fixed at
 * construction, while Handled, starting false, is the one settable flag for a handler to mark the
 * paste as dealt with.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public class PasteContentOnSelectionEventArgs : EventArgs
    {

        #region Constructor
        public PasteContentOnSelectionEventArgs(string content, int selectionStart, int selectionEnd)
        {
            Content = content;
            SelectionStart = selectionStart;
            SelectionEnd = selectionEnd;
        }
        #endregion

        #region Properties
        public string Content { get; private set; }
        public int SelectionStart { get; private set; }
        public int SelectionEnd { get; private set; }
        public bool Handled { get; set; }
        #endregion
    }
}
