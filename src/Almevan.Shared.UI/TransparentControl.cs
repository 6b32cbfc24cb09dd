using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// A control that draws nothing: laid over other controls it lets them show through and catches their mouse events
    /// (and keeps the text cursor of a text box underneath from showing).
    /// </summary>
    public class TransparentControl : Control
    {
        #region Constructor

        /// <summary>
        /// Create a transparent control.
        /// </summary>
        public TransparentControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.Opaque, true);
            BackColor = Color.Transparent;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Windows draws the controls below first (WS_EX_TRANSPARENT).
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                createParams.ExStyle |= 0x20;
                return createParams;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Draws what lies below: the parent's background, then the controls under this one (Mono's X11 driver ignores
        /// WS_EX_TRANSPARENT and would leave this control opaque over them).
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (Parent != null)
            {
                for (int i = Parent.Controls.Count - 1; i > Parent.Controls.GetChildIndex(this); i--)
                {
                    Control below = Parent.Controls[i];
                    PaintControl(below, e.Graphics, new Point(below.Left - Left, below.Top - Top));
                }
            }
            base.OnPaint(e);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Draws a control and its children (the last one first, as they lie) at the given place of this control.
        /// </summary>
        private void PaintControl(Control control, Graphics graphics, Point location)
        {
            if (!control.Visible)
            {
                return;
            }
            GraphicsState state = graphics.Save();
            graphics.TranslateTransform(location.X, location.Y);
            graphics.IntersectClip(new Rectangle(Point.Empty, control.Size));
            // Not disposed: it would dispose the graphics it was given.
            var e = new PaintEventArgs(graphics, new Rectangle(Point.Empty, control.Size));
            InvokePaintBackground(control, e);
            InvokePaint(control, e);
            graphics.Restore(state);
            for (int i = control.Controls.Count - 1; i >= 0; i--)
            {
                Control child = control.Controls[i];
                PaintControl(child, graphics, new Point(location.X + child.Left, location.Y + child.Top));
            }
        }

        #endregion
    }
}
