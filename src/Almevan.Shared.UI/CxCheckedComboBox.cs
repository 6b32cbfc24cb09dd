using Telerik.WinControls.UI;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Checked combo box form inherited to apply AlmevanTheme
    /// </summary>
    public class CxCheckedComboBox : RadCheckedDropDownList
    {
        /// <summary>
        /// Construct an instance of the combo box 
        /// </summary>
        public CxCheckedComboBox() : base()
        {
            ThemeName = "AlmevanTheme";
            ThemeClassName = "Telerik.WinControls.UI.RadCheckedDropDownList";
        }
    }
}
