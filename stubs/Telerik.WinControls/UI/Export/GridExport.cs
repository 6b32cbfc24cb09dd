// Stands in for Telerik WinControls (no registry serves it): exporting the rows a RadGridView shows to CSV, Excel XML and PDF files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace Telerik.WinControls.UI.Export
{
    /// <summary>
    /// What an export does with hidden rows and columns.
    /// </summary>
    public enum HiddenOption
    {
        ExportAlways,
        DoNotExport,
        ExportAsHidden,
        Excluded = DoNotExport
    }

    /// <summary>
    /// The row limit of an Excel sheet.
    /// </summary>
    public enum ExcelMaxRows
    {
        _65536,
        _1048576
    }

    /// <summary>
    /// The base of the grid exports: reads the headers and the shown text of the cells.
    /// </summary>
    public abstract class GridExportBase
    {
        private readonly RadGridView _grid;

        protected GridExportBase(RadGridView grid)
        {
            _grid = grid;
            HiddenRowOption = HiddenOption.DoNotExport;
        }

        public HiddenOption HiddenRowOption { get; set; }

        /// <summary>Writes the file.</summary>
        public abstract void RunExport(string fileName);

        /// <summary>The columns exported.</summary>
        protected List<GridViewDataColumn> ExportedColumns()
        {
            return _grid.Columns.Where(entry => entry.IsVisible)
                .Where(entry => !(entry is GridViewImageColumn)).ToList();
        }

        /// <summary>The rows exported (those shown, or all with hidden rows).</summary>
        protected List<GridViewRowInfo> ExportedRows()
        {
            // Only DoNotExport narrows the rows to MasterTemplate.ChildRows. ExportAsHidden takes
            // the same path as ExportAlways, so hidden rows come out as ordinary rows, whereas
            // Telerik writes them marked as hidden.
            IEnumerable<GridViewRowInfo> rows = HiddenRowOption == HiddenOption.DoNotExport ? _grid.MasterTemplate.ChildRows : _grid.Rows;
            return rows.Where(entry => entry.IsDataRow).ToList();
        }

        /// <summary>The text a cell shows.</summary>
        protected static string CellText(GridViewRowInfo row, GridViewDataColumn column)
        {
            object value = row.Cells[column].Value;
            GridViewComboBoxColumn combo = column as GridViewComboBoxColumn;
            if (combo != null)
            {
                value = combo.GetLookupValue(value);
            }
            if (value == null || value == DBNull.Value)
            {
                return string.Empty;
            }
            if (!string.IsNullOrEmpty(column.FormatString))
            {
                try
                {
                    return column.FormatString.Contains("{") ? string.Format(CultureInfo.CurrentCulture, column.FormatString, value)
                        : value is IFormattable ? ((IFormattable)value).ToString(column.FormatString, CultureInfo.CurrentCulture) : value.ToString();
                }
                catch (FormatException)
                {
                }
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }

    /// <summary>
    /// Writes the grid as comma separated values.
    /// </summary>
    public class ExportToCSV : GridExportBase
    {
        public ExportToCSV(RadGridView grid)
            : base(grid)
        {
        }

        public string FileExtension { get; set; } = "csv";

        public override void RunExport(string fileName)
        {
            List<GridViewDataColumn> columns = ExportedColumns();
            StringBuilder text = new StringBuilder();
            text.AppendLine(string.Join(",", columns.Select(entry => Quote(entry.HeaderText))));
            foreach (GridViewRowInfo row in ExportedRows())
            {
                text.AppendLine(string.Join(",", columns.Select(entry => Quote(CellText(row, entry)))));
            }
            File.WriteAllText(fileName, text.ToString(), Encoding.UTF8);
        }

        private static string Quote(string value)
        {
            value = value ?? string.Empty;
            if (value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
            {
                return value;
            }
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }

    /// <summary>
    /// Writes the grid as an Excel XML (SpreadsheetML) workbook.
    /// </summary>
    public class ExportToExcelML : GridExportBase
    {
        public ExportToExcelML(RadGridView grid)
            : base(grid)
        {
        }

        public ExcelMaxRows SheetMaxRows { get; set; } = ExcelMaxRows._65536;

        public override void RunExport(string fileName)
        {
            const string ss = "urn:schemas-microsoft-com:office:spreadsheet";
            List<GridViewDataColumn> columns = ExportedColumns();
            List<GridViewRowInfo> rows = ExportedRows();
            int limit = SheetMaxRows == ExcelMaxRows._65536 ? 65536 : 1048576;
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            using (XmlWriter writer = XmlWriter.Create(fileName, settings))
            {
                writer.WriteStartDocument();
                writer.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                writer.WriteStartElement("Workbook", ss);
                writer.WriteAttributeString("xmlns", "ss", null, ss);
                int sheet = 0;
                for (int start = 0; start == 0 || start < rows.Count; start += limit - 1)
                {
                    writer.WriteStartElement("Worksheet", ss);
                    writer.WriteAttributeString("Name", ss, "Sheet" + (sheet + 1));
                    writer.WriteStartElement("Table", ss);
                    WriteRow(writer, ss, columns.Select(entry => entry.HeaderText));
                    foreach (GridViewRowInfo row in rows.Skip(start).Take(limit - 1))
                    {
                        WriteRow(writer, ss, columns.Select(entry => CellText(row, entry)));
                    }
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    sheet++;
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }

        private static void WriteRow(XmlWriter writer, string ss, IEnumerable<string> values)
        {
            writer.WriteStartElement("Row", ss);
            foreach (string value in values)
            {
                writer.WriteStartElement("Cell", ss);
                writer.WriteStartElement("Data", ss);
                // Every cell, numbers and dates included, is written with the String type and its
                // shown text, whereas Telerik's ExcelML export writes typed Number and DateTime
                // cells.
                writer.WriteAttributeString("Type", ss, "String");
                writer.WriteString(value ?? string.Empty);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Writes the grid as a PDF document: a table of text lines, columns cut to fit, on as many pages as needed.
    /// </summary>
    public class ExportToPDF : GridExportBase
    {
        private const float PageWidth = 842f;
        private const float PageHeight = 595f;
        private const float Margin = 36f;
        private const float FontSize = 8f;
        private const float LineHeight = 11f;

        public ExportToPDF(RadGridView grid)
            : base(grid)
        {
        }

        public override void RunExport(string fileName)
        {
            List<GridViewDataColumn> columns = ExportedColumns();
            List<string[]> lines = new List<string[]> { columns.Select(entry => entry.HeaderText).ToArray() };
            lines.AddRange(ExportedRows().Select(row => columns.Select(entry => CellText(row, entry)).ToArray()));

            float usable = PageWidth - 2 * Margin;
            float totalWidth = Math.Max(1, columns.Sum(entry => Math.Max(1, entry.Width)));
            float[] widths = columns.Select(entry => usable * Math.Max(1, entry.Width) / totalWidth).ToArray();
            int linesPerPage = (int)((PageHeight - 2 * Margin) / LineHeight) - 1;

            List<string> pages = new List<string>();
            for (int start = 1; start == 1 || start < lines.Count; start += linesPerPage)
            {
                StringBuilder content = new StringBuilder();
                float y = PageHeight - Margin;
                AppendRow(content, lines[0], widths, y, true);
                y -= LineHeight;
                foreach (string[] line in lines.Skip(start).Take(linesPerPage))
                {
                    AppendRow(content, line, widths, y, false);
                    y -= LineHeight;
                }
                pages.Add(content.ToString());
            }
            WritePdf(fileName, pages);
        }

        private static void AppendRow(StringBuilder content, string[] cells, float[] widths, float y, bool header)
        {
            float x = Margin;
            for (int i = 0; i < cells.Length; i++)
            {
                int maxChars = Math.Max(1, (int)(widths[i] / (FontSize * 0.5f)) - 1);
                string text = cells[i] ?? string.Empty;
                if (text.Length > maxChars)
                {
                    text = text.Substring(0, Math.Max(0, maxChars - 1)) + "~";
                }
                AppendText(content, x, y, text, header ? FontSize + 0.5f : FontSize);
                x += widths[i];
            }
        }

        private static void AppendText(StringBuilder content, float x, float y, string text, float size)
        {
            content.AppendFormat(CultureInfo.InvariantCulture, "BT /F1 {0:0.#} Tf {1:0.##} {2:0.##} Td ({3}) Tj ET\n", size, x, y, Escape(text));
        }

        private static string Escape(string text)
        {
            StringBuilder result = new StringBuilder();
            foreach (char c in text.Replace("\r", " ").Replace("\n", " "))
            {
                if (c == '(' || c == ')' || c == '\\')
                {
                    result.Append('\\').Append(c);
                }
                else if (c < 32 || c > 255)
                {
                    result.Append('?');
                }
                else
                {
                    result.Append(c);
                }
            }
            return result.ToString();
        }

        private static void WritePdf(string fileName, List<string> pages)
        {
            Encoding latin1 = Encoding.GetEncoding("ISO-8859-1");
            List<string> objects = new List<string>();
            int pageCount = pages.Count;
            string kids = string.Join(" ", Enumerable.Range(0, pageCount).Select(i => (4 + i * 2) + " 0 R"));
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            objects.Add("<< /Type /Pages /Kids [" + kids + "] /Count " + pageCount + " >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            for (int i = 0; i < pageCount; i++)
            {
                objects.Add(string.Format(CultureInfo.InvariantCulture,
                    "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0} {1}] /Resources << /Font << /F1 3 0 R >> >> /Contents {2} 0 R >>",
                    PageWidth, PageHeight, 5 + i * 2));
                objects.Add("<< /Length " + latin1.GetByteCount(pages[i]) + " >>\nstream\n" + pages[i] + "endstream");
            }
            using (FileStream stream = File.Create(fileName))
            {
                List<long> offsets = new List<long>();
                Write(stream, latin1, "%PDF-1.4\n");
                for (int i = 0; i < objects.Count; i++)
                {
                    offsets.Add(stream.Position);
                    Write(stream, latin1, (i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
                }
                long xref = stream.Position;
                StringBuilder table = new StringBuilder();
                table.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
                foreach (long offset in offsets)
                {
                    table.Append(offset.ToString("0000000000", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
                }
                table.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
                Write(stream, latin1, table.ToString());
            }
        }

        private static void Write(Stream stream, Encoding encoding, string text)
        {
            byte[] bytes = encoding.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
