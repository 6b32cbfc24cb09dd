/*
 * Serializes a vocabulary restriction value through IXmlSerializable as Value and optional
 * DisplayName attributes. Reading takes both attributes from the start tag and discards any child
 * elements. Writing emits attributes only, because the serializer writes the enclosing element
 * itself.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.Xml {
    public class VocabularyRestrictionValue : IXmlSerializable {

        #region "Config"

        public const string XML_ATTRIBUTE_VALUE = "Value";
        public const string XML_ATTRIBUTE_DISPLAY_NAME = "DisplayName";

        #endregion

        #region "Constructors"

        public VocabularyRestrictionValue() { }

        public VocabularyRestrictionValue(string value) {
            Value = value;
        }

        /// <summary>
        /// A null copy leaves both properties null instead of throwing.
        /// </summary>
        public VocabularyRestrictionValue(VocabularyRestrictionValue copy) {
            if (copy != null) {
                Value = copy.Value;
                DisplayName = copy.DisplayName;
            }
        }

        #endregion

        #region "Properties"

        public string Value { get; set; }

        public string DisplayName { get; set; }

        #endregion

        #region "IXmlSerializable implementation"

        public XmlSchema GetSchema() {
            // IXmlSerializable expects null here.
            return null;
        }

        public void ReadXml(XmlReader reader) {
            if (reader.MoveToContent() == XmlNodeType.Element) {
                // Saved before ReadStartElement, because a self-closing element has no end tag to
                // read.
                bool isEmptyElement = reader.IsEmptyElement;

                Value = reader[XML_ATTRIBUTE_VALUE];
                DisplayName = reader[XML_ATTRIBUTE_DISPLAY_NAME];

                reader.ReadStartElement();

                if (!isEmptyElement) {
                    while (reader.MoveToContent() == XmlNodeType.Element) {
                        // Child elements hold nothing this type keeps, so each is skipped whole.
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer) {
            writer.WriteAttributeString(XML_ATTRIBUTE_VALUE, Value);

            // DisplayName is omitted when null or empty, so an empty display name reads back as
            // null.
            if (!string.IsNullOrEmpty(DisplayName)) {
                writer.WriteAttributeString(XML_ATTRIBUTE_DISPLAY_NAME, DisplayName);
            }
        }

        #endregion

    }

}
