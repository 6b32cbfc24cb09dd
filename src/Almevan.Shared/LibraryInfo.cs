/*
 * Holds a library's path and display name and round-trips them as two attributes of one XML
 * element through IXmlSerializable, with no schema. ReadXml takes both attributes and then
 * consumes the whole element. WriteXml writes only the attributes and leaves the enclosing element
 * to the caller. ToString gives the display name.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    /// <summary>
    /// A library of the library server: its path and display name.
    /// </summary>
    public class LibraryInfo : IXmlSerializable
    {
        #region CONSTANTS

        public const string XML_ATTRIBUTE_PATH = "Path";
        public const string XML_ATTRIBUTE_DISPLAY_NAME = "DisplayName";

        #endregion


        #region PROPERTIES

        public string Path { get; set; }

        public string DisplayName { get; set; }

        #endregion


        #region METHODS

        public override string ToString()
        {
            return DisplayName;
        }

        #endregion


        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // This must be captured before ReadStartElement, because an empty element has no
                // end tag and ReadEndElement would then fail.
                bool isEmpty = reader.IsEmptyElement;
                // The attributes are read while the reader is still on the start tag; a missing
                // attribute leaves the property null.
                Path = reader[XML_ATTRIBUTE_PATH];
                DisplayName = reader[XML_ATTRIBUTE_DISPLAY_NAME];
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    // Any child elements are skipped, so that the reader stands on the end tag
                    // before ReadEndElement.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_PATH, Path);
            writer.WriteAttributeString(XML_ATTRIBUTE_DISPLAY_NAME, DisplayName);
        }

        #endregion
    }
}
