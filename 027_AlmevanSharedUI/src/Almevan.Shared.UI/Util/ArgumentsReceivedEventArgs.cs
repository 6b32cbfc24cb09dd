using System;

namespace Almevan.Shared.UI.Util
{
    /// <summary>
    /// Arguments of <see cref="SingleInstance.ArgumentsReceived"/>: the command line of a later start of the program.
    /// </summary>
    public class ArgumentsReceivedEventArgs : EventArgs
    {
        #region Constructor

        public ArgumentsReceivedEventArgs(string[] args)
        {
            Args = args;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The arguments the later start was given.
        /// </summary>
        public string[] Args { get; private set; }

        #endregion
    }
}
