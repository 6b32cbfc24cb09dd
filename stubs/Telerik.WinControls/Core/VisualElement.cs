// Stands in for Telerik WinControls (no registry serves it): the element with appearance properties (fore colour, font)
// whose property keys styling code names through this class.
namespace Telerik.WinControls
{
    /// <summary>
    /// An element with appearance properties; its property keys (ForeColorProperty, FontProperty) are those of <see cref="RadElement"/>.
    /// </summary>
    public class VisualElement : RadElement
    {
    }
}
