/*
 * Maps a white-space restriction to and from an XML element whose Value attribute names a
 * RestrictionWhiteSpaceType member, next to the shared attributes handled by the Restriction base.
 * ReadXml parses the attribute, skips any child elements and consumes the end tag; WriteXml writes
 * the member's name back as text.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml
{
    public class RestrictionWhiteSpace : Restriction, IXmlSerializable
    {
        public const string XML_ATTRIBUTE_VALUE = "Value";

        #region Constructors

        public RestrictionWhiteSpace()
        {
        }

        public RestrictionWhiteSpace(string baseName) : base(baseName)
        { 
        }

        public RestrictionWhiteSpace(RestrictionWhiteSpace copy) : base (copy)
        {
            if (copy != null)
            {
                Value = copy.Value;
            }
        }

        #endregion

        #region Properties

        public override RestrictionType Type => RestrictionType.WhiteSpace;

        /// <summary>
        /// A new instance holds the enum's zero value, which need not be the Collapse fallback that
        /// ReadXml passes.
        /// </summary>
        public RestrictionWhiteSpaceType Value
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
                // Collapse is passed to EnumUtil.TryParse as its fallback argument.
                Value = EnumUtil.TryParse(reader[XML_ATTRIBUTE_VALUE], RestrictionWhiteSpaceType.Collapse);

                // Go to content
                reader.ReadStartElement();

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
            // The enum's ToString writes the member name, the form ReadXml parses back.
            writer.WriteAttributeString(XML_ATTRIBUTE_VALUE, Value.ToString());
        }

        #endregion
    }
}
