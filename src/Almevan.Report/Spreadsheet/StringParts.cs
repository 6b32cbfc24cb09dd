using System;
using System.Collections.Generic;

namespace Almevan.Report.Spreadsheet
{
    /// <summary>
    /// The lines of a spreadsheet cell, each with its own format, written as one rich-text shared string
    /// (see <c>SpreadsheetUtil.UpdateValue</c>).
    /// </summary>
    public class StringParts : IDisposable
    {
        #region Fields
        private const string NEW_LINE = "\n";

        private readonly List<StringPartsEntry> _parts = new List<StringPartsEntry>();
        #endregion

        #region Properties
        /// <summary>
        /// The parts in the order they are written.
        /// </summary>
        public List<StringPartsEntry> Parts
        {
            get
            {
                return _parts;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds an empty line (in the format of the previous part).
        /// </summary>
        public void AppendLine()
        {
            var formatId = _parts.Count > 0 ? _parts[_parts.Count - 1].FormatId : 0;
            _parts.Add(new StringPartsEntry(NEW_LINE, formatId));
        }

        /// <summary>
        /// Adds a line of text written with the given cell format.
        /// </summary>
        public void AppendLine(string text, uint formatId)
        {
            _parts.Add(new StringPartsEntry(text + NEW_LINE, formatId));
        }

        public void Dispose()
        {
            _parts.Clear();
        }
        #endregion
    }
}
