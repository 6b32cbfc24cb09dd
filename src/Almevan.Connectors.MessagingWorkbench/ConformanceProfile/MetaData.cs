/*
 * Maps a profile's metadata between five string properties and five attributes of one XML element,
 * implementing IXmlSerializable so that XmlSerializer hands reading and writing to ReadXml and
 * WriteXml. ReadXml copies the attributes into the properties and then discards any child
 * elements. WriteXml emits only the attributes, because the serializer writes the element's start
 * and end itself.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.MessagingWorkbench.ConformanceProfile
{
    public class MetaData: IXmlSerializable
    {
        /// <summary>
        /// ReadXml and WriteXml both use these names, so renaming one changes the XML read and
        /// written.
        /// </summary>
        public const string XML_ATTRIBUTE_NAME      = "Name";
        public const string XML_ATTRIBUTE_ORG_NAME  = "OrgName";
        public const string XML_ATTRIBUTE_VERSION   = "Version";
        public const string XML_ATTRIBUTE_STATUS    = "Status";
        public const string XML_ATTRIBUTE_TOPICS    = "Topics";
        
        #region Constructor

        public MetaData()
        {}

        public MetaData(string name)
        {
            this.Name = name;
        }
        #endregion

        #region Properties

        public string Name
        {
            get;
            set;
        }

        public string OrgName
        {
            get;
            set;
        }

        public string Version
        {
            get;
            set;
        }

        public string Status
        {
            get;
            set;
        }

        public string Topics
        {
            get;
            set;
        }
        #endregion

        #region "IXmlSerializable"

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Move past container
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Remember if it was an empty element, as that would mean that it has no children.
                bool isEmpty = reader.IsEmptyElement;

                // The indexer returns null for an absent attribute, so a property then becomes
                // null rather than keeping its earlier value.
                this.Name       = reader[XML_ATTRIBUTE_NAME];
                this.OrgName    = reader[XML_ATTRIBUTE_ORG_NAME];
                this.Version    = reader[XML_ATTRIBUTE_VERSION];
                this.Status     = reader[XML_ATTRIBUTE_STATUS];
                this.Topics     = reader[XML_ATTRIBUTE_TOPICS];
                
                // Moves the reader ahead
                reader.ReadStartElement();

                // A self-closing element is fully consumed by ReadStartElement and has no end tag,
                // so ReadEndElement must be skipped.
                if (!isEmpty)
                {
                    // Child elements hold nothing this class keeps; Skip discards each one
                    // together with its whole subtree.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();

                    }

                    // This moves us off the element  once we are done with it.
                    reader.ReadEndElement();
                }  
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(MetaData.XML_ATTRIBUTE_NAME, this.Name);
            writer.WriteAttributeString(MetaData.XML_ATTRIBUTE_ORG_NAME, this.OrgName);
            writer.WriteAttributeString(MetaData.XML_ATTRIBUTE_VERSION, this.Version);
            writer.WriteAttributeString(MetaData.XML_ATTRIBUTE_STATUS, this.Status);
            writer.WriteAttributeString(MetaData.XML_ATTRIBUTE_TOPICS, this.Topics);
        }
        #endregion
   }
}
