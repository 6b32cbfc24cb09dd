namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Common actions available on a view
    /// </summary>
    public enum CommonActionType
    {
        Change = 0,
        Edit = 1,
        /// <summary>
        /// Same action as <see cref="Edit"/>
        /// </summary>
        EDIT = Edit,
        BrowseFolder = 2,
        Refresh = 3,
        Add = 4,
        Import = 5,
        Browse = 6,
        /// <summary>
        /// Same action as <see cref="Browse"/>
        /// </summary>
        Browsing = Browse,
        /// <summary>
        /// Same action as <see cref="Browse"/>
        /// </summary>
        BROWSE = Browse,
        Save = 7,
        MoreNavigation = 8,
        Images = 9,
        Find = 10,
        MoreHorizontal = 11,
        BrowseMin = 12,
        Icon = 13,
    }
}
