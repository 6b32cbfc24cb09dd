using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Almevan.Shared.Table;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// Random values for the generators (variables) and identifiers.
    /// </summary>
    public static class RandomUtil
    {
        #region Constants

        private const string LOWERCASE_LETTERS = "abcdefghijklmnopqrstuvwxyz";
        private const string UPPERCASE_LETTERS = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        private const string DIGITS = "0123456789";
        private const string SPECIAL_CHARACTERS = "!#$%&()*+-./:;<=>?@[]_{}";
        private const string LOREM_IPSUM = "lorem ipsum dolor sit amet consectetur adipiscing elit sed do eiusmod tempor incididunt ut labore et dolore magna aliqua ut enim ad minim veniam quis nostrud exercitation ullamco laboris nisi ut aliquip ex ea commodo consequat duis aute irure dolor in reprehenderit in voluptate velit esse cillum dolore eu fugiat nulla pariatur excepteur sint occaecat cupidatat non proident sunt in culpa qui officia deserunt mollit anim id est laborum";

        #endregion

        #region Fields

        private static readonly Random _random = new Random();
        private static readonly object _padlock = new object();

        #endregion

        #region Identifiers

        /// <summary>
        /// Returns a new unique identifier.
        /// </summary>
        public static string GetGUID()
        {
            return Guid.NewGuid().ToString();
        }

        #endregion

        #region Simple values

        /// <summary>
        /// Returns true with the given probability (in percent).
        /// </summary>
        public static bool ValidPossibility(int percentage)
        {
            return GetInt(1, 100) <= percentage;
        }

        /// <summary>
        /// Returns a random boolean.
        /// </summary>
        public static bool GetBoolean()
        {
            return GetInt(0, 1) == 1;
        }

        /// <summary>
        /// Returns a random integer between min and max (both included).
        /// </summary>
        public static int GetInt(int min, int max)
        {
            return (int)GetLong(min, max);
        }

        /// <summary>
        /// Returns a random long between min and max (both included).
        /// </summary>
        public static long GetLong(long min, long max)
        {
            if (max < min)
            {
                long swap = min;
                min = max;
                max = swap;
            }
            lock (_padlock)
            {
                long value = min + (long)(_random.NextDouble() * ((double)max - min + 1));
                return value > max ? max : value;
            }
        }

        /// <summary>
        /// Returns a random double between min and max, rounded to the decimal scale.
        /// </summary>
        public static double GetDouble(double min, double max, int decimalScale)
        {
            double value;
            lock (_padlock)
            {
                value = min + _random.NextDouble() * (max - min);
            }
            return Math.Round(value, Math.Max(0, Math.Min(15, decimalScale)));
        }

        /// <summary>
        /// Returns a random string whose length is between min and max, made of the included kinds of characters.
        /// </summary>
        public static string GetString(int min, int max, bool includeLowercaseLetter, bool includeUppercaseLetter, bool includeDigit, bool includeSpecialCharacter, string specialCharacterList = null)
        {
            StringBuilder characters = new StringBuilder();
            if (includeLowercaseLetter) { characters.Append(LOWERCASE_LETTERS); }
            if (includeUppercaseLetter) { characters.Append(UPPERCASE_LETTERS); }
            if (includeDigit) { characters.Append(DIGITS); }
            if (includeSpecialCharacter) { characters.Append(!string.IsNullOrEmpty(specialCharacterList) ? specialCharacterList : SPECIAL_CHARACTERS); }
            if (characters.Length == 0)
            {
                return string.Empty;
            }

            int length = GetInt(Math.Max(0, min), Math.Max(0, max));
            StringBuilder result = new StringBuilder(length);
            for (int i = 0; i < length; i++)
            {
                result.Append(characters[GetInt(0, characters.Length - 1)]);
            }
            return result.ToString();
        }

        /// <summary>
        /// Returns lorem ipsum text of min to max words.
        /// </summary>
        public static string GetLoremIpsum(int min, int max)
        {
            string[] words = LOREM_IPSUM.Split(' ');
            int count = GetInt(Math.Max(0, min), Math.Max(0, max));
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < count; i++)
            {
                result.Append(i > 0 ? " " : string.Empty).Append(words[i % words.Length]);
            }
            return result.ToString();
        }

        /// <summary>
        /// Returns a random date between referenceDate + min and referenceDate + max, in units of the date modifier.
        /// </summary>
        public static DateTimeOffset GetDateTimeOffset(DateTimeOffset referenceDate, int min, int max, DateGeneratorInterval dateModifier)
        {
            return AddInterval(referenceDate, GetLong(min, max), dateModifier);
        }

        /// <summary>
        /// Adds a number of intervals to a date.
        /// </summary>
        internal static DateTimeOffset AddInterval(DateTimeOffset date, long value, DateGeneratorInterval interval)
        {
            switch (interval)
            {
                case DateGeneratorInterval.Millisecond: return date.AddMilliseconds(value);
                case DateGeneratorInterval.Second: return date.AddSeconds(value);
                case DateGeneratorInterval.Minute: return date.AddMinutes(value);
                case DateGeneratorInterval.Hour: return date.AddHours(value);
                case DateGeneratorInterval.Month: return date.AddMonths((int)value);
                case DateGeneratorInterval.Year: return date.AddYears((int)value);
                default: return date.AddDays(value);
            }
        }

        #endregion

        #region Entries from sources

        /// <summary>
        /// Returns a random value of a text file column (see <see cref="TextFileValues.GetValues"/>), of length min to max when limited.
        /// </summary>
        public static string GetRandomEntryFromTextFile(string pathSource, int min, int max, int columnId, string columnDelimiter, int minRow, int maxRow, int minPosition, int maxPosition)
        {
            TextFileValues textFileValues = TextFileValues.GetOrLoadFile(pathSource);
            if (textFileValues == null)
            {
                return null;
            }
            List<string> values = textFileValues.GetValues(columnId, columnDelimiter, minRow, maxRow, minPosition, maxPosition);
            return GetRandomEntry(values, textFileValues.ColumnAndRowIndex, columnId - 1, min, max);
        }

        /// <summary>
        /// Returns a random value of a worksheet column of an Excel file, of length min to max when limited.
        /// </summary>
        public static string GetRandomEntryFromExcelFile(string pathSource, int min, int max, string worksheetName, int columnIndex, int minRow, int maxRow)
        {
            ExcelFileValues excelFileValues = ExcelFileValues.GetOrLoadFile(pathSource);
            ExcelWorksheet worksheet = null;
            if (excelFileValues == null || excelFileValues.GetValues(worksheetName, out worksheet) == null || worksheet == null)
            {
                return null;
            }
            List<string> values = worksheet.GetValues(columnIndex + 1, minRow, maxRow);
            return GetRandomEntry(values, worksheet.ColumnAndRowIndex, columnIndex, min, max);
        }

        /// <summary>
        /// Returns a random value of the first column of a SQL query result, of length min to max when limited.
        /// </summary>
        public static string GetRandomEntryFromSQLQuery(DatabaseConnection databaseConnection, string query, int min, int max)
        {
            QueryValues queryValues = QueryValues.GetOrExecuteQuery(databaseConnection, query);
            return queryValues != null ? GetRandomEntry(queryValues.Values, null, 0, min, max) : null;
        }

        /// <summary>
        /// Returns a random value of a table of a table library file, of length min to max when limited.
        /// </summary>
        public static string GetRandomEntryFromTable(string pathSource, string tableId, double min, double max)
        {
            TableLibraryValues tableLibraryValues = TableLibraryValues.GetOrLoadTableLibrary(pathSource);
            if (tableLibraryValues == null)
            {
                return null;
            }
            Table.Table table = tableLibraryValues.GetTable(tableId);
            return GetRandomEntry(GetTableValues(table), null, 0, (int)min, (int)max);
        }

        /// <summary>
        /// Returns a random value of a table.
        /// </summary>
        public static string GetRandomEntryFromTable(Table.Table table)
        {
            return GetRandomEntry(GetTableValues(table), null, 0, 0, 0);
        }

        /// <summary>
        /// Returns the values of the entries of a table.
        /// </summary>
        internal static List<string> GetTableValues(Table.Table table)
        {
            return table != null && table.ContainsEntry ? table.Entries.Select(p => p.Value).ToList() : new List<string>();
        }

        /// <summary>
        /// Returns the values whose length is between min and max (all of them when neither is set).
        /// </summary>
        internal static List<string> GetLimitedValues(List<string> values, int min, int max)
        {
            if (values == null)
            {
                return new List<string>();
            }
            if (min <= 0 && max <= 0)
            {
                return values;
            }
            return values.Where(p => (p ?? string.Empty).Length >= min && (max <= 0 || (p ?? string.Empty).Length <= max)).ToList();
        }

        /// <summary>
        /// Returns a value: the row already chosen for another column of the same source, else a random row among the values of allowed length.
        /// </summary>
        private static string GetRandomEntry(List<string> values, ColumnAndRowIndex columnAndRowIndex, int columnIndex, int min, int max)
        {
            if (values == null || values.Count == 0)
            {
                return null;
            }

            int rowIndex = columnAndRowIndex != null ? columnAndRowIndex.GetRowIndex(columnIndex) : -1;
            if (rowIndex >= 0 && rowIndex < values.Count)
            {
                return values[rowIndex];
            }

            List<int> rowIndexes = new List<int>();
            for (int i = 0; i < values.Count; i++)
            {
                int length = (values[i] ?? string.Empty).Length;
                if ((min <= 0 && max <= 0) || (length >= min && (max <= 0 || length <= max)))
                {
                    rowIndexes.Add(i);
                }
            }
            if (rowIndexes.Count == 0)
            {
                return null;
            }

            rowIndex = rowIndexes[GetInt(0, rowIndexes.Count - 1)];
            if (columnAndRowIndex != null)
            {
                columnAndRowIndex.SetRowIndex(columnIndex, rowIndex);
            }
            return values[rowIndex];
        }

        #endregion
    }
}
