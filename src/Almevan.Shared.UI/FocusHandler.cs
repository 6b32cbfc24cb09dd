using System.Windows.Forms;
using Telerik.WinControls;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Static focus manager: a control or Telerik element subscribed here takes the keyboard focus when it is
    /// clicked (custom drawn buttons and grid editor elements do not on their own), so that the keys that follow
    /// (Enter, Escape, arrows) go to what the user clicked.
    /// </summary>
    public static class FocusHandler
    {
        #region Methods

        /// <summary>
        /// Subscribe a control.
        /// </summary>
        public static void AddControl(Control control)
        {
            if (control == null)
            {
                return;
            }
            control.MouseDown -= Control_MouseDown;
            control.MouseDown += Control_MouseDown;
        }

        /// <summary>
        /// Subscribe an element; its hosting control takes the focus.
        /// </summary>
        public static void AddElement(RadElement element)
        {
            if (element == null)
            {
                return;
            }
            element.MouseDown -= Element_MouseDown;
            element.MouseDown += Element_MouseDown;
        }

        #endregion

        #region Event Handlers

        private static void Control_MouseDown(object sender, MouseEventArgs e)
        {
            Control control = sender as Control;
            if (control != null && control.CanFocus && !control.Focused)
            {
                control.Focus();
            }
        }

        private static void Element_MouseDown(object sender, MouseEventArgs e)
        {
            RadElement element = sender as RadElement;
            Control host = element != null && element.ElementTree != null ? element.ElementTree.Control : null;
            if (host != null && host.CanFocus && !host.ContainsFocus)
            {
                host.Focus();
            }
        }

        #endregion
    }
}
