using System.Drawing;
using System.Windows.Forms;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Measures and draws text the way the tree views do (GDI text rendering).
    /// </summary>
    public static class TextRendererUtil
    {
        #region Methods

        /// <summary>
        /// Measures the text drawn with the font.
        /// </summary>
        public static Size MeasureText(string text, Font font)
        {
            return TextRenderer.MeasureText(text ?? string.Empty, font);
        }

        /// <summary>
        /// Draws the text in the bounds.
        /// </summary>
        public static void DrawText(IDeviceContext deviceContext, string text, Font font, Rectangle bounds, Color foreColor, TextFormatFlags flags)
        {
            TextRenderer.DrawText(deviceContext, text, font, bounds, foreColor, flags);
        }

        #endregion
    }
}
