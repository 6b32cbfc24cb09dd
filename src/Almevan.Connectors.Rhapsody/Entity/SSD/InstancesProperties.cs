using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.Rhapsody.Entity.SSD
{
    public class InstancesProperties : IXmlSerializable
    {
        private const string XML_ATTRIBUTE_FIELD = "Field";
        private const string XML_ATTRIBUTE_HIDDEN = "Hidden";
        private const string XML_ATTRIBUTE_REQUIRED = "Required";
        private const string XML_ATTRIBUTE_DEFAULT = "Default";
        private const string XML_ATTRIBUTE_VALIDATION_TABLE = "ValidationTable";

        public string Field { get; set; }

        public string Hidden { get; set; }

        public string Required { get; set; }

        public string Default { get; set; }

        public string ValidationTable { get; set; }

        #region ImplementationOfIXmlSerializable
        public XmlSchema GetSchema()
        {
            //Returns null. XmlSchema provides an XML representation of the object. Because this is used for XML Web Services backward compatibility, and all objects used by the XML Web Services model must implement IXmlSerializable, the class is required to structure its XML according to built-in structures that that model excpects. For more information, see XML Schema Part 1 and XML Schema Part 1.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (XmlNodeType.Element != reader.MoveToContent())
            {
                return;
            }

            var isEmpty = reader.IsEmptyElement;

            Field = reader[XML_ATTRIBUTE_FIELD];
            Hidden = reader[XML_ATTRIBUTE_HIDDEN];
            Required = reader[XML_ATTRIBUTE_REQUIRED];
            Default = reader[XML_ATTRIBUTE_DEFAULT];
            ValidationTable = reader[XML_ATTRIBUTE_VALIDATION_TABLE];

            reader.ReadStartElement();

            if (!isEmpty)
            {
                while (XmlNodeType.Element == reader.MoveToContent())
                {
                    reader.Skip();
                }
                reader.ReadEndElement();
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_FIELD, Field);
            writer.WriteAttributeString(XML_ATTRIBUTE_HIDDEN, Hidden);
            writer.WriteAttributeString(XML_ATTRIBUTE_REQUIRED, Required);
            writer.WriteAttributeString(XML_ATTRIBUTE_DEFAULT, Default);
            writer.WriteAttributeString(XML_ATTRIBUTE_VALIDATION_TABLE, ValidationTable);
        }
        #endregion
    }
}
