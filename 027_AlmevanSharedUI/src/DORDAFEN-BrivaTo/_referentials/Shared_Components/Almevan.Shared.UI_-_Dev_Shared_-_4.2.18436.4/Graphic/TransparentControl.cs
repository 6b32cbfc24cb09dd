using System.Drawing;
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

        #endregion
    }
}
