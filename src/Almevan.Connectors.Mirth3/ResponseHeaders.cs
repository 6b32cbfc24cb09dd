/*
 * Holds a class attribute and an ordered list of strings read from string child elements, and
 * writes them back in the same shape. ReadXml collects the attribute first, then appends the text
 * of each string child and skips any other child. WriteXml writes only the attribute and the child
 * elements, so the caller must open and close the wrapping element.
 */
namespace Almevan.Connectors.Mirth3
{
    using Almevan.Shared.Util;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    public class ResponseHeaders : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_CLASS = "class";
        public const string XML_ELEMENT_STRING = "string";

        /// <summary>
        /// Stays null until the Entries getter creates it or the setter assigns a list.
        /// </summary>
        private List<string> _entries;

        public string Class { get; set; }

        public List<string> Entries
        {
            get
            {
                if (_entries == null)
                {
                    _entries = new List<string>();
                }

                return _entries;
            }

            set
            {
                _entries = value;
            }
        }

        /// <summary>
        /// Checks the field before using the getter, so checking a fresh instance creates no list;
        /// it is false for both a null and an empty list.
        /// </summary>
        public bool ContainsEntry
        {
            get
            {
                return _entries != null && Entries.Count > 0;
            }
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // Attributes must be read while the reader is still on the start tag, before
                // ReadStartElement advances it.
                Class = reader[XML_ATTRIBUTE_CLASS];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_STRING)
                        {
                            Entries.Add(reader.ReadElementString());
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    // Only reached for a non-empty element, because a self-closing one has no end
                    // tag.
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_CLASS, Class);

            // An empty list writes no children at all, and reading that output back leaves Entries
            // empty.
            if (ContainsEntry)
            {
                foreach (string entry in Entries)
                {
                    writer.WriteElementString(XML_ELEMENT_STRING, entry);
                }
            }
        }

        #endregion
    }
}
