// Stands in for Telerik WinControls (no registry serves it): the state of a check box.
namespace Telerik.WinControls.Enumerations
{
    /// <summary>
    /// The state of a check box or checkable node.
    /// </summary>
    public enum ToggleState
    {
        Off,
        On,
        Indeterminate
    }
}
