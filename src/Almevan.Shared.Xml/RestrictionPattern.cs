/*
 * Maps a pattern restriction to and from an XML element carrying a single Value attribute,
 * alongside the shared attributes handled by the Restriction base. ReadXml reads the attributes,
 * then steps into the element, skips any child elements and consumes the end tag; WriteXml emits
 * only attributes inside an element the caller opens.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.Xml
{
    public class RestrictionPattern : Restriction, IXmlSerializable
    {
        public const string XML_ATTRIBUTE_VALUE = "Value";

        #region Constructors

        public RestrictionPattern()
        {
        }

        public RestrictionPattern(string baseName) : base(baseName)
        { 
        }

        public RestrictionPattern(RestrictionPattern copy) : base(copy)
        {
            if (copy != null)
            {
                Value = copy.Value;
            }
        }

        #endregion

        #region Properties

        public override RestrictionType Type => RestrictionType.Pattern;

        public string Value
        {
            get;
            set;
        }

        #endregion

        #region IXmlSerializable Members

        public override void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                // Read attributes
                ReadXmlAttribute(reader);
                // Taken as-is with no parsing; a missing attribute yields null and an empty one
                // yields an empty string.
                Value = reader[XML_ATTRIBUTE_VALUE];

                // Go to content
                reader.ReadStartElement();

                // An empty element was fully consumed by ReadStartElement, so reading an end tag
                // here would reach the parent's end tag.
                if (!isEmptyElement)
                {
                    // Read elements
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Skip element
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            // Write attributes
            WriteXmlAttribute(writer);
            writer.WriteAttributeString(XML_ATTRIBUTE_VALUE, Value);
        }

        #endregion
    }
}
