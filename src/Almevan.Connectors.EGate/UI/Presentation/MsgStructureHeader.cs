/*
 * Holds header values of a message structure. MsgType and EventType are derived from MsgStructure
 * by splitting on underscores.
 */
namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class MsgStructureHeader
    {
        /// <summary>
        /// These defaults apply until a value is assigned, so a header that is never filled in
        /// still reports a version, the DELIMITED format option and HL7 delimiters.
        /// </summary>
        private string _version = "e*Gate 4.1.1";
        private string _formatOption = "DELIMITED";
        private char _repSeparator = ' ';
        private char _escape = '\\';
        private string _defaultDelimiters = "HL7";

        public string MsgStructure { get; set; }
        public string UserComment { get; set; }
        public string Version { get => _version; set => _version = value; }
        public string FormatOption { get => _formatOption; set => _formatOption = value; }
        public char RepSeparator { get => _repSeparator; set => _repSeparator = value; }
        public char Escape { get => _escape; set => _escape = value; }
        public string DefaultDelimiters { get => _defaultDelimiters; set => _defaultDelimiters = value; }

        /// <summary>
        /// "ADT_A01" gives "ADT"; a name without an underscore is returned whole; null or empty
        /// gives an empty string.
        /// </summary>
        public string MsgType
        {
            get
            {
                if (string.IsNullOrEmpty(MsgStructure))
                {
                    return string.Empty;
                }

                string[] msgStructureParts = MsgStructure.Split('_');
                return msgStructureParts[0];
            }
        }

        /// <summary>
        /// "ADT_A01_X" gives "A01", and anything after a second underscore is ignored; without an
        /// underscore the result is empty.
        /// </summary>
        public string EventType
        {
            get
            {
                if (!string.IsNullOrEmpty(MsgStructure))
                {
                    string[] msgStructureParts = MsgStructure.Split('_');
                    if (msgStructureParts.Length > 1)
                    {
                        return msgStructureParts[1];
                    }
                }

                return string.Empty;
            }
        }
    }
}
