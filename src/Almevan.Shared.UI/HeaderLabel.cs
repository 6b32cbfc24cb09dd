/*
 * A label drawn in the branded selected colours, with its text centred vertically on the left and
 * 3 pixels of horizontal padding. After the normal background it paints a rounded-corner image in
 * its top-right corner.
 */
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI.Resources;
using Almevan.Shared.UI.Util;

namespace Almevan.Shared.UI
{
    public class HeaderLabel : Label
    {
        public HeaderLabel()
        {
            BackColor = BrandedColor.Label_Selected_BackColor;
            ForeColor = BrandedColor.Label_Selected_ForeColor;

            TextAlign = ContentAlignment.MiddleLeft;
            Padding = new Padding(3, 0, 3, 0);
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);

            var image = ResourceBranding.RoundedCorner_TopRight_Blue;

            // The image's right edge meets the label's right edge. For example, a label 144 wide
            // and an image 10 wide give x = 134.
            pevent.Graphics.DrawImage(image, Width - image.Width, 0);
        }
    }
}
