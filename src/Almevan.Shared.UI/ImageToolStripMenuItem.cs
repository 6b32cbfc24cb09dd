using System.Windows.Forms;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Top level menu item of the suite's menu bars (FILE, TOOLS …): its text followed by a drop-down arrow.
    /// </summary>
    public class ImageToolStripMenuItem : ToolStripMenuItem
    {
        #region Constructor

        public ImageToolStripMenuItem()
        {
            Image = ResourceBranding.ArrowDown;
            ImageScaling = ToolStripItemImageScaling.None;
            TextImageRelation = TextImageRelation.TextBeforeImage;
        }

        #endregion
    }
}
