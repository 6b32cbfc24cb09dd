/*
 * Carries the folder copy returned by the CopyFolder call as XML. WriteXml emits it as a
 * LibraryFolder child element only when it is set. ReadXml rebuilds it from that element and skips
 * any other children, so a result with no such child reads back with LibraryFolder null.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Server.Interface
{
    /// <summary>
    /// Result for the CopyFolder call.
    /// </summary>
    public class CopyFolderResult : CallResult, IXmlSerializable
    {
        /// <summary>
        /// Both ReadXml and WriteXml match this name, so it must stay the same on both ends of the
        /// call.
        /// </summary>
        public const string XML_ELEMENT_LIBRARY_FOLDER = "LibraryFolder";

        #region Properties

        /// <summary>
        /// Gets or sets the copy of the folder.
        /// </summary>
        public LibraryFolder LibraryFolder { get; set; }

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
                // Taken before ReadStartElement, because after that the reader has left the outer
                // element, and an empty element has no end tag to consume.
                bool isEmpty = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Each matching child replaces the previous folder, so if several appear
                        // the last one wins.
                        if (reader.LocalName == XML_ELEMENT_LIBRARY_FOLDER)
                        {
                            LibraryFolder = new LibraryFolder();
                            LibraryFolder.ReadXml(reader);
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
            if (LibraryFolder != null)
            {
                XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_LIBRARY_FOLDER, LibraryFolder);
            }
        }

        #endregion
    }
}
