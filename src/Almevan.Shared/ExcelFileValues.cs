/*
 * Reads each worksheet of an .xlsx file into cell text, one list per column, and caches the result
 * per file under the path from FileUtil.GetRealPath. GetOrLoadFile returns a cached entry or calls
 * LoadFromFile, which hands each sheet to ReadColumns; ReadColumns uses ParseReference and
 * GetCellValue on each cell. The Synchronized static methods all lock on the type, so loads,
 * lookups and resets run one at a time. The reset methods either drop cached files or drop only
 * each worksheet's row state.
 */
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
    /*************************************
     *     class ExcelFileValues         *
     *************************************/
    /// <summary>
    /// The worksheets of an Excel (.xlsx) file, loaded once for the Excel file variables,
    /// with the row indexes that keep the columns of one worksheet on the same row.
    /// </summary>
    public class ExcelFileValues
    {
        #region Constructors / Initializations

        public ExcelFileValues()
        {
        }

        public ExcelFileValues(string filePath, List<ExcelWorksheet> worksheets)
        {
            FilePath = filePath;
            Worksheets = worksheets;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Created on first use under a double-checked lock. After ResetLoadedEntries() sets the
        /// field to null, the next access starts an empty cache.
        /// </summary>
        private static Dictionary<string, ExcelFileValues> LoadedEntries
        {
            get
            {
                if (_loadedEntries == null)
                {
                    lock (padlock)
                    {
                        if (_loadedEntries == null)
                        {
                            _loadedEntries = new Dictionary<string, ExcelFileValues>();
                        }
                    }
                }
                return _loadedEntries;
            }
        }

        /// <summary>
        /// Local path of the file.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Library path of the file, when the file comes from the document library.
        /// </summary>
        public string LibraryFilePath { get; set; }

        public List<ExcelWorksheet> Worksheets { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the columns of the worksheet with the given name (the first worksheet when no name is given).
        /// </summary>
        public List<List<string>> GetValues(string worksheetName, out ExcelWorksheet worksheet)
        {
            worksheet = GetWorksheet(worksheetName);
            return worksheet != null ? worksheet.Values : null;
        }

        /// <summary>
        /// With no name, returns the first worksheet; otherwise returns the first worksheet whose
        /// Name matches exactly, compared case-sensitively. Returns null when there are no
        /// worksheets or no match.
        /// </summary>
        private ExcelWorksheet GetWorksheet(string worksheetName)
        {
            if (Worksheets == null || Worksheets.Count == 0)
            {
                return null;
            }
            return string.IsNullOrEmpty(worksheetName) ? Worksheets[0] : Worksheets.FirstOrDefault(p => p.Name == worksheetName);
        }

        /// <summary>
        /// Reads the worksheets of an Excel file: the values of each column, from the top-left cell of the worksheet's dimension.
        /// </summary>
        public static ExcelFileValues LoadFromFile(string pathSource)
        {
            if (string.IsNullOrEmpty(pathSource) || !File.Exists(pathSource))
            {
                return null;
            }

            List<ExcelWorksheet> worksheets = new List<ExcelWorksheet>();
            // FileShare.ReadWrite lets the file be read while another process has it open for
            // writing.
            using (FileStream stream = new FileStream(pathSource, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(stream, false))
            {
                WorkbookPart workbookPart = document.WorkbookPart;
                // In a workbook without shared strings this stays null, and GetCellValue then
                // returns the raw index text of shared-string cells.
                SharedStringTable sharedStrings = workbookPart.SharedStringTablePart != null ? workbookPart.SharedStringTablePart.SharedStringTable : null;

                foreach (Sheet sheet in workbookPart.Workbook.Descendants<Sheet>())
                {
                    // Chart sheets and any other sheets whose part is not a WorksheetPart are
                    // skipped and do not appear in Worksheets.
                    WorksheetPart worksheetPart = workbookPart.GetPartById(sheet.Id) as WorksheetPart;
                    if (worksheetPart == null)
                    {
                        continue;
                    }

                    ExcelWorksheet worksheet = new ExcelWorksheet(sheet.Name, sheet.SheetId != null ? sheet.SheetId.Value.ToString() : string.Empty);
                    worksheet.Values = ReadColumns(worksheetPart.Worksheet, sharedStrings, worksheet);
                    worksheets.Add(worksheet);
                }
            }
            return new ExcelFileValues(pathSource, worksheets);
        }

        /// <summary>
        /// Builds a jagged list in which columns[c][r] is the cell at column Left + c and row Top +
        /// r. Each column is only as long as its lowest cell, and gaps are filled with empty
        /// strings.
        /// </summary>
        private static List<List<string>> ReadColumns(Worksheet sheet, SharedStringTable sharedStrings, ExcelWorksheet worksheet)
        {
            List<KeyValuePair<int[], string>> cells = new List<KeyValuePair<int[], string>>();
            foreach (Cell cell in sheet.Descendants<Cell>())
            {
                if (cell.CellReference == null)
                {
                    continue;
                }
                int column, row;
                ParseReference(cell.CellReference.Value, out column, out row);
                cells.Add(new KeyValuePair<int[], string>(new[] { column, row }, GetCellValue(cell, sharedStrings)));
            }

            worksheet.SetDimension(sheet.GetFirstChild<SheetDimension>());
            // Without a usable dimension (Left or Top still 0), the bounds come from the cells
            // themselves: cells at B2, D2 and C5 give Left 2, Top 2, Right 4 and Bottom 5.
            if (cells.Count > 0 && (worksheet.Left <= 0 || worksheet.Top <= 0))
            {
                worksheet.Left = cells.Min(p => p.Key[0]);
                worksheet.Top = cells.Min(p => p.Key[1]);
                worksheet.Right = cells.Max(p => p.Key[0]);
                worksheet.Bottom = cells.Max(p => p.Key[1]);
            }

            List<List<string>> columns = new List<List<string>>();
            foreach (KeyValuePair<int[], string> cell in cells)
            {
                // With Left 2 and Top 2, cell D5 goes to columns[2][3]. Cells above or to the left
                // of the origin are dropped, while cells beyond Right or Bottom are still kept.
                int columnIndex = cell.Key[0] - worksheet.Left;
                int rowIndex = cell.Key[1] - worksheet.Top;
                if (columnIndex < 0 || rowIndex < 0)
                {
                    continue;
                }
                // Column positions with no cells still get an empty list, so list indexes stay
                // aligned with sheet columns.
                while (columns.Count <= columnIndex)
                {
                    columns.Add(new List<string>());
                }
                List<string> column = columns[columnIndex];
                while (column.Count <= rowIndex)
                {
                    column.Add(string.Empty);
                }
                column[rowIndex] = cell.Value;
            }
            return columns;
        }

        /// <summary>
        /// The leading letters form a base-26 column number with A as 1, and the rest is the row.
        /// For "AB12", A gives 1, then B gives 1*26+2 = 28, and the row is 12. Lower-case letters
        /// count the same as upper-case.
        /// </summary>
        private static void ParseReference(string reference, out int column, out int row)
        {
            column = 0;
            int i = 0;
            for (; i < reference.Length && char.IsLetter(reference[i]); i++)
            {
                column = column * 26 + (char.ToUpperInvariant(reference[i]) - 'A' + 1);
            }
            row = FormatUtil.TryParseInt(reference.Substring(i));
        }

        /// <summary>
        /// No styles are read, so numbers and dates come back as the raw stored text.
        /// </summary>
        private static string GetCellValue(Cell cell, SharedStringTable sharedStrings)
        {
            if (cell.DataType != null && cell.DataType.Value == CellValues.InlineString)
            {
                return cell.InlineString != null ? cell.InlineString.InnerText : string.Empty;
            }

            string value = cell.CellValue != null ? cell.CellValue.Text : string.Empty;
            if (cell.DataType != null)
            {
                if (cell.DataType.Value == CellValues.SharedString && sharedStrings != null)
                {
                    // The stored text is an index into the shared string table; an index out of
                    // range gives an empty string.
                    int index = FormatUtil.TryParseInt(value);
                    return index >= 0 && index < sharedStrings.ChildElements.Count ? sharedStrings.ChildElements[index].InnerText : string.Empty;
                }
                if (cell.DataType.Value == CellValues.Boolean)
                {
                    // Any stored value other than "1" becomes False.
                    return value == "1" ? bool.TrueString : bool.FalseString;
                }
            }
            return value ?? string.Empty;
        }

        /// <summary>
        /// A file is read only once: later calls whose path resolves to the same real path get the
        /// cached object. A missing file gives null and is not cached, so a later call tries again.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ExcelFileValues GetOrLoadFile(string pathSource)
        {
            ExcelFileValues result = null;
            if (!string.IsNullOrEmpty(pathSource))
            {
                pathSource = FileUtil.GetRealPath(pathSource);
                if (IsFileLoaded(pathSource))
                {
                    result = LoadedEntries[pathSource];
                }
                else if (File.Exists(pathSource))
                {
                    result = LoadFromFile(pathSource);
                    LoadedEntries[pathSource] = result;
                }
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static bool IsFileLoaded(string pathSource)
        {
            // Resolves the path the same way GetOrLoadFile does, so the key matches the one
            // GetOrLoadFile stored.
            return !string.IsNullOrEmpty(pathSource) && LoadedEntries.ContainsKey(FileUtil.GetRealPath(pathSource));
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void ResetLoadedEntries()
        {
            _loadedEntries = null;
        }

        /// <summary>
        /// Forgets the given loaded files, so that they are read again.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void ResetLoadedEntries(IEnumerable<string> pathSources)
        {
            if (pathSources != null)
            {
                // Null or empty paths are ignored, and paths not in the cache are removed without
                // error.
                foreach (string pathSource in pathSources.Where(p => !string.IsNullOrEmpty(p)))
                {
                    LoadedEntries.Remove(FileUtil.GetRealPath(pathSource));
                }
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void ResetRowIndexForLoadedEntries()
        {
            // Keeps the loaded values and discards only each worksheet's ColumnAndRowIndex; the
            // ExcelWorksheet getter creates a fresh one on the next access.
            foreach (ExcelFileValues excelFileValues in LoadedEntries.Values)
            {
                if (excelFileValues != null && excelFileValues.Worksheets != null)
                {
                    excelFileValues.Worksheets.ForEach(p => p.ResetColumnAndRowIndex());
                }
            }
        }

        /// <summary>
        /// Marks the column of the worksheet as the end of a loop of rows (see <see cref="ColumnAndRowIndex.SetResetPoint"/>).
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void SetResetPoint(string pathSource, string worksheetName, int columnIndex)
        {
            // Loads the file if needed, and does nothing when the file or worksheet is not found.
            // The Synchronized lock is re-entrant, so calling GetOrLoadFile from here does not
            // block.
            ExcelFileValues excelFileValues = GetOrLoadFile(pathSource);
            ExcelWorksheet worksheet = excelFileValues != null ? excelFileValues.GetWorksheet(worksheetName) : null;
            if (worksheet != null)
            {
                worksheet.SetResetPoint(columnIndex);
            }
        }

        #endregion

        #region class_members

        private static Dictionary<string, ExcelFileValues> _loadedEntries;
        private static readonly object padlock = new object();

        #endregion
    }
}
