/*
 * Holds a chapter's Id, Title and Description, copies them from another instance and reads or
 * writes them as XML. Id and Title travel as attributes of the enclosing element and Description
 * as a child element. ReadXml and WriteXml work on the contents of an element that the caller
 * positions on or opens, and WriteXml leaves out an empty Description, so reading such output back
 * leaves Description null.
 */
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    public class Chapter: IXmlSerializable
    {
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_TITLE = "Title";
        public const string XML_ELEMENT_DESCRIPTION = "Description";
        
        public string Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }

        #region Constructors / Initializing
        public Chapter() { }

        /// <summary>
        /// A null copy leaves all three properties null, the same as the parameterless constructor.
        /// </summary>
        public Chapter(Chapter copy)
        {
            CopyProperties(copy);
        }

        private void CopyProperties(Chapter copy)
        {
            if (copy != null)
            {
                Id = copy.Id;
                Title = copy.Title;
                Description = copy.Description;
            }
        }
        #endregion Constructors / Initializing
        #region IXmlSerializable
        //Required by IXmlSerializable, not used
        public System.Xml.Schema.XmlSchema GetSchema() { return null; }
        public void ReadXml(System.Xml.XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement because the reader moves on after it; an empty
                // element has no end tag, so calling ReadEndElement for it would fail.
                bool isEmptyElement = reader.IsEmptyElement;

                // Attributes are read while the reader is still on the start tag, since
                // ReadStartElement moves past them.
                Id = reader[XML_ATTRIBUTE_ID];
                Title = reader[XML_ATTRIBUTE_TITLE];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // The loop stops at the first non-element node, normally the closing tag; any
                    // child other than Description is skipped whole.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            Description = reader.ReadElementString();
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
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_ID, Id);
            writer.WriteAttributeString(XML_ATTRIBUTE_TITLE, Title);

            // A null or empty Description writes no element at all.
            if (!string.IsNullOrEmpty(Description))
                writer.WriteElementString(XML_ELEMENT_DESCRIPTION, Description);
        }
        #endregion IXmlSerializable
    }
}
