using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace Almevan.Report.Util
{
    /// <summary>
    /// The <see cref="SpreadsheetUtil"/> helpers called on the spreadsheet document and its worksheets.
    /// </summary>
    public static class SpreadsheetExtensions
    {
        #region SpreadsheetDocument
        public static Worksheet AddWorksheet(this SpreadsheetDocument document, string sheetName, bool visible)
        {
            return SpreadsheetUtil.AddWorksheet(document, sheetName, visible);
        }

        public static Worksheet GetWorksheet(this SpreadsheetDocument document, string sheetName)
        {
            return SpreadsheetUtil.GetWorksheet(document, sheetName);
        }

        public static string CreateCell(this SpreadsheetDocument document, Worksheet worksheet, Row row, int rowIndex, int columnIndex, string value, uint styleIndex, CellValues cellValueType)
        {
            return SpreadsheetUtil.CreateCell(document, worksheet, row, rowIndex, columnIndex, value, styleIndex, cellValueType);
        }

        public static string UpdateValue(this SpreadsheetDocument document, Worksheet worksheet, int rowIndex, int columnIndex, string value, uint styleIndex, CellValues cellValueType)
        {
            return SpreadsheetUtil.UpdateValue(document, worksheet, rowIndex, columnIndex, value, styleIndex, cellValueType);
        }
        #endregion

        #region Worksheet
        public static Column CreateColumn(this Worksheet worksheet, int min, int max, double width)
        {
            return SpreadsheetUtil.CreateColumn(worksheet, min, max, width);
        }

        public static Row CreateRow(this Worksheet worksheet, uint rowIndex)
        {
            return SpreadsheetUtil.CreateRow(worksheet, rowIndex);
        }

        public static void MergeCells(this Worksheet worksheet, int rowIndex, int startColumnIndex, int endColumnIndex)
        {
            SpreadsheetUtil.MergeCells(worksheet, rowIndex, startColumnIndex, endColumnIndex);
        }
        #endregion
    }
}
