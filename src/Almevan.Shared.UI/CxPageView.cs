using Telerik.WinControls.UI;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Page view form inherited to apply AlmevanTheme
    /// </summary>

    public class CxPageView : RadPageView
    {
        /// <summary>
        /// default constructor to set theme of the page view
        /// </summary>
        protected CxPageView()
            : base()
        {
          ThemeName = "AlmevanTheme";
          ThemeClassName = "Telerik.WinControls.UI.RadPageView";
        }

        /// <summary>
        /// Parameterized constructor to apply Theme with  to view mode passed in constructor
        /// </summary>
        /// <param name="viewMode">View mode of the page view</param>
         protected CxPageView(PageViewMode viewMode)
            : this()
        {
            ViewMode = viewMode;
        }
    }
}
