/*
 * Carries the settings for a custom template editor: the current type and template id, the
 * available control types, table id pairs, title, message, and whether every template is managed.
 * It has no behaviour of its own.
 */
using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation
{
    public class CustomTemplateModel
    {
        public CustomTemplateModel()
        {
        }

        public string CurrentCustomType { get; set; }
        public List<PossibleCustomControlType> AllCustomControlTypes { get; set; }
        public CustomTemplateType CustomTemplateType { get; set; }
        public string CurrentTemplateId { get; set; }
        public List<KeyValuePair<string, string>> TableIds { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        public bool ManageAllTemplates { get; set; }
    }
}
