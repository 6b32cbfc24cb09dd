/*
 * Bottom tabs of the message editor, typed by its SelectedTabBottom property, with Description
 * attributes holding their display text.
 */
using System.ComponentModel;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public enum TabMessageEditorBottom
    {
        [Description("Validation")]
        Validation,
        [Description("Data Filtering")]
        DataFilter,
        [Description("Data Order")]
        DataOrder           
    }
}
