using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Tells which help tooltips are still shown; a tooltip the user closed stays hidden (kept in the application settings).
    /// </summary>
    public static class ToolTipUtil
    {
        #region Methods

        /// <summary>
        /// Determines whether the tooltip is still shown.
        /// </summary>
        /// <param name="type">The tooltip.</param>
        public static bool IsToolTipVisible(ToolTipType type)
        {
            return !ApplicationContext.Instance.HiddenToolTips.Contains(type);
        }

        /// <summary>
        /// Hides the tooltip from now on.
        /// </summary>
        /// <param name="type">The tooltip.</param>
        public static void HideToolTip(ToolTipType type)
        {
            HashSet<ToolTipType> hiddenToolTips = ApplicationContext.Instance.HiddenToolTips;
            if (hiddenToolTips.Add(type))
            {
                ApplicationContext.Instance.HiddenToolTips = hiddenToolTips;
            }
        }

        #endregion
    }
}
