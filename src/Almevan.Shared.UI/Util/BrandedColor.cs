using System.Drawing;

namespace Almevan.Shared.UI.Util
{
    /// <summary>
    /// Colors of the suite's branding, used by the controls for text, grids, links and highlights.
    /// </summary>
    public static class BrandedColor
    {
        #region Properties

        /// <summary>
        /// Clear blue used to highlight a compared path.
        /// </summary>
        public static Color ClearBlue
        {
            get { return Color.FromArgb(204, 228, 247); }
        }

        /// <summary>
        /// Border of the framed controls.
        /// </summary>
        public static Color Control_BorderColor
        {
            get { return Color.FromArgb(171, 173, 179); }
        }

        /// <summary>
        /// Text of a disabled element.
        /// </summary>
        public static Color Element_Disabled
        {
            get { return Color.FromArgb(160, 160, 160); }
        }

        /// <summary>
        /// Text of an enabled element.
        /// </summary>
        public static Color Element_Enabled
        {
            get { return Color.FromArgb(0, 0, 0); }
        }

        /// <summary>
        /// Text of a highlighted element.
        /// </summary>
        public static Color Element_Highlighted
        {
            get { return Color.FromArgb(0, 102, 204); }
        }

        /// <summary>
        /// Background of a skipped element.
        /// </summary>
        public static Color Element_Skipped
        {
            get { return Color.FromArgb(230, 230, 230); }
        }

        /// <summary>
        /// Gray of the separators.
        /// </summary>
        public static Color Gray
        {
            get { return Color.FromArgb(128, 128, 128); }
        }

        /// <summary>
        /// Green of a succeeded state.
        /// </summary>
        public static Color Green
        {
            get { return Color.FromArgb(0, 153, 0); }
        }

        /// <summary>
        /// Text of a selected read-only grid row.
        /// </summary>
        public static Color Grid_ReadOnly_Selected_ForeColor
        {
            get { return Color.FromArgb(255, 255, 255); }
        }

        /// <summary>
        /// Text of an unselected read-only grid row.
        /// </summary>
        public static Color Grid_ReadOnly_Unselected_ForeColor
        {
            get { return Color.FromArgb(128, 128, 128); }
        }

        /// <summary>
        /// Text of a selected grid row.
        /// </summary>
        public static Color Grid_Selected_ForeColor
        {
            get { return Color.FromArgb(255, 255, 255); }
        }

        /// <summary>
        /// Text of an unselected grid row.
        /// </summary>
        public static Color Grid_Unselected_ForeColor
        {
            get { return Color.FromArgb(0, 0, 0); }
        }

        /// <summary>
        /// Background of a selected label.
        /// </summary>
        public static Color Label_Selected_BackColor
        {
            get { return Color.FromArgb(0, 120, 215); }
        }

        /// <summary>
        /// Text of a selected label.
        /// </summary>
        public static Color Label_Selected_ForeColor
        {
            get { return Color.FromArgb(255, 255, 255); }
        }

        /// <summary>
        /// Light blue of the visited links.
        /// </summary>
        public static Color LightBlue
        {
            get { return Color.FromArgb(102, 153, 204); }
        }

        /// <summary>
        /// Light gray of the disabled links.
        /// </summary>
        public static Color LightGray
        {
            get { return Color.FromArgb(211, 211, 211); }
        }

        /// <summary>
        /// Light red used to highlight a difference.
        /// </summary>
        public static Color LightRed
        {
            get { return Color.FromArgb(255, 204, 204); }
        }

        /// <summary>
        /// Blue of the links.
        /// </summary>
        public static Color LinkBlue
        {
            get { return Color.FromArgb(0, 102, 204); }
        }

        /// <summary>
        /// Gray of the inactive links.
        /// </summary>
        public static Color LinkGray
        {
            get { return Color.FromArgb(105, 105, 105); }
        }

        /// <summary>
        /// Medium gray of the drawn shapes.
        /// </summary>
        public static Color MediumGray
        {
            get { return Color.FromArgb(169, 169, 169); }
        }

        /// <summary>
        /// Background of a hovered menu item.
        /// </summary>
        public static Color MenuItem_Hover_Color
        {
            get { return Color.FromArgb(229, 243, 255); }
        }

        /// <summary>
        /// Olive green of the active links.
        /// </summary>
        public static Color OliveGreen
        {
            get { return Color.FromArgb(85, 107, 47); }
        }

        /// <summary>
        /// Special text of the current progress step description.
        /// </summary>
        public static Color ProgressTrackerItemDescription_Current_Special1_ForeColor
        {
            get { return Color.FromArgb(0, 102, 204); }
        }

        /// <summary>
        /// Text of a progress step description.
        /// </summary>
        public static Color ProgressTrackerItemDescription_Default_Normal_ForeColor
        {
            get { return Color.FromArgb(105, 105, 105); }
        }

        /// <summary>
        /// Special text of a progress step description.
        /// </summary>
        public static Color ProgressTrackerItemDescription_Default_Special1_ForeColor
        {
            get { return Color.FromArgb(0, 102, 204); }
        }

