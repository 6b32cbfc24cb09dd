using System;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Event arguments of a failed loading of messages.
    /// </summary>
    public class LoadingErrorEventArgs : EventArgs
    {
        public LoadingErrorEventArgs(Exception exception)
        {
            Exception = exception;
        }

        /// <summary>
        /// Gets the error of the loading.
        /// </summary>
        public Exception Exception { get; private set; }
    }
}
