/*
 * Event data pairing a file path with a TableLibrary; the constructor sets only FilePath, and
 * TableLibrary stays null until assigned.
 */
using System;
using Almevan.Shared.Table;

namespace Almevan.Shared {

    public class TableLibraryProvider_GetEventArgs : EventArgs {

        public TableLibraryProvider_GetEventArgs() {
        }

        public TableLibraryProvider_GetEventArgs(string filePath) {
            FilePath = filePath;
        }

        public string FilePath { get; set; }
        public TableLibrary TableLibrary { get; set; }
    }
}
