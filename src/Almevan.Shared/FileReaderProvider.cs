using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace Almevan.Shared
{
    /// <summary>
    /// Reads parts of source files (messages of a log) from their positions: the files stay open
    /// between reads until ClearReaders. Positions are byte positions after the byte order mark,
    /// as <see cref="CustomStreamReader"/> counts them.
    /// </summary>
    public static class FileReaderProvider
    {
        #region Fields

        private static readonly Dictionary<string, FileStream> _readers = new Dictionary<string, FileStream>();

        #endregion

        #region Methods

        /// <summary>
        /// Reads the text of the source file between the start and end positions, both included (the readers' pointers
        /// hold the position of the first and of the last character of a segment or message).
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static string Read(OpenSaveEntry openSourceEntry, long startPosition, long endPosition)
        {
            string path = openSourceEntry != null ? openSourceEntry.UsableFullName : null;
            if (string.IsNullOrEmpty(path) || endPosition < startPosition || !File.Exists(path))
            {
                return null;
            }

            Encoding encoding = openSourceEntry.Encoding ?? Encoding.UTF8;
            FileStream stream = GetReader(path);

            byte[] preamble = encoding.GetPreamble();
            long offset = StartsWith(stream, preamble) ? preamble.Length : 0;

            int length = (int)Math.Min(endPosition - startPosition + 1, Math.Max(0, stream.Length - offset - startPosition));
            byte[] buffer = new byte[length];
            stream.Seek(offset + startPosition, SeekOrigin.Begin);
            int read = 0;
            while (read < length)
            {
                int count = stream.Read(buffer, read, length - read);
                if (count <= 0)
                {
                    break;
                }
                read += count;
            }
            return encoding.GetString(buffer, 0, read);
        }

        /// <summary>
        /// Closes the files opened by the reads.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void ClearReaders()
        {
            foreach (FileStream stream in _readers.Values)
            {
                stream.Dispose();
            }
            _readers.Clear();
        }

        private static FileStream GetReader(string path)
        {
            FileStream stream;
            if (!_readers.TryGetValue(path, out stream))
            {
                stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
                _readers[path] = stream;
            }
            return stream;
        }

        private static bool StartsWith(FileStream stream, byte[] preamble)
        {
            if (preamble == null || preamble.Length == 0 || stream.Length < preamble.Length)
            {
                return false;
            }
            byte[] start = new byte[preamble.Length];
            stream.Seek(0, SeekOrigin.Begin);
            return stream.Read(start, 0, start.Length) == start.Length && start.SequenceEqual(preamble);
        }

        #endregion
    }
}
