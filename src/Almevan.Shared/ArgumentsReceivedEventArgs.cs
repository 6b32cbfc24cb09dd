using System;

namespace Almevan.Shared
{
    /// <summary>
    ///     Event arguments for the arguments received event.
    /// </summary>
    public class ArgumentsReceivedEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        ///     Arguments.
        /// </summary>
        public string[] Args { get; set; }

        #endregion
    }
}
