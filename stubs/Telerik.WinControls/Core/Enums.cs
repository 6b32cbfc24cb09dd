// Stands in for Telerik WinControls (no registry serves it): enumerations of the element layer.
namespace Telerik.WinControls
{
    /// <summary>
    /// Visibility of an element: shown, hidden but laid out, or left out of the layout.
    /// </summary>
    public enum ElementVisibility
    {
        Visible,
        Hidden,
        Collapsed
    }

    /// <summary>
    /// Which layer of a property value a reset clears.
    /// </summary>
    public enum ValueResetFlags
    {
        None = 0,
        Local = 1,
        Style = 2,
        All = 3
    }

    /// <summary>
    /// How an element fills its background.
    /// </summary>
    public enum GradientStyles
    {
        Solid
    }

    /// <summary>
    /// How an element draws its border.
    /// </summary>
    public enum BorderBoxStyle
    {
        SingleBorder,
        FourBorders
    }

    /// <summary>
    /// Whether a drop-down accepts typed text (DropDown) or only picks from its list (DropDownList).
    /// </summary>
    public enum RadDropDownStyle
    {
        DropDown,
        DropDownList
    }
}
