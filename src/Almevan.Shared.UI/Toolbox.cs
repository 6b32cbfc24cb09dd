/*
 * Paints a skinned tool panel in two passes. The background pass draws six skin bitmaps: the top
 * and bottom corners at their own size, and a tiled middle strip between each pair of corners. The
 * paint pass, which Windows Forms runs after the background, writes the control's text into the
 * top band over the skin. The band is sized from Padding.
 */
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI.Resources;
using Almevan.Shared.UI.Util;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Floating tool panel of the diagram editor: a rounded skin (the toolbox background images) with the
    /// control's text as its title in the top band; the content sits inside the padding.
    /// </summary>
    public class Toolbox : BaseControl
    {
        #region Constructor

        public Toolbox()
        {
            // ResizeRedraw repaints the whole control on every resize, so the tiled strips and
            // right-hand corners move with the new size. Double buffering hides the gap between
            // the two paint passes.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The colour of the middle of the skin, for the panels laid inside the toolbox.
        /// </summary>
        public Color CenterColor
        {
            get { return Color.FromArgb(247, 246, 242); }
        }

        #endregion

        #region Overrides

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            Bitmap topLeft = ResourceBranding.ToolboxBackground_TopLeft;
            Bitmap topMiddle = ResourceBranding.ToolboxBackground_TopMiddle;
            Bitmap topRight = ResourceBranding.ToolboxBackground_TopRight;
            Bitmap bottomLeft = ResourceBranding.ToolboxBackground_BottomLeft;
            Bitmap bottomMiddle = ResourceBranding.ToolboxBackground_BottomMiddle;
            Bitmap bottomRight = ResourceBranding.ToolboxBackground_BottomRight;
            // If any one of the six images is missing, none of the skin is drawn and only the base
            // background shows.
            if (topLeft == null || topMiddle == null || topRight == null || bottomLeft == null || bottomMiddle == null || bottomRight == null)
            {
                return;
            }

            // The bottom row is anchored to the control's bottom edge by the bottom-left image's
            // height, e.g. Height 200 with a 20-pixel-high corner gives bottomY 180.
            int bottomY = Height - bottomLeft.Height;
            ImageUtil.DrawUnstretchedImage(e.Graphics, topLeft, 0, 0);
            // The strip fills the width left between the corners, e.g. Width 300 with corners 12
            // and 14 wide gives a 274-pixel tile starting at x 12.
            ImageUtil.DrawImageTile(e.Graphics, topMiddle, new Rectangle(topLeft.Width, 0, Width - topLeft.Width - topRight.Width, topMiddle.Height));
            ImageUtil.DrawUnstretchedImage(e.Graphics, topRight, Width - topRight.Width, 0);
            ImageUtil.DrawUnstretchedImage(e.Graphics, bottomLeft, 0, bottomY);
            ImageUtil.DrawImageTile(e.Graphics, bottomMiddle, new Rectangle(bottomLeft.Width, bottomY, Width - bottomLeft.Width - bottomRight.Width, bottomMiddle.Height));
            ImageUtil.DrawUnstretchedImage(e.Graphics, bottomRight, Width - bottomRight.Width, bottomY);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // With Padding 10 on every side and Width 200, the band starts at x 14 and is 172 wide
            // (200 - 20 - 8) and 10 high. A Padding.Top of 0 leaves no room for the title.
            Rectangle titleBand = new Rectangle(Padding.Left + 4, 0, Width - Padding.Horizontal - 8, Padding.Top);
            // A long title is cut with an ellipsis instead of wrapping down into the content.
            TextRenderer.DrawText(e.Graphics, Text, Font, titleBand, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }

        #endregion
    }
}
