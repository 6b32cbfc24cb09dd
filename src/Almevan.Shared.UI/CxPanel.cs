/*
 * A Windows Forms panel that can draw a two-pixel rectangle in a chosen colour around its client
 * area, drawn on top of the panel's normal painting whenever DisplayCustomBorders is true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Almevan.Shared.UI
{
    public class CxPanel : Panel
    {
        #region Constructor
        public CxPanel()
            : base()
        {
            // Sets the control to paint itself, so the OnPaint override below draws the border.
            SetStyle(ControlStyles.UserPaint, true);
        }
        #endregion

        #region Event Overrides
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The border is drawn only after base painting, so the background does not cover it.
            if (DisplayCustomBorders == true)
            {
                Pen customBorderPen = new Pen(new SolidBrush(BorderColor), 2);
                e.Graphics.DrawRectangle(customBorderPen, ClientRectangle);
            }
        }
        #endregion

        #region Properties
        public Color BorderColor { get; set; }

        public Boolean DisplayCustomBorders { get; set; }
        #endregion
    }
}
