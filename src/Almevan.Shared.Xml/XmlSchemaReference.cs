/*
 * Pairs a schema's path with its loaded XmlSchema object; both are plain settable properties with
 * no checks.
 */
using System.Xml.Schema;

namespace Almevan.Shared.Xml
{
    public class XmlSchemaReference 
    {
        public XmlSchemaReference() { }

        public XmlSchemaReference(string path, XmlSchema xmlSchema) {
            Path = path;
            XmlSchema = xmlSchema;
        }

        public string Path { get; set; }

        public XmlSchema XmlSchema { get; set; }
    }
}
