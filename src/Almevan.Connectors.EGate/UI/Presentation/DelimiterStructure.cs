/*
 * Holds the six separator characters used to split delimited records, each one settable on its
 * own. The defaults are the usual HL7 v2 encoding characters: a carriage return ends a record,
 * then | for fields, ^ for components, ~ for repeats, \ for escape and & for subcomponents.
 */
namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class DelimiterStructure
    {
        /// <summary>
        /// Nothing here checks that the six characters differ from one another.
        /// </summary>
        private char _endOfRecordDelimiter = '\r';
        private char _fieldDelimiter = '|';
        private char _componentDelimiter = '^';
        private char _repeatDelimiter = '~';
        private char _escapeDelimiter = '\\';
        private char _subComponentDelimiter = '&';

        public char EndOfRecordDelimiter { get => _endOfRecordDelimiter; set => _endOfRecordDelimiter = value; }
        public char FieldDelimiter { get => _fieldDelimiter; set => _fieldDelimiter = value; }
        public char ComponentDelimiter { get => _componentDelimiter; set => _componentDelimiter = value; }
        public char RepeatDelimiter { get => _repeatDelimiter; set => _repeatDelimiter = value; }
        public char EscapeDelimiter { get => _escapeDelimiter; set => _escapeDelimiter = value; }
        public char SubComponentDelimiter { get => _subComponentDelimiter; set => _subComponentDelimiter = value; }
    }
}
