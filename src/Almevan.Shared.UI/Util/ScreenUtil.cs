using System.Linq;
using System.Windows.Forms;

using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Util
{
    /// <summary>
    /// Utility methods regarding screens.
    /// </summary>
    public class ScreenUtil
    {
        #region Static methods

        /// <summary>
        /// Center the specified window in CurrentScreen.
        /// </summary>
        /// <param name="form">Window to center.</param>
        public static void CenterWindowInCurrentScreen(Form form)
        {
            try
            {
                form.DesktopBounds = new System.Drawing.Rectangle(System.Math.Max(ScreenUtil.CurrentScreen.WorkingArea.Width - form.Width, 0) / 2 + ScreenUtil.CurrentScreen.WorkingArea.X,
                                     System.Math.Max(ScreenUtil.CurrentScreen.WorkingArea.Height - form.Height, 0) / 2 + ScreenUtil.CurrentScreen.WorkingArea.Y,
                                     form.Width, form.Height);
            }
            catch (System.Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Determine the current screen, considering the screen if the mouse cursor is on.
        /// </summary>
        /// <returns>The current screen or System.Windows.Forms.Screen.PrimaryScreen</returns>
        public static Screen CurrentScreen
        {
            get
            {
                var mouseScreen = from s in Screen.AllScreens
                                  where s.Bounds.X <= Cursor.Position.X
                                  && s.Bounds.Width + s.Bounds.X >= Cursor.Position.X
                                  && s.Bounds.Y <= Cursor.Position.Y
                                  && s.Bounds.Height + s.Bounds.Y >= Cursor.Position.Y
                                  select s;

                //return the current screen, if found, or primary screen
                if (mouseScreen.Count() > 0)
                {
                    return mouseScreen.First();
                }
                else
                {
                    return Screen.PrimaryScreen;
                }
            }
        }

        #endregion
    }
}
