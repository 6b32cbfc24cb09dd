/*
 * Holds the shortcut the server returns for a MoveShortcut call and converts it to and from XML.
 * ReadXml keeps a LibraryDocument child and skips any other child. WriteXml writes that child only
 * when it is set, so a null shortcut reads back as null.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Server.Interface
{
    /// <summary>
    /// Result for the MoveShortcut call.
    /// </summary>
    public class MoveShortcutResult : CallResult, IXmlSerializable
    {
        public const string XML_ELEMENT_LIBRARY_DOCUMENT = "LibraryDocument";

        #region Properties

        /// <summary>
        /// Gets or sets the shortcut as moved on the server.
        /// </summary>
        public LibraryDocument LibraryDocument { get; set; }

        #endregion

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // This is read before ReadStartElement moves past the start tag. A self-closing
                // element has no end tag, so ReadEndElement must not run for it.
                bool isEmpty = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_LIBRARY_DOCUMENT)
                        {
                            // With several LibraryDocument children, each replaces the one before,
                            // so the last one is kept.
                            LibraryDocument = new LibraryDocument();
                            LibraryDocument.ReadXml(reader);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    // Consumes the closing tag once MoveToContent finds no further child element.
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            if (LibraryDocument != null)
            {
                XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_LIBRARY_DOCUMENT, LibraryDocument);
            }
        }

        #endregion
    }
}
