/*
 * Holds one worksheet read by ExcelFileValues: its name and SheetId, the used range as 1-based
 * column and row numbers (Left, Right, Top, Bottom), and the cell text as one list per column
 * starting at Left and Top. Per-column counts and the longest column are computed lazily from
 * Values and then kept. GetValue takes zero-based positions within Values, while GetValues takes
 * sheet column and row numbers and subtracts Left and Top.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.Collections.Generic;
using System.IO.Packaging;
using Drawing = DocumentFormat.OpenXml.Drawing;

namespace Almevan.Shared
{
    /*************************************
     *     class ExcelWorksheet          *
     *************************************/
    public class ExcelWorksheet
    {
        public ExcelWorksheet(string name, string index)
        {
            Name = name;
            Index = index;
            // For example, index "3" gives "sheet3.xml" and an empty index gives "sheet.xml".
            FileName = string.Format("sheet{0}.xml", Index);
        }

        public string Name { get; set; }

        public string Index { get; set; }

        public string FileName { get; set; }

        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }

        public List<List<string>> Values { get; set; }
        
        /// <summary>
        /// Filled from Values on the first read of ValueCountByColumn and never rebuilt, so Values
        /// must be set before that first read. Keys are zero-based column positions.
        /// </summary>
        private Dictionary<int, int> _valueCountByColumn;
        /// <summary>
        /// Get value count for each column
        /// </summary>
        public Dictionary<int, int> ValueCountByColumn
        {
            get
            {
                if (_valueCountByColumn == null)
                {
                    _valueCountByColumn = new Dictionary<int, int>();
                    if (Values != null)
                    {
                        for (int i = 0; i < Values.Count; i++)
                            _valueCountByColumn[i] = Values[i].Count;
                    }
                }
                return _valueCountByColumn;
            }
        }

        private ColumnAndRowIndex _columnAndRowIndex;
        /// <summary>
        /// Created on first access, and created again after ResetColumnAndRowIndex drops the
        /// current one.
        /// </summary>
        public ColumnAndRowIndex ColumnAndRowIndex
        {
            get
            {
                if (_columnAndRowIndex == null)
                    _columnAndRowIndex = new ColumnAndRowIndex();
                return _columnAndRowIndex;
            }
        }

        private int _maxRowCount;
        /// <summary>
        /// Get maximum row count for all columns
        /// </summary>
        public int MaxRowCount
        {
            get
            {
                // Recomputed as long as the result is 0, so a sheet with no values scans again on
                // every read; once positive, the result is kept. Columns with 3, 5 and 2 values
                // give 5.
                if (_maxRowCount <= 0)
                {
                    _maxRowCount = 0;

                    foreach (KeyValuePair<int, int> kvp in ValueCountByColumn)
                        _maxRowCount = (kvp.Value > _maxRowCount ? kvp.Value : _maxRowCount);
                }
                return _maxRowCount;
            }
        }

        /// <summary>
        /// Get value at specified column index and row index
        /// </summary>
        /// <param name="columnIndex">Column index</param>
        /// <param name="rowIndex">Row index</param>
        /// <returns>Value If found, null otherwise</returns>
        public string GetValue(int columnIndex, int rowIndex)
        {
            if (Values != null && Values.Count > columnIndex 
                && Values[columnIndex].Count > rowIndex)
                return Values[columnIndex][rowIndex];
            return null;
        }

        public void SetDimension(SheetDimension sheetDimension)
        {
            if (sheetDimension != null && sheetDimension.Reference != null)
                SetDimension(sheetDimension.Reference.InnerText);
        }

        /// <summary>
        /// Parses a range such as "B2:D10". The digits give Top 2 and Bottom 10, and the upper-case
        /// letters give the columns, read in base 26 with A as 1, so B is 2, D is 4 and AA is
        /// 1*26+1 = 27.
        /// </summary>
        public void SetDimension(string dimension)
        {
            if (!String.IsNullOrEmpty(dimension))
            {
                string[] dims = dimension.Split(':');
                string beginDimensions = dims[0];
                string endDimensions = dims.Length > 1 ? dims[1] : string.Empty;
                
                //Remove everything that is not a number to find the top
                string top = System.Text.RegularExpressions.Regex.Replace(beginDimensions, "[^0-9]", string.Empty);
                //Remove everything that is not Letter to find Left
                string left = System.Text.RegularExpressions.Regex.Replace(beginDimensions, "[^A-Z]", string.Empty);

                //Remove everything that is not a number to find the Bottom
                string bottom = System.Text.RegularExpressions.Regex.Replace(endDimensions, "[^0-9]", string.Empty);
                //Remove everything that is not Letter to find Right
                string right = System.Text.RegularExpressions.Regex.Replace(endDimensions, "[^A-Z]", string.Empty);

                Top = Util.FormatUtil.TryParseInt(top);
                Bottom = Util.FormatUtil.TryParseInt(bottom);

                // The letters are added onto the current Left and Right; ReadColumns calls this on
                // a new worksheet, where both start at 0. A range with no colon leaves Right
                // unchanged.
                foreach (char c in left) Left = Left * 26 + ((int)c - 65 + 1);
                foreach (char c in right) Right = Right * 26 + ((int)c - 65 + 1);
            }
        }

        public void ResetColumnAndRowIndex()
        {
            _columnAndRowIndex = null;
        }

        public void SetResetPoint(int columnIndex)
        {
            ColumnAndRowIndex.SetResetPoint(columnIndex);
        }

        /// <summary>
        /// Returns the cells of one column between two sheet row numbers; a column number outside
        /// the range is clamped to the first or last column. For example, with Left 1, Top 1 and a
        /// column of 10 values, start 3 and end 5 become positions 2 and 4 and return rows 3 to 5.
        /// An end of 0 or less means the last value, and a start of 0 or less means the first.
        /// </summary>
        public List<string> GetValues(int columnIndex, int startRowIndex, int endRowIndex)
        {
            List<string> values = new List<string>();
            columnIndex -= Left;
            columnIndex = columnIndex < 0 ? 0 : (Values.Count <= columnIndex ? (Values.Count - 1) : columnIndex);
            if (columnIndex >= 0 && Values.Count > columnIndex)
            {
                values = Values[columnIndex];

                startRowIndex = startRowIndex > 0 ? (startRowIndex - Top) : 0;
                endRowIndex = ((endRowIndex > 0) && (endRowIndex <= values.Count) && endRowIndex > startRowIndex)
                    ? (endRowIndex - Top) : (values.Count - 1);

                startRowIndex = startRowIndex > endRowIndex ? endRowIndex : startRowIndex;

                // When the range covers the whole column, the column list itself is returned
                // rather than a copy, so changing the result changes Values. A partial range is a
                // new list made by GetRange.
                if (startRowIndex > 0 || endRowIndex < (values.Count - 1)) 
                    values = values.GetRange(startRowIndex, endRowIndex - startRowIndex + 1);        
            }
            return values;
        }
    }
}
