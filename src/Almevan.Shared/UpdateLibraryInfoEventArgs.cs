using System;

namespace Almevan.Shared {

    /// <summary>
    /// Asks the library provider to refresh the library information of an entry.
    /// </summary>
    public class UpdateLibraryInfoEventArgs : EventArgs {

        public OpenSaveEntry OpenSaveEntry { get; set; }
        public bool UseServer { get; set; }
    }
}
