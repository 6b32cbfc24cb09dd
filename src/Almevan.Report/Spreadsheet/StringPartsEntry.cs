namespace Almevan.Report.Spreadsheet
{
    /// <summary>
    /// One piece of text of a <see cref="StringParts"/> with the spreadsheet cell format it is written with.
    /// </summary>
    public class StringPartsEntry
    {
        #region Constructor
        public StringPartsEntry(string text, uint formatId)
        {
            Text = text;
            FormatId = formatId;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The text of the part.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// The index of the cell format (in the stylesheet's CellFormats) whose font the part uses.
        /// </summary>
        public uint FormatId { get; set; }
        #endregion
    }
}
