/*
 * Holds one separator definition as eight string attributes and writes them onto an element the
 * caller has opened. WriteXml emits them in the fixed order below, and that order is the attribute
 * order in the output. GetSchema returns null, as it does for the other serializable entities
 * here.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.Rhapsody.Entity.SSD
{
    public partial class Separator : IXmlSerializable
    {
        /// <summary>
        /// Each constant is the XML attribute name for the property of the same meaning; the
        /// attribute written for MultipleValues is "MultipleValues".
        /// </summary>
        private const string XML_ATTRIBUTE_SEPARATOR_NAME = "SeparatorName";
        private const string XML_ATTRIBUTE_VALUE = "Value";
        private const string XML_ATTRIBUTE_REPLACEMENT = "Replacement";
        private const string XML_ATTRIBUTE_TYPE = "Type";
        private const string XML_ATTRIBUTE_USAGE = "Usage";
        private const string XML_ATTRIBUTE_FIELD_PATH = "FieldPath";
        private const string XML_ATTRIBUTE_POS = "Pos";
        private const string XML_ATTRIBUTE_MULTIPLE_VALUE = "MultipleValues";

        public string SeparatorName { get; set; }
        public string Value { get; set; }
        public string Replacement { get; set; }
        public string Type { get; set; }
        public string Usage { get; set; }
        public string FieldPath { get; set; }
        public string Pos { get; set; }
        public string MultipleValues { get; set; }

        #region IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Writes attributes only, with no child elements. Every property becomes one attribute,
        /// from SeparatorName through MultipleValues.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_SEPARATOR_NAME, SeparatorName);
            writer.WriteAttributeString(XML_ATTRIBUTE_VALUE, Value);
            writer.WriteAttributeString(XML_ATTRIBUTE_REPLACEMENT, Replacement);
            writer.WriteAttributeString(XML_ATTRIBUTE_TYPE, Type);
            writer.WriteAttributeString(XML_ATTRIBUTE_USAGE, Usage);
            writer.WriteAttributeString(XML_ATTRIBUTE_FIELD_PATH, FieldPath);
            writer.WriteAttributeString(XML_ATTRIBUTE_POS, Pos);
            writer.WriteAttributeString(XML_ATTRIBUTE_MULTIPLE_VALUE, MultipleValues);
        }

        #endregion
    }
}
