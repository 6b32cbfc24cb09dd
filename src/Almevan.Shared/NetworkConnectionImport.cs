/*
 * Records which data-access connection a network connection was imported from, identified by a
 * Uid, and round-trips both as XML attributes. The copy constructor clones both strings and leaves
 * them null when given null.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    public class NetworkConnectionImport : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_DATA_ACCESS_CONNECTION_ID = "DataAccessConnectionId";
        public const string XML_ATTRIBUTE_UID = "Uid";

        public NetworkConnectionImport()
        {
        }

        public NetworkConnectionImport(NetworkConnectionImport copy)
        {
            if (copy != null)
            {
                DataAccessConnectionId = copy.DataAccessConnectionId;
                Uid = copy.Uid;
            }
        }

        public string DataAccessConnectionId { get; set; }
        public string Uid { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement moves the reader; an empty element has no end
                // tag, so ReadEndElement must not be called for it.
                bool isEmpty = reader.IsEmptyElement;

                // Attributes are read while the reader is still on the start element; after
                // ReadStartElement they are no longer reachable.
                DataAccessConnectionId = reader[XML_ATTRIBUTE_DATA_ACCESS_CONNECTION_ID];
                Uid = reader[XML_ATTRIBUTE_UID];

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Child elements are ignored, so extra content does not stop reading.
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Only attributes are written here; the surrounding element is opened and closed by
            // the caller.
            writer.WriteAttributeString(XML_ATTRIBUTE_DATA_ACCESS_CONNECTION_ID, DataAccessConnectionId);
            writer.WriteAttributeString(XML_ATTRIBUTE_UID, Uid);
        }
    }
}
