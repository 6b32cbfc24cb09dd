/*
 * Holds the tip returned by a GetDidYouKnow call and converts it to and from XML. It reads a
 * DidYouKnowEntry child and writes one only when a tip is set.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Server.Utility.Interface
{
    /// <summary>
    /// Result for the GetDidYouKnow call: the tip to show.
    /// </summary>
    public class GetDidYouKnowResult : CallResult, IXmlSerializable
    {
        public const string XML_ELEMENT_DID_YOU_KNOW_ENTRY = "DidYouKnowEntry";

        /// <summary>
        /// Gets or sets the tip to show.
        /// </summary>
        public DidYouKnowEntry DidYouKnowEntry { get; set; }

        #region IXmlSerializable implementation

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Taken before ReadStartElement. A self-closing element has no content or end tag,
                // so the property is left unchanged.
                bool isEmpty = reader.IsEmptyElement;
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DID_YOU_KNOW_ENTRY)
                        {
                            // A later DidYouKnowEntry child replaces an earlier one. The loop
                            // moves on only if ReadXml consumes the whole element.
                            DidYouKnowEntry = new DidYouKnowEntry();
                            DidYouKnowEntry.ReadXml(reader);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // A null tip writes no child, and ReadXml turns that back into null.
            if (DidYouKnowEntry != null)
            {
                XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_DID_YOU_KNOW_ENTRY, DidYouKnowEntry);
            }
        }

        #endregion
    }
}
