using System;

namespace Almevan.Shared.HL7.UI.Presentation.Util
{
    /// <summary>
    /// Event arguments of an error to show to the user.
    /// </summary>
    public class ShowErrorEventArgs : EventArgs
    {
        public ShowErrorEventArgs(ErrorMessage errorMessage)
        {
            ErrorMessage = errorMessage;
        }

        public ErrorMessage ErrorMessage { get; private set; }
    }
}
