using System;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// Raised when the Almevan server needs the user to log in; the handler cancels when the user gives up.
    /// </summary>
    public class ServerLoginNeededEventArgs : EventArgs
    {
        /// <summary>
        /// True when the login was cancelled.
        /// </summary>
        public bool Cancelled { get; set; }
    }
}
