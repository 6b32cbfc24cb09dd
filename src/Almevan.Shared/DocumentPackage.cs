/*
 * Holds a content stream that XML serialization writes as base64 element text and reads back into
 * a MemoryStream. GetStream returns a held MemoryStream itself, or copies any other stream into a
 * new one, and rewinds the result to 0 in both cases. WriteXml writes from GetStream. CopyProperty
 * shares the source's stream object rather than copying its data.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    /// <summary>
    /// The content of a library document (its package file); subclasses give the typed document it holds.
    /// Written to XML as the base64 of its content.
    /// </summary>
    public class DocumentPackage : IXmlSerializable
    {
        #region Constructors

        public DocumentPackage()
        {
        }

        public DocumentPackage(Stream stream)
        {
            Stream = stream;
        }

        #endregion

        #region Properties

        public Stream Stream { get; set; }

        #endregion

        #region Methods

        public virtual void CopyProperty(DocumentPackage source)
        {
            if (source != null)
            {
                Stream = source.Stream;
            }
        }

        /// <summary>
        /// Gets the content of the package.
        /// </summary>
        public virtual MemoryStream GetStream()
        {
            if (Stream == null)
            {
                return null;
            }

            // A held MemoryStream is returned itself, so the caller and this package share one
            // position.
            MemoryStream memoryStream = Stream as MemoryStream;
            if (memoryStream == null)
            {
                memoryStream = new MemoryStream();
                // An unseekable stream is copied from wherever it currently stands.
                if (Stream.CanSeek)
                {
                    Stream.Position = 0;
                }
                Stream.CopyTo(memoryStream);
            }
            memoryStream.Position = 0;
            return memoryStream;
        }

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
                bool isEmpty = reader.IsEmptyElement;
                reader.ReadStartElement();
                // An empty element has no text or end tag, so Stream keeps its value; an element
                // with empty text gets a zero-length MemoryStream.
                if (!isEmpty)
                {
                    string content = reader.ReadContentAsString();
                    Stream = new MemoryStream(!string.IsNullOrEmpty(content) ? Convert.FromBase64String(content) : new byte[0]);
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            MemoryStream memoryStream = GetStream();
            if (memoryStream != null)
            {
                // With no Stream nothing is written, which gives an empty element that reads back
                // without setting Stream.
                writer.WriteString(Convert.ToBase64String(memoryStream.ToArray()));
            }
        }

        #endregion
    }
}
