/*
 * Describes one part of a message string: its part type and, when given, the de-identification
 * field that applies to it.
 */
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml.UI.Presentation.Entity {
    public class MessageSpecialPart {
        /// <summary>
        /// The parameterless form sets Normal, and the field stays null unless the two-argument
        /// constructor sets it.
        /// </summary>
        public MessageSpecialPart() {
            this.PartType = StringPartType.Normal;
        }
        public MessageSpecialPart(StringPartType partType) {
            this.PartType = partType;
        }
        public MessageSpecialPart(StringPartType partType, DeIdentificationField deIdentificationField) {
            this.PartType = partType;
            this.DeIdentificationField = deIdentificationField;
        }

        #region Getter/Setter Methods
        public StringPartType PartType { get; set; }

        public DeIdentificationField DeIdentificationField { get; set; }
        #endregion
    }
}
