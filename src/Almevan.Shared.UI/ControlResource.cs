namespace Almevan.Shared.UI
{
    /// <summary>
    /// Values shared by the suite's Telerik based controls.
    /// </summary>
    public static class ControlResource
    {
        /// <summary>
        /// Name of the theme of the suite's Telerik controls (the one <see cref="CxTreeView"/> uses).
        /// </summary>
        public const string ThemeName = "AlmevanTheme";
    }
}
