using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// Sequential values for the generators (variables set as sequence): each call returns the value
    /// following the previous one (given as the existing sequence value), starting over after the last one.
    /// </summary>
    public static class SequenceUtil
    {
        #region Simple values

        /// <summary>
        /// Returns false first, then alternates.
        /// </summary>
        public static bool GetBoolean(object existingSequenceValue)
        {
            return existingSequenceValue is bool ? !(bool)existingSequenceValue : false;
        }

        /// <summary>
        /// Returns the possible values of a boolean sequence.
        /// </summary>
        public static BooleanVariableListResult GetBooleanList()
        {
            BooleanVariableListResult result = new BooleanVariableListResult();
            result.AddEntry(false);
            result.AddEntry(true);
            return result;
        }

        /// <summary>
        /// Returns min first, then the previous value plus the increment, starting over at min after max.
        /// </summary>
        public static long GetLong(object existingSequenceValue, long min, long max, long increment)
        {
            if (existingSequenceValue == null)
            {
                return min;
            }
            long next = FormatUtil.TryParseLong(existingSequenceValue, min) + (increment != 0 ? increment : 1);
            return next > max || next < min ? min : next;
        }

        /// <summary>
        /// Returns the values of a long sequence.
        /// </summary>
        public static NumericVariableListResult GetLongList(long min, long max, long increment)
        {
            NumericVariableListResult result = new NumericVariableListResult();
            increment = increment > 0 ? increment : 1;
            for (long value = min; value <= max; value += increment)
            {
                result.AddEntry(value);
            }
            return result;
        }

        /// <summary>
        /// Returns min first, then the previous value plus the increment, starting over at min after max, rounded to the decimal scale.
        /// </summary>
        public static double GetDouble(object existingSequenceValue, double min, double max, double increment, int decimalScale)
        {
            int scale = Math.Max(0, Math.Min(15, decimalScale));
            if (existingSequenceValue == null)
            {
                return Math.Round(min, scale);
            }
            double next = Math.Round(FormatUtil.TryParseDouble(existingSequenceValue, min) + (increment != 0 ? increment : 1), scale);
            return next > max || next < min ? Math.Round(min, scale) : next;
        }

        /// <summary>
        /// Returns the values of a double sequence.
        /// </summary>
        public static NumericVariableListResult GetDoubleList(double min, double max, double increment, int decimalScale)
        {
            NumericVariableListResult result = new NumericVariableListResult();
            int scale = Math.Max(0, Math.Min(15, decimalScale));
            increment = increment > 0 ? increment : 1;
            for (int i = 0; min + i * increment <= max; i++)
            {
                result.AddEntry(Math.Round(min + i * increment, scale));
            }
            return result;
        }

        /// <summary>
        /// Returns referenceDate + min first, then the previous date plus the increment, starting over after referenceDate + max.
        /// </summary>
        public static DateTimeOffset GetDateTimeOffset(object existingSequenceValue, DateTimeOffset referenceDate, string dateOutputFormat, long min, long max, DateGeneratorInterval dateModifier, long increment, DateGeneratorInterval incrementDateModifier)
        {
            DateTimeOffset first = RandomUtil.AddInterval(referenceDate, min, dateModifier);
            DateTimeOffset last = RandomUtil.AddInterval(referenceDate, max, dateModifier);
            DateTimeOffset previous;
            if (existingSequenceValue is DateTimeOffset)
            {
                previous = (DateTimeOffset)existingSequenceValue;
            }
            else if (existingSequenceValue is DateTime)
            {
                previous = new DateTimeOffset((DateTime)existingSequenceValue);
            }
            else if (!(existingSequenceValue is string) || !DateTimeOffset.TryParseExact((string)existingSequenceValue, dateOutputFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out previous))
            {
                return first;
            }
            DateTimeOffset next = RandomUtil.AddInterval(previous, increment != 0 ? increment : 1, incrementDateModifier);
            return next > last || next < first ? first : next;
        }

        /// <summary>
        /// Returns the dates of a date sequence.
        /// </summary>
        public static DateTimeVariableListResult GetDateTimeList(DateTime referenceDate, string dateOutputFormat, long min, long max, DateGeneratorInterval dateModifier, long increment, DateGeneratorInterval incrementDateModifier)
        {
            DateTimeVariableListResult result = new DateTimeVariableListResult(dateOutputFormat);
            DateTimeOffset last = RandomUtil.AddInterval(new DateTimeOffset(referenceDate), max, dateModifier);
            increment = increment > 0 ? increment : 1;
            for (DateTimeOffset date = RandomUtil.AddInterval(new DateTimeOffset(referenceDate), min, dateModifier); date <= last; date = RandomUtil.AddInterval(date, increment, incrementDateModifier))
            {
                result.AddEntry(date.DateTime);
            }
            return result;
        }

        #endregion

        #region Entries from sources

        /// <summary>
        /// Returns the next value of a text file column (values of length min to max when limited).
        /// </summary>
        public static string GetRandomEntryFromTextFile(string pathSource, int min, int max, int columnId, string columnDelimiter, int minRow, int maxRow, int minPosition, int maxPosition, ref object sequenceValue)
        {
            return GetNextEntry(GetTextFileValues(pathSource, min, max, columnId, columnDelimiter, minRow, maxRow, minPosition, maxPosition), ref sequenceValue);
        }

        /// <summary>
        /// Returns the values of a text file column (values of length min to max when limited).
        /// </summary>
        public static TextFileVariableListResult GetRandomEntryFromTextFileList(string pathSource, int min, int max, int columnId, string columnDelimiter, int minRow, int maxRow, int minPosition, int maxPosition)
        {
            return new TextFileVariableListResult { Entries = GetTextFileValues(pathSource, min, max, columnId, columnDelimiter, minRow, maxRow, minPosition, maxPosition) };
        }

        /// <summary>
        /// Returns the next value of a worksheet column of an Excel file (values of length min to max when limited).
        /// </summary>
        public static string GetRandomEntryFromExcelFile(string pathSource, int min, int max, string worksheetName, int columnIndex, int minRow, int maxRow, ref object sequenceValue)
        {
            return GetNextEntry(GetExcelFileValues(pathSource, min, max, worksheetName, columnIndex, minRow, maxRow), ref sequenceValue);
        }

        /// <summary>
        /// Returns the values of a worksheet column of an Excel file (values of length min to max when limited).
        /// </summary>
        public static ExcelFileVariableListResult GetRandomEntryFromExcelFileList(string pathSource, int min, int max, string worksheetName, int columnIndex, int minRow, int maxRow)
        {
            return new ExcelFileVariableListResult { Entries = GetExcelFileValues(pathSource, min, max, worksheetName, columnIndex, minRow, maxRow) };
        }

        /// <summary>
        /// Returns the next value of the first column of a SQL query result (values of length min to max when limited).
        /// </summary>
        public static string GetRandomEntryFromSQLQuery(DatabaseConnection databaseConnection, string query, double min, double max, ref object sequenceValue)
        {
            return GetNextEntry(GetQueryValues(databaseConnection, query, (int)min, (int)max), ref sequenceValue);
        }

        /// <summary>
        /// Returns the values of the first column of a SQL query result (values of length min to max when limited).
        /// </summary>
        public static SQLQueryVariableListResult GetRandomEntryFromSQLQueryList(DatabaseConnection databaseConnection, string query, int min, int max)
        {
            return new SQLQueryVariableListResult { Entries = GetQueryValues(databaseConnection, query, min, max).Cast<object>().ToList() };
        }

        /// <summary>
        /// Returns the next value of a table of a table library file (values of length min to max when limited).
        /// </summary>
        public static string GetRandomEntryFromTable(string pathSource, string tableId, double min, double max, ref object sequenceValue)
        {
            return GetNextEntry(GetTableValues(pathSource, tableId, (int)min, (int)max), ref sequenceValue);
        }

        /// <summary>
        /// Returns the values of a table of a table library file (values of length min to max when limited).
        /// </summary>
        public static TableVariableListResult GetRandomEntryFromTableList(string pathSource, string tableId, double min, double max)
        {
            return new TableVariableListResult { Entries = GetTableValues(pathSource, tableId, (int)min, (int)max) };
        }

        /// <summary>
        /// Returns the next entry of a directory listing.
        /// </summary>
        public static OpenSaveEntry GetEntryFromDirectoryListing(DirectoryListingVariableListResult listResult, ref object sequenceValue)
        {
            if (listResult == null || !listResult.ContainsEntry)
            {
                return null;
            }
            int index = GetNextIndex(listResult.Count, ref sequenceValue);
            return listResult.Entries[index];
        }

        #endregion

        #region Private methods

        private static List<string> GetTextFileValues(string pathSource, int min, int max, int columnId, string columnDelimiter, int minRow, int maxRow, int minPosition, int maxPosition)
        {
            TextFileValues textFileValues = TextFileValues.GetOrLoadFile(pathSource);
            List<string> values = textFileValues != null ? textFileValues.GetValues(columnId, columnDelimiter, minRow, maxRow, minPosition, maxPosition) : null;
            return RandomUtil.GetLimitedValues(values, min, max);
        }

        private static List<string> GetExcelFileValues(string pathSource, int min, int max, string worksheetName, int columnIndex, int minRow, int maxRow)
        {
            ExcelFileValues excelFileValues = ExcelFileValues.GetOrLoadFile(pathSource);
            ExcelWorksheet worksheet = null;
            if (excelFileValues == null || excelFileValues.GetValues(worksheetName, out worksheet) == null || worksheet == null)
            {
                return new List<string>();
            }
            return RandomUtil.GetLimitedValues(worksheet.GetValues(columnIndex + 1, minRow, maxRow), min, max);
        }

        private static List<string> GetQueryValues(DatabaseConnection databaseConnection, string query, int min, int max)
        {
            QueryValues queryValues = QueryValues.GetOrExecuteQuery(databaseConnection, query);
            return RandomUtil.GetLimitedValues(queryValues != null ? queryValues.Values : null, min, max);
        }

        private static List<string> GetTableValues(string pathSource, string tableId, int min, int max)
        {
            TableLibraryValues tableLibraryValues = TableLibraryValues.GetOrLoadTableLibrary(pathSource);
            List<string> values = tableLibraryValues != null ? RandomUtil.GetTableValues(tableLibraryValues.GetTable(tableId)) : null;
            return RandomUtil.GetLimitedValues(values, min, max);
        }

        private static string GetNextEntry(List<string> values, ref object sequenceValue)
        {
            if (values == null || values.Count == 0)
            {
                return null;
            }
            return values[GetNextIndex(values.Count, ref sequenceValue)];
        }

        /// <summary>
        /// Returns the index following the one kept in the sequence value (0 first, 0 again after the last), and keeps it there.
        /// </summary>
        private static int GetNextIndex(int count, ref object sequenceValue)
        {
            int index = sequenceValue is int ? (int)sequenceValue + 1 : 0;
            if (index < 0 || index >= count)
            {
                index = 0;
            }
            sequenceValue = index;
            return index;
        }

        #endregion
    }
}
