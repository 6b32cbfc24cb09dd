// Stands in for Telerik WinControls (no registry serves it): the border and line primitives of elements.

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

    }

    /// <summary>
    /// A line (of a separator).
    /// </summary>
    public class LinePrimitive : RadElement
    {
    }
}
