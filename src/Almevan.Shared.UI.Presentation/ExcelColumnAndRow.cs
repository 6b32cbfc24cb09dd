using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// The columns (name and index) and the first and last rows of an Excel worksheet.
    /// </summary>
    public class ExcelColumnAndRow
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelColumnAndRow"/> class.
        /// </summary>
        /// <param name="columns">The columns: name and index.</param>
        /// <param name="top">The first row.</param>
        /// <param name="bottom">The last row.</param>
        public ExcelColumnAndRow(List<KeyValuePair<string, int>> columns, int top, int bottom)
        {
            Columns = columns;
            Top = top;
            Bottom = bottom;
        }

        #endregion

        #region Properties

        public List<KeyValuePair<string, int>> Columns { get; private set; }

        public int Top { get; private set; }

        public int Bottom { get; private set; }

        #endregion
    }
}
