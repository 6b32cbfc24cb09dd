/*
 * Carries the status of a message extraction and the list of files it produced.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    /// <summary>
    /// Outcome of an eGate message extraction (the extracted .evt files).
    /// </summary>
    public class ExtractMessagesEventArgs : EventArgs
    {
        #region Constructors

        public ExtractMessagesEventArgs(ExtractMesagesStatus status)
            : this(status, null)
        {
        }

        public ExtractMessagesEventArgs(ExtractMesagesStatus status, List<FileInfo> extractedMessageFiles)
        {
            Status = status;
            // A null list becomes an empty one, so ExtractedMessageFiles is never null and
            // ContainsExtractedMessageFile can read Count. A non-null list is kept as the same
            // instance, not copied.
            ExtractedMessageFiles = extractedMessageFiles ?? new List<FileInfo>();
        }

        #endregion

        #region Properties

        public ExtractMesagesStatus Status { get; private set; }

        public List<FileInfo> ExtractedMessageFiles { get; private set; }

        public bool ContainsExtractedMessageFile
        {
            get { return ExtractedMessageFiles.Count > 0; }
        }

        #endregion
    }
}
