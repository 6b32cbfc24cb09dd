/*
 * Holds what an element-creation dialog returns: how it closed, plus the entered name, type and
 * inheritance.
 */
using System.Windows.Forms;

namespace Almevan.Shared.Xml.UI.Presentation
{
    public class CreateElementDialogResult
    {
        public DialogResult DialogResult { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public InheritanceType InheritanceType { get; set; }
    }
}
