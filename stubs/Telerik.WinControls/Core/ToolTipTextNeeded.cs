// Stands in for Telerik WinControls (no registry serves it): the tool-tip text request raised by controls.
using System;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    /// <summary>
    /// Asks the handler for the tool-tip text of the item under the mouse.
    /// </summary>
    public class ToolTipTextNeededEventArgs : EventArgs
    {
        public ToolTipTextNeededEventArgs(ToolTip toolTip, string toolTipText)
        {
            ToolTip = toolTip;
            ToolTipText = toolTipText;
        }

        /// <summary>The tool tip that will show the text.</summary>
        public ToolTip ToolTip { get; private set; }

        /// <summary>The text to show; empty shows nothing.</summary>
        public string ToolTipText { get; set; }

        /// <summary>The item the text is asked for (a cell or node element), if any.</summary>
        public object Item { get; set; }
    }

    public delegate void ToolTipTextNeededEventHandler(object sender, ToolTipTextNeededEventArgs e);
}
