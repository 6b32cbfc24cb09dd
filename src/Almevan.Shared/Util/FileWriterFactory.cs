using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// Creates the writers of result files (messages), split as the user chose.
    /// </summary>
    public static class FileWriterFactory
    {
        #region Constants

        private const long BYTES_PER_MB = 1024 * 1024;

        #endregion

        #region Public methods

        /// <summary>
        /// Returns a writer into the file of the entry (UTF-8), split as asked.
        /// </summary>
        /// <param name="splitResultsOption">How the results are split.</param>
        /// <param name="file">Result file (a folder for <see cref="SplitResultsOptions.InitialFileStructure"/>).</param>
        /// <param name="customizedSize">Maximum size of a file in MB, for <see cref="SplitResultsOptions.CustomizedSize"/>.</param>
        /// <param name="messageCount">Maximum number of messages of a file, for <see cref="SplitResultsOptions.MessageCount"/>.</param>
        public static IFileWriter GetFileWriter(SplitResultsOptions splitResultsOption, OpenSaveEntry file, long customizedSize, long messageCount)
        {
            return GetFileWriter(splitResultsOption, file, customizedSize, messageCount, null);
        }

        /// <summary>
        /// Returns a writer into the file of the entry, in the given encoding (UTF-8 when null), split as asked.
        /// </summary>
        public static IFileWriter GetFileWriter(SplitResultsOptions splitResultsOption, OpenSaveEntry file, long customizedSize, long messageCount, Encoding encoding)
        {
            return new SplitFileWriter(splitResultsOption, file, customizedSize * BYTES_PER_MB, messageCount, encoding ?? new UTF8Encoding(false));
        }

        #endregion

        #region SplitFileWriter

        /// <summary>
        /// Writes the entries into one file, or into numbered files (by message count or size), or one file per source file.
        /// </summary>
        private sealed class SplitFileWriter : FileWriterBase, IFileWriter
        {
            private readonly SplitResultsOptions _splitResultsOption;
            private readonly long _maximumSize;
            private readonly long _maximumCount;
            private readonly Encoding _encoding;
            private int _fileIndex;
            private long _currentSize;
            private int _currentCount;

            public SplitFileWriter(SplitResultsOptions splitResultsOption, OpenSaveEntry openSaveEntry, long maximumSize, long maximumCount, Encoding encoding)
                : base(openSaveEntry, encoding)
            {
                _splitResultsOption = splitResultsOption;
                _maximumSize = maximumSize;
                _maximumCount = maximumCount;
                _encoding = encoding;
                MessageQuantityPerFile = new Dictionary<string, int>();
            }

            public string CurrentLogFileName
            {
                get { return FilePath; }
            }

            public Dictionary<string, int> MessageQuantityPerFile { get; set; }

            public List<string> GetFileNames()
            {
                return GetResultFiles().Select(Path.GetFileName).ToList();
            }

            /// <summary>
            /// Starts the file of a source file (for the initial file structure): same name, in the result folder.
            /// </summary>
            public override void IncrementFile(OpenSaveEntry file)
            {
                if (_splitResultsOption == SplitResultsOptions.InitialFileStructure && file != null)
                {
                    string name = Path.GetFileName(!string.IsNullOrEmpty(file.LocalFullName) ? file.LocalFullName : file.DisplayFullName);
                    OpenFile(Path.Combine(GetResultFolder(), name));
                }
            }

            public void WriteComment(string comment)
            {
                EnsureFile(0);
                Write(comment + Environment.NewLine);
            }

            public void WriteEntry(string entry)
            {
                entry = entry ?? string.Empty;
                if (!entry.EndsWith("\r") && !entry.EndsWith("\n"))
                {
                    entry += Environment.NewLine;
                }
                EnsureFile(_encoding.GetByteCount(entry));
                Write(entry);
                _currentCount++;
                MessageQuantityPerFile[FilePath] = _currentCount;
            }

            private void Write(string value)
            {
                WriteValueToStream(value);
                _currentSize += _encoding.GetByteCount(value);
            }

            /// <summary>
            /// Opens the first file, or the next one when the current is full.
            /// </summary>
            private void EnsureFile(long nextEntrySize)
            {
                bool isFull = _currentCount > 0
                    && ((_splitResultsOption == SplitResultsOptions.MessageCount && _maximumCount > 0 && _currentCount >= _maximumCount)
                        || (_splitResultsOption == SplitResultsOptions.CustomizedSize && _maximumSize > 0 && _currentSize + nextEntrySize > _maximumSize));

                if (FilePath == null || isFull)
                {
                    bool isSplit = _splitResultsOption == SplitResultsOptions.MessageCount || _splitResultsOption == SplitResultsOptions.CustomizedSize;
                    OpenFile(isSplit ? GetNumberedFilePath(++_fileIndex) : GetResultFilePath());
                }
            }

            private void OpenFile(string filePath)
            {
                string directory = Path.GetDirectoryName(filePath);
                if (!string.IsNullOrEmpty(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                FilePath = filePath;
                _currentSize = 0;
                _currentCount = MessageQuantityPerFile.ContainsKey(filePath) ? MessageQuantityPerFile[filePath] : 0;
            }

            private string GetResultFilePath()
            {
                return _splitResultsOption == SplitResultsOptions.InitialFileStructure
                    ? Path.Combine(GetResultFolder(), Path.GetFileName(_openSaveEntry.LocalFullName))
                    : _openSaveEntry.LocalFullName;
            }

            private string GetNumberedFilePath(int index)
            {
                string filePath = _openSaveEntry.LocalFullName;
                return Path.Combine(Path.GetDirectoryName(filePath), string.Format("{0}_{1}{2}", Path.GetFileNameWithoutExtension(filePath), index, Path.GetExtension(filePath)));
            }

            /// <summary>
            /// Folder of the results: the entry itself when it is a folder, else its folder.
            /// </summary>
            private string GetResultFolder()
            {
                string path = _openSaveEntry.LocalFullName;
                return Directory.Exists(path) || string.IsNullOrEmpty(Path.GetExtension(path)) ? path : Path.GetDirectoryName(path);
            }
        }

        #endregion
    }
}
