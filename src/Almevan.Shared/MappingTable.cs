/*
 * Builds a string lookup from two columns of a spreadsheet worksheet, keys from one column and
 * values from another over a clamped row range. LoadFromFile returns an empty table when the path
 * is empty, nothing is loaded, or either column lies beyond the loaded columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Almevan.Shared
{
  public class MappingTable : Dictionary<string, string>
  {
    public static MappingTable LoadFromFile(string pathSource, string worksheetName, int columnIdKey, int columnIdValue, int minRow, int maxRow)
    {
      MappingTable dict = new MappingTable();
      if (!string.IsNullOrEmpty(pathSource))
      {
        ExcelFileValues excelFileValues = ExcelFileValues.GetOrLoadFile(pathSource);

        ExcelWorksheet workSheet = null;
        List<List<string>> colValues = excelFileValues != null ? excelFileValues.GetValues(worksheetName, out workSheet) : null;

        // Negative columns become 0, and a value column equal to the key column moves one to the
        // right, so key 2 and value 2 read keys from column 2 and values from 3.
        columnIdKey = columnIdKey < 0 ? 0 : columnIdKey;
        columnIdValue = columnIdValue < 0 ? 0 : columnIdValue;

        if (columnIdKey == columnIdValue)
        {
          columnIdValue = columnIdKey + 1;
        }

				if (colValues != null && workSheet !=null && colValues.Count > columnIdKey && colValues.Count > columnIdValue)
        {
          // With MaxRowCount 20, minRow -3 becomes 0 and maxRow 50 becomes 19, while a negative
          // maxRow means the last row.
          minRow = minRow < 0 ? 0 : minRow >= workSheet.MaxRowCount ? workSheet.MaxRowCount - 1 : minRow;
          maxRow = maxRow < 0 ? workSheet.MaxRowCount - 1 : maxRow >= workSheet.MaxRowCount ? workSheet.MaxRowCount - 1 : maxRow;

          List<string> keyList = colValues[columnIdKey];
          List<string> valueList = colValues[columnIdValue];

          HashSet<string> hashKeys = new HashSet<string>();
          HashSet<int> rowIndexes = new HashSet<int>();
          // Only the first row of each non-empty key is kept; rows past the end of the key column
          // count as empty keys.
          for (int rowIndex = minRow; rowIndex <= maxRow; rowIndex++)
          {
            string key = keyList.Count > rowIndex ? keyList[rowIndex] : string.Empty;
            if (!string.IsNullOrEmpty(key) && !hashKeys.Contains(key))
            {
              hashKeys.Add(key);
              rowIndexes.Add(rowIndex);
            }
          }

          for (int i = 0; i < rowIndexes.Count; i++)
          {
            //Key and value at the same row index
            int rowIndex = rowIndexes.ElementAt(i);
						string key = hashKeys.ElementAt(i);
            // A value column shorter than the key column gives an empty value.
            string value = valueList.Count > rowIndex ? valueList[rowIndex] : string.Empty;
						
						dict.Add(key, value);							
          }
        }
      }

			return dict;
    }

    /// <summary>
    /// Returns an empty string for a null, empty or absent key.
    /// </summary>
    public string GetValue(string key)
    {
      if (!string.IsNullOrEmpty(key) && this.ContainsKey(key))
      {
        return this[key];
      }
      return string.Empty;
    }

    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      foreach (KeyValuePair<string, string> keyValue in this)
      {
        if (sb.Length > 0)
        {
          sb.AppendLine();
        }
        sb.AppendFormat("[{0},{1}]", new object[] { keyValue.Key, keyValue.Value });
      }
      return sb.ToString();
    }
  }
}
