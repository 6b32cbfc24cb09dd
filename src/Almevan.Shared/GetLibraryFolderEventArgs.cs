/*
 * Event data naming a library by full name; the constructor sets only LibraryFullName, and
 * OpenSaveEntry and UseServer stay null or false until assigned.
 */
using System;

namespace Almevan.Shared {

    public class GetLibraryFolderEventArgs : EventArgs {

        public GetLibraryFolderEventArgs() {
        }

        public GetLibraryFolderEventArgs(string libraryFullName) {
            LibraryFullName = libraryFullName;
        }

        public string LibraryFullName { get; set; }
        public OpenSaveEntry OpenSaveEntry { get; set; }
        public bool UseServer { get; set; }
    }
}
