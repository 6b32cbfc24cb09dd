/*
 * Carries the library that the CreateNewLibrary call created, serialized as an optional
 * LibraryInfo child element with no attributes of its own; reading ignores any other children.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Server.Interface
{
    /// <summary>
    /// Result for the CreateNewLibrary call.
    /// </summary>
    public class CreateNewLibraryResult : CallResult, IXmlSerializable
    {
        public const string XML_ELEMENT_LIBRARY_INFO = "LibraryInfo";

        #region Properties

        /// <summary>
        /// Gets or sets the library created on the server.
        /// </summary>
        public LibraryInfo LibraryInfo { get; set; }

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
                // Must be read before ReadStartElement moves past the start tag; for an empty
                // element there is no content loop and no end tag to read.
                bool isEmpty = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Unknown children are skipped rather than rejected, and a second
                        // LibraryInfo child overwrites the first.
                        if (reader.LocalName == XML_ELEMENT_LIBRARY_INFO)
                        {
                            LibraryInfo = new LibraryInfo();
                            LibraryInfo.ReadXml(reader);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    // Consumes the closing tag so the caller's reader resumes right after this
                    // result.
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // With no library set nothing is written, and ReadXml on the other end then leaves
            // LibraryInfo null.
            if (LibraryInfo != null)
            {
                XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_LIBRARY_INFO, LibraryInfo);
            }
        }

        #endregion
    }
}
