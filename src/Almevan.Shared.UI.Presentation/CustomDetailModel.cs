/*
 * Gathers what a custom detail view needs: control values, the control itself, the table library,
 * template and type identifiers, the available control types, table id pairs, and editor title and
 * message text.
 */
using Almevan.Shared.Table;
using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation
{
    public class CustomDetailModel
    {
        public CustomDetailModel()
        {
            // Details start out read-only, so a caller must clear this flag before editing is
            // allowed. Every other property stays null or default until it is assigned.
            IsReadOnly = true;
        }

        public bool IsReadOnly { get; set; }
        public CustomControlValues CustomControlValues { get; set; }
        public CustomControl CustomControl { get; set; }
        public TableLibrary TableLibrary { get; set; }
        public CustomTemplateType CustomTemplateType { get; set; }
        public string CurrentTemplateId { get; set; }
        public string CurrentCustomType { get; set; }
        public List<PossibleCustomControlType> AllCustomControlTypes { get; set; }
        public List<KeyValuePair<string, string>> TableIds { get; set; }
        public string CustomTemplateEditorTitle { get; set; }
        public string CustomTemplateEditorMessage { get; set; }
    }
}
