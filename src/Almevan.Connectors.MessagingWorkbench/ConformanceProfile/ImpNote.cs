using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;


namespace Almevan.Connectors.MessagingWorkbench.ConformanceProfile
{
    public class ImpNote : IXmlSerializable
    {
        public ImpNote()
        {
        }
        public ImpNote(String value)
        {
            this.Value = value;
        }

        public string Value
        {
            get;
            set;
        }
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

                // Moves the reader ahead
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    XmlNodeType nodeType = reader.MoveToContent();
                    if (nodeType == XmlNodeType.CDATA || nodeType == XmlNodeType.Text)
                    {
                        this.Value = reader.ReadContentAsString();
                    }
                    else if (nodeType != XmlNodeType.EndElement)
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
            writer.WriteCData(this.Value);
        }
        #endregion
    }
}
