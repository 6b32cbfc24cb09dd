using Telerik.WinControls.UI;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Drop down list control that uses the values or text depending on configuration 
    /// </summary>
    public class CxDropDownListEditor : RadDropDownListEditor
    {

        /// <summary>
        /// Gets and sets the current value of the editor
        /// </summary>
        public override object Value
        {
            get
            {
                RadDropDownListElement element = EditorElement as RadDropDownListElement;
                if (element.SelectedItem != null)
                {
                    if (string.IsNullOrEmpty(element.ValueMember))
                    {
                        return element.SelectedItem.Text;
                    }
                    return element.SelectedItem.Value;
                }
                else
                {
                    return element.Text;
                }
                
            }
            set
            {
                base.Value = value;
            }
        }
    }
}
