using System;
using System.Data;
using System.Globalization;
using System.Linq;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Builds data tables from pasted text (one row a line, the fields split by a separator).
    /// </summary>
    public static class DataTableUtil
    {
        #region Methods

        /// <summary>
        /// Creates a table of the text: one row a line, as many columns as the longest line has fields.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="containsHeader">if set to <c>true</c> the first line names the columns.</param>
        /// <param name="separator">The separator of the fields.</param>
        public static DataTable CreateDataTableFromInputText(string text, bool containsHeader, char separator)
        {
            DataTable result = new DataTable { Locale = CultureInfo.InvariantCulture };
            if (string.IsNullOrEmpty(text))
            {
                return result;
            }

            string[][] lines = text.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries)
                                   .Select(line => line.Split(separator))
                                   .ToArray();
            int columnCount = lines.Length > 0 ? lines.Max(fields => fields.Length) : 0;

            string[] header = containsHeader && lines.Length > 0 ? lines[0] : new string[0];
            for (int i = 0; i < columnCount; i++)
            {
                string name = i < header.Length && !string.IsNullOrEmpty(header[i]) && !result.Columns.Contains(header[i])
                    ? header[i]
                    : string.Format(CultureInfo.InvariantCulture, "Column {0}", i + 1);
                result.Columns.Add(name, typeof(string));
            }

            foreach (string[] fields in lines.Skip(containsHeader ? 1 : 0))
            {
                DataRow row = result.NewRow();
                for (int i = 0; i < fields.Length; i++)
                {
                    row[i] = fields[i];
                }

                result.Rows.Add(row);
            }

            return result;
        }

        #endregion
    }
}
