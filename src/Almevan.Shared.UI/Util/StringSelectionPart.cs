namespace Almevan.Shared.UI.Util
{
    /// <summary>
    /// A run of characters of a text box with one part type (its formatting), kept to restore the text's
    /// formatting after a temporary selection highlight.
    /// </summary>
    public class StringSelectionPart
    {
        #region Constructor

        public StringSelectionPart(int selectionStart, StringPartType partType)
        {
            SelectionStart = selectionStart;
            SelectionEnd = selectionStart;
            PartType = partType;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Index of the first character of the run.
        /// </summary>
        public int SelectionStart { get; set; }

        /// <summary>
        /// Index of the last character of the run.
        /// </summary>
        public int SelectionEnd { get; set; }

        /// <summary>
        /// Part type (formatting) of the run.
        /// </summary>
        public StringPartType PartType { get; set; }

        #endregion
    }
}
