/*
 * Describes a text selection by start, end and selected text, and offers AddOrReplaceSelection,
 * which inserts a value at a selection or replaces the selected range.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public class NumeredTextBoxSelectionEventArgs : EventArgs
    {

        #region Constructor
        public NumeredTextBoxSelectionEventArgs()
        {

        }

        public NumeredTextBoxSelectionEventArgs(int startPosition, int endPosition, string selectedText)
        {
            StartPosition = startPosition;
            EndPosition = endPosition;
            SelectedText = selectedText;
        }
        #endregion

        #region Properties
        public int StartPosition { get; set; }
        public int EndPosition { get; set; }
        public string SelectedText { get; set; }
        #endregion

        #region Method

        /// <summary>
        /// An empty original returns newValue; an empty newValue returns the original unchanged, so
        /// an empty value never deletes the selection.
        /// </summary>
        public static string AddOrReplaceSelection(string originalText, string newValue, NumeredTextBoxSelectionEventArgs selection)
        {
            if (string.IsNullOrEmpty(originalText))
            {
                return newValue;
            }

            if (string.IsNullOrEmpty(newValue))
            {
                return originalText;
            }

            // Negative starts become 0 and an end before the start collapses to an insertion
            // point; a null selection inserts at the beginning.
            var startPosition = selection != null && selection.StartPosition > 0 ? selection.StartPosition : 0;
            var endPosition = selection != null && selection.EndPosition > startPosition ? selection.EndPosition : startPosition;

            // A start at or past the end appends, e.g. "abc" with start 7 gives "abc" followed by
            // the value.
            if (startPosition >= originalText.Length)
            {
                return string.Format("{0}{1}", originalText, newValue);
            }

            // Clamped so Substring never runs past the text: "hello", start 1, end 3, value "XY"
            // gives "h" + "XY" + "lo" = "hXYlo".
            endPosition = Math.Min(endPosition, originalText.Length);

            var prefix = originalText.Substring(0, startPosition);
            var suffix = originalText.Substring(endPosition);

            return string.Format("{0}{1}{2}", prefix, newValue, suffix);
        }

        #endregion
    }
}
