using Telerik.WinControls.UI;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Programatically configured Stack View with items position to the left.
    /// </summary>
    public class CxStackControl : CxPageView
    {
        private RadPageViewStackElement StackElement
        {
            get { return (RadPageViewStackElement) ViewElement; }
        }


        /// <summary>
        /// Construct an instance of the Stack View control.
        /// </summary>
        public CxStackControl() : base(PageViewMode.Stack)
        {
            this.StackElement.SuspendLayout(true);

            this.StackElement.StackPosition = StackViewPosition.Left;
            StackElement.ItemSelectionMode = StackViewItemSelectionMode.ContentAfterSelected;
            StackElement.ItemSpacing = 3;
            this.StackElement.Header.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;

            this.StackElement.ResumeLayout(true, false);
            
        }
    }
}
