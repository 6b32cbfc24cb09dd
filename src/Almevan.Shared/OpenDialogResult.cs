/*
 * Holds what an open dialog returned, one entry or several, always stored in OpenEntries. Type
 * records which kind of constructor built it. The single-entry constructors go through the
 * OpenEntry setter, which replaces the list contents. The name properties read the first entry and
 * fall back to empty strings when there is none.
 */
using System.Collections.Generic;
using System.IO;

namespace Almevan.Shared
{
    public class OpenDialogResult
    {
        public OpenDialogResult(string fileName)
        {
            // FileInfo rejects a null or empty path by throwing, so a blank file name fails here.
            OpenEntry = new OpenSaveEntry(new FileInfo(fileName));
            Type = OpenDialogType.Simple;
        }

        public OpenDialogResult(OpenSaveEntry entry)
        {
            OpenEntry = entry;
            Type = OpenDialogType.Simple;
        }

        public OpenDialogResult(List<string> fileNames)
        {
            OpenEntries = new List<OpenSaveEntry>();
            foreach (var fileName in fileNames)
            {
                OpenEntries.Add(new OpenSaveEntry(new FileInfo(fileName)));
            }
            Type = OpenDialogType.Multiple;
        }

        public OpenDialogResult(List<OpenSaveEntry> entries)
        {
            // The caller's list is stored as is, so later changes to it show through. A null list
            // makes OpenEntry null.
            OpenEntries = entries;
            Type = OpenDialogType.Multiple;
        }

        public OpenDialogType Type { get; private set; }

        public List<OpenSaveEntry> OpenEntries { get; private set; }

        public OpenSaveEntry OpenEntry
        {
            get { return OpenEntries != null && OpenEntries.Count > 0 ? OpenEntries[0] : null; }
            // Clearing first makes the list hold exactly this one entry, even when it is null.
            private set
            {
                if (OpenEntries == null)
                {
                    OpenEntries = new List<OpenSaveEntry>();
                }
                OpenEntries.Clear();
                OpenEntries.Add(value);
            }
        }

        public string LocalFullName
        {
            get { return OpenEntry == null ? string.Empty : OpenEntry.LocalFullName; }
        }

        public string LibraryFullName
        {
            get { return OpenEntry == null ? string.Empty : OpenEntry.LibraryFullName; }
        }
    }

    public static class OpenDialogResultUtil
    {
        public static bool IsLocalFileSet(this OpenDialogResult openDialogResult)
        {
            // True only when the result exists and its first entry has a non-empty local path. A
            // library-only entry therefore returns false.
            return openDialogResult != null && !string.IsNullOrEmpty(openDialogResult.LocalFullName);
        }
    }
}
