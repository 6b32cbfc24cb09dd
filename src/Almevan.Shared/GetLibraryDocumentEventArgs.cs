using System;

namespace Almevan.Shared {

    /// <summary>
    /// Asks the library provider for a library document, by id or by library path.
    /// </summary>
    public class GetLibraryDocumentEventArgs : EventArgs {

        public string Id { get; set; }
        public string LibraryFullName { get; set; }
        public OpenSaveEntry OpenSaveEntry { get; set; }
        public bool UseServer { get; set; }
    }
}
