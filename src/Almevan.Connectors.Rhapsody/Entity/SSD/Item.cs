using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.Rhapsody.Entity.SSD
{
    public class Item : IXmlSerializable
    {
        private const string XML_ATTRIBUTE_NAME = "Name";
        private const string XML_ATTRIBUTE_COMMENTS = "Comments";

        public string Name { get; set; }

        public string Comments { get; set; }

        #region ImplementationOfIXmlSerializable
        public XmlSchema GetSchema()
        {
            //Returns null. XmlSchema provides an XML representation of the object. Because this is used for XML Web Services backward compatibility, and all objects used by the XML Web Services model must implement IXmlSerializable, the class is required to structure its XML according to built-in structures that that model excpects. For more information, see XML Schema Part 1 and XML Schema Part 1.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            throw new System.NotSupportedException();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_COMMENTS, Comments);
        }
        #endregion
    }
}
