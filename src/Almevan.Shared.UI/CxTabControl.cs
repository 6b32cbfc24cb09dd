using Telerik.WinControls.UI;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Programatically configured Strip View with scroll and item list buttons.
    /// </summary>
    public class CxTabControl : CxPageView
    {
        private RadPageViewStripElement StripElement
        {
            get { return (RadPageViewStripElement)ViewElement; }
        }
        /// <summary>
        /// Construct an instance of the Tab View control.
        /// </summary>
        public CxTabControl() : base(PageViewMode.Strip)
        {
            this.StripElement.SuspendLayout(true);

            this.StripElement.StripButtons = Telerik.WinControls.UI.StripViewButtons.LeftScroll | Telerik.WinControls.UI.StripViewButtons.RightScroll | Telerik.WinControls.UI.StripViewButtons.ItemList;
            this.StripElement.ResumeLayout(true, false);

        }
    }
}
