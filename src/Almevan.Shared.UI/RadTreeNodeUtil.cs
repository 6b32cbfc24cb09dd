/*
 * Converts in both directions between Telerik's ToggleState and the application's SelectionType,
 * so tree node check boxes and the selection model stay in step. Converting one way and then back
 * returns the starting value.
 */
using Telerik.WinControls.Enumerations;

namespace Almevan.Shared.UI
{
    public static class RadTreeNodeUtil
    {
        public static SelectionType ToSelectionType(this ToggleState toggleState)
        {
            switch (toggleState)
            {
                case ToggleState.Indeterminate:
                    return SelectionType.Indeterminate;
                case ToggleState.On:
                    return SelectionType.Checked;
                // ToggleState.Off, and any value not listed above, becomes SelectionType.Uncheked.
                default:
                    return SelectionType.Uncheked;
            }
        }

        public static ToggleState ToToggleState(this SelectionType selectionType)
        {
            switch (selectionType)
            {
                case SelectionType.Indeterminate:
                    return ToggleState.Indeterminate;
                case SelectionType.Checked:
                    return ToggleState.On;
                // SelectionType.Uncheked, and any value not listed above, becomes ToggleState.Off.
                default:
                    return ToggleState.Off;
            }
        }
    }
}
