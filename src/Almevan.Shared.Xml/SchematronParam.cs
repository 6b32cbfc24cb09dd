using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.Xml
{
    /// <summary>
    /// This class implements a schematron param
    /// </summary>
    public class SchematronParam : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_VALUE = "Value";

        /// <summary>
        /// Constructor
        /// </summary>
        public SchematronParam()
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="copy">Instance to copy</param>
        public SchematronParam(SchematronParam copy)
        {
            if (copy != null)
            {
                Name = copy.Name;
                Value = copy.Value;
            }
        }

        /// <summary>
        /// Get or Set the Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Get or Set the Value
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Get the normalized Value i.e. if Value contains '*:', it's replaced by 'xsi:'
        /// </summary>
        /// <returns>Normalized value</returns>
        public string GetNormalizedValue()
        {
            if (!String.IsNullOrEmpty(Value))
            {
                return Value.Replace("*:", "xsi:");
            }
            else
            {
                return String.Empty;
            }
        }

        #region IXmlSerializable
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            if (reader.MoveToContent() != System.Xml.XmlNodeType.Element)
            {
                return;
            }

            bool isEmptyElement = reader.IsEmptyElement;

            // Reader xml attribute
            Name = reader[XML_ATTRIBUTE_NAME];
            Value = reader[XML_ATTRIBUTE_VALUE];

            reader.ReadStartElement();

            if (isEmptyElement)
            {
                return;
            }
            for (; reader.MoveToContent() == System.Xml.XmlNodeType.Element;)
            {
                reader.Skip();
            }
            reader.ReadEndElement();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_VALUE, Value);
        }
        #endregion
    }
}
