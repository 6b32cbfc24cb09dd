/*
 * A disposable writer of comments and entries that names its current log file, lists result and
 * file names, and keeps a settable message count for each file.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Shared
{
    public interface IFileWriter : IDisposable
    {
        string CurrentLogFileName { get; }

        Dictionary<string, int> MessageQuantityPerFile { get; set; }

        List<string> GetResultFiles();

        List<string> GetFileNames();

        void WriteComment(string comment);
        void WriteEntry(string entry);
        void IncrementFile(OpenSaveEntry file);
    }
}
