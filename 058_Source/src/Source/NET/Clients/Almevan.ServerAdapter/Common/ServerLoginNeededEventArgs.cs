using System;

namespace Almevan.ServerAdapter
{
    /// <summary>
    /// Arguments of the <see cref="Adapter.ServerLogin_Needed"/> event, raised when a server call needs the user to log in.
    /// </summary>
    public class ServerLoginNeededEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets a value indicating if the user cancelled the login; the call is then skipped.
        /// </summary>
        public bool Cancelled { get; set; }
    }
}
