/*
 * Carries the type names and type-field visibility for an element-creation dialog.
 */
using System.Collections.Generic;

namespace Almevan.Shared.Xml.UI.Presentation
{
    public class CreateElementDialogArgs
    {
        public List<string> Types { get; set; }
        public bool IsTypeVisible { get; set; }
    }
}
