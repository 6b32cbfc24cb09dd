using System;

namespace Almevan.Shared {

    /// <summary>
    /// Asks the library provider to save a document into the library.
    /// </summary>
    public class SaveLibraryDocumentEventArgs : EventArgs {

        public LibraryDocument LibraryDocument { get; set; }
        public object Document { get; set; }
        public bool UseServer { get; set; }
    }
}
