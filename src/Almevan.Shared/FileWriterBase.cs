/*
 * Writes encoded text into a series of output files for derived writers. Assigning a new FilePath
 * closes the current stream, opens the new file with the encoding's preamble and records the path,
 * so a path must be set before writing. GetResultFiles lists the paths opened so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Almevan.Shared.Util;

namespace Almevan.Shared {

    public abstract class FileWriterBase : IDisposable {
        protected readonly OpenSaveEntry _openSaveEntry;
        private readonly Encoding _encoding;
        /// <summary>
        /// A set, so a path opened more than once is returned only once by GetResultFiles.
        /// </summary>
        private readonly HashSet<string> _resultFiles;

        private string _filePath;
        private System.IO.FileStream _fileStream;

        protected FileWriterBase(OpenSaveEntry openSaveEntry, Encoding encoding) {
            _openSaveEntry = openSaveEntry;
            _encoding = encoding;
            _resultFiles = new HashSet<string>();
        }

        public List<string> GetResultFiles() {
            return _resultFiles.ToList();
        }

        public virtual void IncrementFile(OpenSaveEntry file) {
        }

        public void Dispose() {
            if (_fileStream != null) {
                CloseCurrentFileStream();
                _fileStream.Dispose();
            }
        }

        protected string FilePath {
            get { return _filePath; }
            set {
                // Assigning the current path again is ignored, keeping the open stream and its
                // content.
                if (_filePath != value) {
                    _filePath = value;
                    CloseCurrentFileStream();
                    CreateNewFileStream();
                    _resultFiles.Add(_filePath);
                }
            }
        }

        /// <summary>
        /// Without a FilePath the value is dropped silently; each write is flushed immediately.
        /// </summary>
        protected void WriteValueToStream(string value) {
            if (_fileStream != null) {
                byte[] data = _encoding.GetBytes(value);
                _fileStream.Write(data, 0, data.Length);
                _fileStream.Flush();
            }
        }

        /// <summary>
        /// Flush or close errors are swallowed, so switching files or disposing still proceeds.
        /// </summary>
        private void CloseCurrentFileStream() {
            try {
                if (_fileStream != null) {
                    _fileStream.Flush();
                    _fileStream.Close();
                }
            } catch {
            }
        }

        private void CreateNewFileStream() {
            // FileMode.Create truncates an existing file; FileShare.Read lets others read it
            // meanwhile.
            _fileStream = new System.IO.FileStream(_filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read);
            byte[] preambleBytes = _encoding.GetPreamble();
            if (preambleBytes.IsNotEmpty()) {
                _fileStream.Write(preambleBytes, 0, preambleBytes.Length);
            }
        }
    }
}
