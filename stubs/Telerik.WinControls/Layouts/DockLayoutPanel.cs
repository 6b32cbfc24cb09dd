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
    }

    /// <summary>
    /// The base of layout panels.
    /// </summary>
    public class LayoutPanel : RadElement
    {
    }
}
