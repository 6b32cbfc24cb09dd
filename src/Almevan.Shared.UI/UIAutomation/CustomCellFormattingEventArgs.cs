using System.ComponentModel;
using Telerik.WinControls.UI;

namespace Almevan.Shared.UI.UIAutomation
{
    /// <summary>
    /// Arguments of <see cref="CxGridView.CustomCellFormatting"/>: the grid's cell formatting, which a handler
    /// may take over (<see cref="HandledEventArgs.Handled"/>) so that the grid applies none of its own formatting.
    /// </summary>
    public class CustomCellFormattingEventArgs : HandledEventArgs
    {
        #region Constructor

        /// <summary>
        /// Wrap the grid's cell formatting arguments.
        /// </summary>
        public CustomCellFormattingEventArgs(CellFormattingEventArgs cellFormattingEventArgs)
        {
            CellFormattingEventArgs = cellFormattingEventArgs;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The grid's cell formatting arguments.
        /// </summary>
        public CellFormattingEventArgs CellFormattingEventArgs { get; private set; }

        /// <summary>
        /// The cell element being formatted.
        /// </summary>
        public GridCellElement CellElement
        {
            get { return CellFormattingEventArgs.CellElement; }
        }

        #endregion
    }
}
