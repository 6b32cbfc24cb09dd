/*
 * Carries parse state as plain settable flags: a start and end flag for each section (header,
 * delimiters, global template references, local template definitions and structure definition),
 * one flag per delimiter kind, and the element currently being read. Nothing here enforces an
 * order between flags.
 */
namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class MsgStructReaderContext
    {
        public bool MsgStructureHeaderStart { get; set; }
        public bool MsgStructureHeaderEnd { get; set; }

        public bool DelimiterStructureStart { get; set; }
        public bool DelimiterStructureEnd { get; set; }

        public bool GlobalTemplateReferenceStart { get; set; }
        public bool GlobalTemplateReferenceEnd { get; set; }

        public bool LocalTemplateDefinitionStart { get; set; }
        public bool LocalTemplateDefinitionEnd { get; set; }

        public bool MsgStructureDefinitionStart { get; set; }
        public bool MsgStructureDefinitionEnd { get; set; }

        public bool EndOfRecordDelimiter { get; set; }
        public bool FieldDelimiter { get; set; }
        public bool RepeatDelimiter { get; set; }
        public bool ComponentDelimiter { get; set; }
        public bool SubComponentDelimiter { get; set; }
        /// <summary>
        /// Null until assigned; it holds whichever element the caller last stored.
        /// </summary>
        public MsgStructDefinitionElement CurrentMsgStructElement { get; set; }
    }
}
