using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Asks for the tooltip of the character under the mouse; a handler gives the text or cancels.
    /// </summary>
    public class ToolTipNeededEventArgs : CancelEventArgs
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolTipNeededEventArgs"/> class.
        /// </summary>
        /// <param name="charIndex">The index of the character under the mouse.</param>
        public ToolTipNeededEventArgs(int charIndex)
        {
            CharIndex = charIndex;
        }

        #endregion

        #region Properties

        public int CharIndex { get; private set; }

        public string ToolTipText { get; set; }

        #endregion
    }
}
