// Stands in for Telerik WinControls (no registry serves it): the border and fill primitives of elements.
using System.Drawing;

namespace Telerik.WinControls.Primitives
{
    /// <summary>
    /// The border of an element: its style, colour and width.
    /// </summary>
    public class BorderPrimitive : RadElement
    {
        public static RadProperty BoxStyleProperty = RadProperty.Register("BoxStyle", typeof(BorderBoxStyle), typeof(BorderPrimitive), BorderBoxStyle.SingleBorder);

        /// <summary>How the border is drawn.</summary>
        public BorderBoxStyle BoxStyle
        {
            get { return (BorderBoxStyle)GetValue(BoxStyleProperty); }
            set { SetValue(BoxStyleProperty, value); }
        }

        public float Width { get; set; } = 1f;
        public Color TopColor { get; set; }
        public Color BottomColor { get; set; }
        public Color LeftColor { get; set; }
        public Color RightColor { get; set; }
        public GradientStyles GradientStyle { get; set; }
    }

    /// <summary>
    /// The fill of an element.
    /// </summary>
    public class FillPrimitive : RadElement
    {
        public GradientStyles GradientStyle { get; set; }
        public Color BackColor2 { get; set; }
    }

    /// <summary>
    /// A line (of a separator).
    /// </summary>
    public class LinePrimitive : RadElement
    {
        public int LineWidth { get; set; } = 1;
    }
}
