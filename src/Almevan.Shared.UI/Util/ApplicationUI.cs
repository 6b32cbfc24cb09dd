namespace Almevan.Shared.UI.Util
{
    /// <summary>
    /// Layout measures shared by the views of the suite.
    /// </summary>
    public static class ApplicationUI
    {
        #region Constants

        /// <summary>
        /// Distance, in pixels, between the border of a panel and the control placed in it (the information
        /// boxes of the search-and-filter and gap analysis views).
        /// </summary>
        public const int BorderOffset = 10;

        #endregion
    }
}
