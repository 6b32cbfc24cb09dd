using System;

namespace Almevan.Shared {

    /// <summary>
    /// Asks the library provider to copy the library document of the entry to a local file.
    /// </summary>
    public class DownloadLibraryDocumentEventArgs : EventArgs {

        public OpenSaveEntry OpenSaveEntry { get; set; }
        public bool UseServer { get; set; }
    }
}