        /// <summary>
        /// Background of the current progress step.
        /// </summary>
        public static Color ProgressTrackerItem_Current_BackColor
        {
            get { return Color.FromArgb(229, 243, 255); }
        }

        /// <summary>
        /// Text of the current progress step.
        /// </summary>
        public static Color ProgressTrackerItem_Current_ForeColor
        {
            get { return Color.FromArgb(0, 0, 0); }
        }

        /// <summary>
        /// Background of a progress step.
        /// </summary>
        public static Color ProgressTrackerItem_Default_BackColor
        {
            get { return Color.FromArgb(255, 255, 255); }
        }

        /// <summary>
        /// Text of a progress step.
        /// </summary>
        public static Color ProgressTrackerItem_Default_ForeColor
        {
            get { return Color.FromArgb(64, 64, 64); }
        }

        /// <summary>
        /// Text of a progress step not started yet.
        /// </summary>
        public static Color ProgressTrackerItem_NotStarted_ForeColor
        {
            get { return Color.FromArgb(160, 160, 160); }
        }

        /// <summary>
        /// Text of a news feed description.
        /// </summary>
        public static Color RSSFeed_DescriptionColor
        {
            get { return Color.FromArgb(64, 64, 64); }
        }

        /// <summary>
        /// Link of a news feed entry.
        /// </summary>
        public static Color RSSFeed_LinkColor
        {
            get { return Color.FromArgb(0, 102, 204); }
        }

        /// <summary>
        /// Red of an error or a failed state.
        /// </summary>
        public static Color Red
        {
            get { return Color.FromArgb(204, 0, 0); }
        }

        /// <summary>
        /// Background of an enabled text box.
        /// </summary>
        public static Color TextBox_Enabled_BackColor
        {
            get { return Color.FromArgb(255, 255, 255); }
        }

        /// <summary>
        /// Background of a focused text box.
        /// </summary>
        public static Color TextBox_Focused_BackColor
        {
            get { return Color.FromArgb(255, 255, 225); }
        }

        /// <summary>
        /// Background of highlighted text.
        /// </summary>
        public static Color Text_Highlighted_BackColor
        {
            get { return Color.FromArgb(255, 255, 0); }
        }

        /// <summary>
        /// Highlighted text.
        /// </summary>
        public static Color Text_Highlighted_ForeColor
        {
            get { return Color.FromArgb(0, 0, 0); }
        }

        /// <summary>
        /// Background of normal text.
        /// </summary>
        public static Color Text_Normal_BackColor
        {
            get { return Color.FromArgb(255, 255, 255); }
        }

        /// <summary>
        /// Normal text.
        /// </summary>
        public static Color Text_Normal_ForeColor
        {
            get { return Color.FromArgb(0, 0, 0); }
        }

        /// <summary>
        /// Text that is not a special part.
        /// </summary>
        public static Color Text_Not_Special_ForeColor
        {
            get { return Color.FromArgb(0, 0, 0); }
        }

        /// <summary>
        /// Background of selected text.
        /// </summary>
        public static Color Text_Selected_BackColor
        {
            get { return Color.FromArgb(51, 153, 255); }
        }

        /// <summary>
        /// Selected text.
        /// </summary>
        public static Color Text_Selected_ForeColor
        {
            get { return Color.FromArgb(255, 255, 255); }
        }

        /// <summary>
        /// Background of the first kind of special text.
        /// </summary>
        public static Color Text_Special1_BackColor
        {
            get { return Color.FromArgb(255, 255, 255); }
        }

        /// <summary>
        /// First kind of special text (e.g. field delimiters).
        /// </summary>
        public static Color Text_Special1_ForeColor
        {
            get { return Color.FromArgb(0, 0, 255); }
        }

        /// <summary>
        /// Background of the second kind of special text.
        /// </summary>
        public static Color Text_Special2_BackColor
        {
            get { return Color.FromArgb(255, 255, 255); }
        }

        /// <summary>
        /// Second kind of special text (e.g. component delimiters).
        /// </summary>
        public static Color Text_Special2_ForeColor
        {
            get { return Color.FromArgb(163, 21, 21); }
        }

        /// <summary>
        /// Background of the third kind of special text.
        /// </summary>
        public static Color Text_Special3_BackColor
        {
            get { return Color.FromArgb(255, 255, 255); }
        }

        /// <summary>
        /// Third kind of special text (e.g. sub-component delimiters).
        /// </summary>
        public static Color Text_Special3_ForeColor
        {
            get { return Color.FromArgb(0, 128, 0); }
        }

        /// <summary>
        /// Background of underlined text.
        /// </summary>
        public static Color Text_Underlined_BackColor
        {
            get { return Color.FromArgb(255, 255, 255); }
        }

        /// <summary>
        /// Underlined text.
        /// </summary>
        public static Color Text_Underlined_ForeColor
        {
            get { return Color.FromArgb(0, 102, 204); }
        }

        /// <summary>
        /// Background of a highlighted top menu item.
        /// </summary>
        public static Color TopMenuItem_HighLighted_BackColor
        {
            get { return Color.FromArgb(204, 228, 247); }
        }

        #endregion Properties
    }
}
