// Stands in for Telerik WinControls (no registry serves it): the texts of RadGridView (menus, messages).
using Telerik.WinControls.Localization;

namespace Telerik.WinControls.UI.Localization
{
    /// <summary>
    /// Gives RadGridView its texts; subclasses replace some.
    /// </summary>
    public class RadGridLocalizationProvider : LocalizationProvider<RadGridLocalizationProvider>
    {
        public override string GetLocalizedString(string id)
        {
            switch (id)
            {
                case RadGridStringId.SortAscendingMenuItem:
                    return "Sort Ascending";
                case RadGridStringId.SortDescendingMenuItem:
                    return "Sort Descending";
                case RadGridStringId.ClearSortingMenuItem:
                    return "Clear Sorting";
                case RadGridStringId.HideMenuItem:
                    return "Hide Column";
                case RadGridStringId.ColumnChooserMenuItem:
                    return "Column Chooser";
                case RadGridStringId.BestFitMenuItem:
                    return "Best Fit";
                case RadGridStringId.CopyMenuItem:
                    return "Copy";
                case RadGridStringId.NoDataText:
                    return "No data to display";
                // Any id other than these eight comes back as the id itself. Telerik's provider
                // holds texts for many more ids, such as its filtering and grouping menu items.
                default:
                    return id;
            }
        }
    }

    /// <summary>
    /// The ids of RadGridView's texts.
    /// </summary>
    public static class RadGridStringId
    {
        public const string SortAscendingMenuItem = "SortAscendingMenuItem";
        public const string SortDescendingMenuItem = "SortDescendingMenuItem";
        public const string ClearSortingMenuItem = "ClearSortingMenuItem";
        public const string HideMenuItem = "HideMenuItem";
        public const string ColumnChooserMenuItem = "ColumnChooserMenuItem";
        public const string BestFitMenuItem = "BestFitMenuItem";
        public const string CopyMenuItem = "CopyMenuItem";
        public const string NoDataText = "NoDataText";
    }
}
