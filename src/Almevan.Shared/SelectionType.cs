/*
 * Selection and check states for items; None is the default, zero.
 */
namespace Almevan.Shared
{
    public enum SelectionType
    {
        None,
        Full,
        Single,
        Checked,
        Indeterminate,
        MarkedForChild,
        NotSelected,
        Partial,
        Selected,
        Uncheked,
        Unselected
    }
}
