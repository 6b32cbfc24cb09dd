/*
 * Caches the lines of text files, read once per resolved path, and returns column values cut from
 * them by row range, delimiter and character positions. GetOrLoadFile is the entry point: it
 * resolves the path with FileUtil.GetRealPath, then returns the cached instance or reads the file
 * through LoadFromFile and stores it in the shared static dictionary. Each cached instance also
 * carries a lazily created ColumnAndRowIndex. SetResetPoint loads the file if needed and marks a
 * column on that index, and ResetRowIndexForLoadedEntries drops the indexes while keeping the
 * lines. The static methods are marked Synchronized, so they lock on the type and run one at a
 * time among themselves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// Lines of a text file loaded once for the text file variables, with the row indexes
    /// that keep the columns of one file on the same row (see <see cref="ColumnAndRowIndex"/>).
    /// </summary>
    public class TextFileValues
    {
        #region Constructors / Initializations

        public TextFileValues()
        {
        }

        public TextFileValues(string filePath, List<string> lines)
            : this()
        {
            FilePath = filePath;
            Lines = lines;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Shared cache of loaded files, keyed by the path as resolved by FileUtil.GetRealPath. It
        /// is created on first use under padlock, and created again after ResetLoadedEntries sets
        /// it to null.
        /// </summary>
        private static Dictionary<string, TextFileValues> LoadedEntries
        {
            get
            {
                if (_loadedEntries == null)
                {
                    lock (padlock)
                    {
                        if (_loadedEntries == null)
                        {
                            _loadedEntries = new Dictionary<string, TextFileValues>();
                        }
                    }
                }
                return _loadedEntries;
            }
        }

        public string FilePath { get; set; }

        public List<string> Lines { get; set; }

        /// <summary>
        /// Created on first read and kept until ResetRowIndexForLoadedEntries clears it, so row
        /// positions persist across calls on the same cached file.
        /// </summary>
        public ColumnAndRowIndex ColumnAndRowIndex
        {
            get
            {
                if (_columnAndRowIndex == null)
                {
                    _columnAndRowIndex = new ColumnAndRowIndex();
                }
                return _columnAndRowIndex;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the values of a column: the lines between minRow and maxRow (1-based, -1 for no limit),
        /// split by the delimiter when there is one (columnId is 1-based), cut between minPosition and maxPosition (1-based, -1 for no limit).
        /// </summary>
        public List<string> GetValues(int columnId, string columnDelimiter, int minRow, int maxRow, int minPosition, int maxPosition)
        {
            List<string> values = new List<string>();
            if (Lines == null)
            {
                return values;
            }

            // The 1-based bounds become 0-based indexes, and a bound of zero or less means no
            // limit. Example: minRow 2 and maxRow 4 over 10 lines read indexes 1 to 3; maxRow 15
            // reads to index 9; minRow 12 gives firstRow 11, above lastRow 9, so the list is
            // empty.
            int firstRow = minRow > 0 ? minRow - 1 : 0;
            int lastRow = maxRow > 0 && maxRow <= Lines.Count ? maxRow - 1 : Lines.Count - 1;
            for (int rowIndex = firstRow; rowIndex <= lastRow; rowIndex++)
            {
                string value = Lines[rowIndex];
                if (!string.IsNullOrEmpty(columnDelimiter) && columnId > 0)
                {
                    // Empty fields are kept so column numbers stay aligned: "a;;c" split by ";"
                    // gives "" for column 2, and column 5 gives an empty value instead of failing.
                    string[] columns = value.Split(new string[] { columnDelimiter }, StringSplitOptions.None);
                    value = columns.Length >= columnId ? columns[columnId - 1] : string.Empty;
                }
                if (minPosition > 0 || maxPosition > 0)
                {
                    // Both positions are inclusive and clamped to the value length: "abcdef" with
                    // minPosition 2 and maxPosition 4 gives start 1 and end 4, so "bcd". A start
                    // past the end gives an empty value.
                    int start = minPosition > 0 ? Math.Min(minPosition - 1, value.Length) : 0;
                    int end = maxPosition > 0 ? Math.Min(maxPosition, value.Length) : value.Length;
                    value = end > start ? value.Substring(start, end - start) : string.Empty;
                }
                values.Add(value);
            }
            return values;
        }

        /// <summary>
        /// Reads the lines of a text file.
        /// </summary>
        public static TextFileValues LoadFromFile(string pathSource)
        {
            // Reads the file without touching the cache; a missing file or an empty path gives
            // null.
            if (!string.IsNullOrEmpty(pathSource) && File.Exists(pathSource))
            {
                return new TextFileValues(pathSource, new List<string>(File.ReadAllLines(pathSource)));
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static TextFileValues GetOrLoadFile(string pathSource)
        {
            TextFileValues result = null;
            if (!string.IsNullOrEmpty(pathSource))
            {
                // Resolving first makes different spellings of one file share a cache entry.
                pathSource = FileUtil.GetRealPath(pathSource);
                if (IsFileLoaded(pathSource))
                {
                    result = LoadedEntries[pathSource];
                }
                else if (File.Exists(pathSource))
                {
                    // A missing file is not stored, so a later call tries the read again once the
                    // file exists.
                    result = LoadFromFile(pathSource);
                    LoadedEntries[pathSource] = result;
                }
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static bool IsFileLoaded(string pathSource)
        {
            return !string.IsNullOrEmpty(pathSource) && LoadedEntries.ContainsKey(FileUtil.GetRealPath(pathSource));
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void ResetLoadedEntries()
        {
            // The next access to LoadedEntries builds an empty dictionary, so every file is read
            // from disk again.
            _loadedEntries = null;
        }

        /// <summary>
        /// Forgets one loaded file, so that it is read again.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void ResetLoadedEntries(string pathSource)
        {
            if (!string.IsNullOrEmpty(pathSource))
            {
                LoadedEntries.Remove(FileUtil.GetRealPath(pathSource));
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void ResetRowIndexForLoadedEntries()
        {
            foreach (TextFileValues textFileValues in LoadedEntries.Values)
            {
                if (textFileValues != null)
                {
                    // Only the row positions are dropped; the lines stay cached and a fresh index
                    // is made on the next access.
                    textFileValues._columnAndRowIndex = null;
                }
            }
        }

        /// <summary>
        /// Marks the column of the file as the end of a loop of rows (see <see cref="ColumnAndRowIndex.SetResetPoint"/>).
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void SetResetPoint(string pathSource, int columnIndex)
        {
            // Loads and caches the file if needed; nothing is marked when the file cannot be
            // found.
            TextFileValues textFileValues = GetOrLoadFile(pathSource);
            if (textFileValues != null)
            {
                textFileValues.ColumnAndRowIndex.SetResetPoint(columnIndex);
            }
        }

        #endregion

        #region class_members

        private static Dictionary<string, TextFileValues> _loadedEntries;
        private static readonly object padlock = new object();
        private ColumnAndRowIndex _columnAndRowIndex;

        #endregion
    }
}
