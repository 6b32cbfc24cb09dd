using System;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Event arguments of a content pasted on the message list.
    /// </summary>
    public class PasteContentOnMessageEventArgs : EventArgs
    {
        public PasteContentOnMessageEventArgs(string content)
        {
            Content = content;
        }

        /// <summary>
        /// Gets the pasted content.
        /// </summary>
        public string Content { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the paste was handled; otherwise the list replaces the selection.
        /// </summary>
        public bool Handled { get; set; }
    }
}
