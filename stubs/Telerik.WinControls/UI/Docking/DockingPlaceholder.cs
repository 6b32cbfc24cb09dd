// Stands in for Telerik WinControls (no registry serves it): the docking namespace, only imported by the suite.
namespace Telerik.WinControls.UI.Docking
{
    /// <summary>
    /// Keeps the namespace in the assembly (the suite imports it but uses none of its types).
    /// </summary>
    internal static class DockingNamespace
    {
    }
}
