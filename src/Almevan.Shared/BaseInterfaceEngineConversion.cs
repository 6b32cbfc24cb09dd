/*
 * Carries a Type string through custom XML serialization, stamping each written element with a
 * Version attribute and a Type attribute.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    public class BaseInterfaceEngineConversion : IXmlSerializable
    {
        public const string VERSION = "2.6";

        public const string XML_ATTRIBUTE_VERSION = "Version";
        public const string XML_ATTRIBUTE_TYPE = "Type";
        
        public string Type { get; set; }

        public virtual XmlSchema GetSchema()
        {
            return null;
        }

        public virtual void ReadXml(XmlReader reader)
        {
            string version = reader[XML_ATTRIBUTE_VERSION];
            Type = reader[XML_ATTRIBUTE_TYPE];
        }

        public virtual void WriteXml(XmlWriter writer)
        {
            // The version written is always the VERSION constant, whatever was read; overriding
            // classes can call this base and add their own attributes.
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, VERSION);
            writer.WriteAttributeString(XML_ATTRIBUTE_TYPE, Type);
        }
    }
}
