// Stands in for Telerik WinControls (no registry serves it): the dock layout of elements.
namespace Telerik.WinControls.Layouts
{
    /// <summary>
    /// Where a child of a dock layout goes.
    /// </summary>
    public enum Dock
    {
        Left,
        Top,
        Right,
        Bottom
    }

    /// <summary>
    /// Lays its children out docked to its sides; each child says where with DockProperty.
    /// </summary>
    public class DockLayoutPanel : LayoutPanel
    {
        public static RadProperty DockProperty = RadProperty.Register("Dock", typeof(Dock), typeof(DockLayoutPanel), Dock.Left);

        /// <summary>Whether the last child fills what is left.</summary>
        public bool LastChildFill { get; set; } = true;

        public static Dock GetDock(RadElement element)
        {
            return (Dock)element.GetValue(DockProperty);
        }

        public static void SetDock(RadElement element, Dock dock)
        {
            element.SetValue(DockProperty, dock);
        }
    }

    /// <summary>
    /// The base of layout panels.
    /// </summary>
    public class LayoutPanel : RadElement
    {
    }
}
