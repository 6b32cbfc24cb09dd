/*
 * Event data for a folder listing: the directory, a recursion flag, a filename pattern and a
 * UseRegex flag. DirectoryListing and UseServer are set by neither constructor and stay null or
 * false until assigned.
 */
using System;

namespace Almevan.Shared {

    public class ListLibraryFolderEventArgs : EventArgs {
        public ListLibraryFolderEventArgs() {
        }

        public ListLibraryFolderEventArgs(string directory, bool recursive, string filenamePattern, bool useRegex) {
            Directory = directory;
            Recursive = recursive;
            FilenamePattern = filenamePattern;
            UseRegex = useRegex;
        }

        public string Directory { get; set; }
        public bool Recursive { get; set; }
        public string FilenamePattern { get; set; }
        public bool UseRegex { get; set; }
        public DirectoryListingVariableListResult DirectoryListing { get; set; }
        public bool UseServer { get; set; }
    }
}
