/*
 * Translates between a three-state ControlAvailability value and the Visible and Enabled flags of
 * WinForms controls and menu items. Reading checks visibility before the enabled state, so an item
 * that is both hidden and disabled reports Hidden.
 */
using System.Windows.Forms;

namespace Almevan.Shared {

    public static class ControlAvailabilityUtil {

        public static ControlAvailability GetControlAvailability(Control control) {
            // Control.Visible also reads false when a parent is hidden, so a control inside a
            // hidden container reports Hidden.
            if (!control.Visible) {
                return ControlAvailability.Hidden;
            } else if (!control.Enabled) {
                return ControlAvailability.Disabled;
            } else {
                return ControlAvailability.Available;
            }
        }

        public static void SetControlAvailability(Control control, ControlAvailability controlAvailability) {
            // Available and Disabled keep the control shown; any other value, including Hidden,
            // clears both flags.
            bool visible = (controlAvailability == ControlAvailability.Available || controlAvailability == ControlAvailability.Disabled);
            bool enabled = (controlAvailability == ControlAvailability.Available);

            control.Visible = visible;
            control.Enabled = enabled;
        }

        public static ControlAvailability GetMenuAvailability(ToolStripMenuItem menuItem) {
            // Available is read instead of Visible because a menu item's Visible reads false while
            // its parent is not displayed, whereas Available reflects the item's own setting.
            if (!menuItem.Available) {
                return ControlAvailability.Hidden;
            } else if (!menuItem.Enabled) {
                return ControlAvailability.Disabled;
            } else {
                return ControlAvailability.Available;
            }
        }

        public static void SetMenuAvailability(ToolStripMenuItem menuItem, ControlAvailability controlAvailability) {
            bool visible = (controlAvailability == ControlAvailability.Available || controlAvailability == ControlAvailability.Disabled);
            bool enabled = (controlAvailability == ControlAvailability.Available);

            menuItem.Visible = visible;
            menuItem.Enabled = enabled;
        }
    }
}
