/*
 * Paints menus and tool strip items in branded colors, passing any state it does not handle to
 * ToolStripProfessionalRenderer. While an item is selected or pressed, it fills its background
 * with a hover color and switches its text and arrows to white on drop-down buttons or black on
 * other items. Drop-down buttons also get a corner image. Checks and the overflow button are
 * always drawn from fixed images. The private constructor leaves Instance as the only object.
 */
using System.Drawing;
using System.Windows.Forms;

using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI.Util
{
    /// <summary>
    /// Custom menu renderer for highligted and pushed state. Color based custom items background imaging.
    /// </summary>
    public sealed class MenuRenderer : ToolStripProfessionalRenderer
    {
        /// <summary>
        /// Built once when the class is first used.
        /// </summary>
        private static readonly MenuRenderer _instance = new MenuRenderer();

        private static System.Drawing.Bitmap IMAGE_CHECK_MARK = ResourceBranding.ToolStripMenuItem_CheckMark;

        private MenuRenderer()
        {
        }

        public static MenuRenderer Instance
        {
            get
            {
                return _instance;
            }
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            if (e.Item.Selected || e.Item.Pressed)
            {
                // Covers the whole item from the item's own origin.
                Rectangle rect = new Rectangle(Point.Empty, e.Item.Size);

                e.Graphics.FillRectangle(new SolidBrush(BrandedColor.MenuItem_Hover_Color), rect);
            }
            else
            {
                base.OnRenderMenuItemBackground(e);
            }
        }

        protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
        {
            if (e.Item.Selected || e.Item.Pressed)
            {
                Rectangle rect = new Rectangle(Point.Empty, e.Item.Size);
                Bitmap button_Bottom_Right_Border = ResourceBranding.Button_Hover_BottomRight;

                e.Graphics.FillRectangle(new SolidBrush(BrandedColor.TopMenuItem_HighLighted_BackColor), rect);

                // Copies the whole image unscaled into the item's bottom-right corner; for an
                // 80x24 item and a 6x6 image it lands at (74,18).
                e.Graphics.DrawImage(button_Bottom_Right_Border, new Rectangle(e.Item.Width - button_Bottom_Right_Border.Width, e.Item.Height - button_Bottom_Right_Border.Height, button_Bottom_Right_Border.Width, button_Bottom_Right_Border.Height), new Rectangle(0, 0, button_Bottom_Right_Border.Width, button_Bottom_Right_Border.Height), GraphicsUnit.Pixel);
            }
            else
            {
                base.OnRenderDropDownButtonBackground(e);
            }
        }

        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            if (e.Item.Selected || e.Item.Pressed)
            {
                // Inactive items keep the base renderer's arrow color.
                e.ArrowColor = e.Item is ToolStripDropDownButton ? Color.White : Color.Black;
            }

            base.OnRenderArrow(e);
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            if (e.Item.Selected || e.Item.Pressed)
            {
                e.TextColor = e.Item is ToolStripDropDownButton ? Color.White : Color.Black;
            }

            base.OnRenderItemText(e);
        }

        protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
        {
            // Always drawn at (3,1) at the image's own size, for every state, without calling the
            // base renderer.
            e.Graphics.DrawImage(IMAGE_CHECK_MARK, new Point(3, 1));
        }

        protected override void OnRenderOverflowButtonBackground(ToolStripItemRenderEventArgs e)
        {
            e.Graphics.Clear(BrandedColor.Green);
            // The arrow always goes in a fixed 17x21 box at the button's origin, whatever the
            // button's size.
            this.DrawItemImage(new ToolStripItemImageRenderEventArgs(e.Graphics, e.Item, ResourceBranding.ArrowDown, new Rectangle(0, 0, 17, 21)));
        }

    }
}
