using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.Rhapsody.Entity.SSD
{
    /// <summary>
    /// Models one validation error setting (an error and what to do with it) of the message set of the SSD.
    /// </summary>
    public class ValidationError : IXmlSerializable
    {
        private const string XML_ATTRIBUTE_NAME = "Name";
        private const string XML_ATTRIBUTE_ACTION = "Action";

        public string Name { get; set; }

        public string Action { get; set; }

        #region ImplementationOfIXmlSerializable
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            throw new System.NotSupportedException();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_ACTION, Action);
        }
        #endregion
    }
}
