using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    /// <summary>
    /// A version of a library document on the library server: its name, version and the path of its content.
    /// </summary>
    public class DocumentVersion : IXmlSerializable
    {
        #region CONSTANTS

        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_VERSION = "Version";
        public const string XML_ATTRIBUTE_PATH = "Path";

        #endregion


        #region PROPERTIES

        public string Name { get; set; }

        public string Version { get; set; }

        public string Path { get; set; }

        #endregion


        #region METHODS

        public override string ToString()
        {
            return Name;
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
                bool isEmpty = reader.IsEmptyElement;
                Name = reader[XML_ATTRIBUTE_NAME];
                Version = reader[XML_ATTRIBUTE_VERSION];
                Path = reader[XML_ATTRIBUTE_PATH];
                reader.ReadStartElement();
                if (!isEmpty)
                {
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
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);
            writer.WriteAttributeString(XML_ATTRIBUTE_PATH, Path);
        }

        #endregion
    }
}
