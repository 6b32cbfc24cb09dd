using System;
using System.Data;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Builds the preview table of a pasted text (the table import): one row per line, one column per separated value.
    /// </summary>
    public static class DataTableUtil
    {
        #region Methods

        /// <summary>
        /// Split a text into a table. Without header the columns are named by their 0-based index
        /// (the index the import configuration refers to).
        /// </summary>
        /// <param name="inputText">lines of values</param>
        /// <param name="containsHeader">true when the first line holds the column names</param>
        /// <param name="separator">the separator of the values of a line</param>
        public static DataTable CreateDataTableFromInputText(string inputText, bool containsHeader, char separator)
        {
            DataTable table = new DataTable();
            if (string.IsNullOrEmpty(inputText))
            {
                return table;
            }

            string[] lines = inputText.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            int firstLine = 0;
            if (containsHeader && lines.Length > 0)
            {
                foreach (string name in lines[0].Split(separator))
                {
                    string columnName = string.IsNullOrEmpty(name) ? table.Columns.Count.ToString() : name;
                    while (table.Columns.Contains(columnName))
                    {
                        columnName += "_";
                    }
                    table.Columns.Add(columnName, typeof(string));
                }
                firstLine = 1;
            }

            for (int i = firstLine; i < lines.Length; i++)
            {
                string[] values = lines[i].Split(separator);
                while (table.Columns.Count < values.Length)
                {
                    string columnName = table.Columns.Count.ToString();
                    while (table.Columns.Contains(columnName))
                    {
                        columnName += "_";
                    }
                    table.Columns.Add(columnName, typeof(string));
                }

                DataRow row = table.NewRow();
                for (int j = 0; j < values.Length; j++)
                {
                    row[j] = values[j];
                }
                table.Rows.Add(row);
            }

            return table;
        }

        #endregion
    }
}
