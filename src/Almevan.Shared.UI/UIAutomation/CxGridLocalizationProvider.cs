using Telerik.WinControls.UI.Localization;

namespace Almevan.Shared.UI.UIAutomation
{
    /// <summary>
    /// Texts of the suite's grids (menus, messages), set as the grids' localization provider by <see cref="CxGridView"/>.
    /// </summary>
    public class CxGridLocalizationProvider : RadGridLocalizationProvider
    {
    }
}
