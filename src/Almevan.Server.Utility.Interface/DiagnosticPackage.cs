/*
 * Wraps a Stream so it can travel inside XML as an optional Stream child element with a Length
 * attribute. Writing emits that element only when a stream is set, and reading picks it up by name
 * and skips other children. The bytes themselves are encoded and decoded by StreamUtil, using the
 * recorded length.
 */
using Almevan.Shared.Util;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Server.Utility.Interface
{
    public class DiagnosticPackage : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_LENGTH = "Length";
        public const string XML_ELEMENT_STREAM = "Stream";

        #region Constructors

        public DiagnosticPackage()
        {
        }

        public DiagnosticPackage(Stream stream)
        {
            Stream = stream;
        }

        #endregion

        #region Properties

        public Stream Stream { get; set; }

        #endregion

        #region IXmlSerializable implementation

        private void ReadStream(XmlReader reader)
        {
            // The Length attribute written by WriteXml tells StreamUtil how many bytes to read
            // back.
            int length = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LENGTH]);
            Stream = StreamUtil.ReadStream(reader, length);
        }

        /// <summary>
        /// Should never be used, it's for IXmlSerializable serialization
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Should never be used, it's for IXmlSerializable serialization
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    // If several Stream elements appear, each one overwrites Stream, so the last
                    // one wins.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_STREAM)
                        {
                            ReadStream(reader);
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
            // A null Stream writes no child element at all, so reading the result back leaves
            // Stream null.
            if (Stream != null)
            {
                writer.WriteStartElement(XML_ELEMENT_STREAM);

                // Stream.Length needs a seekable stream; a non-seekable one throws
                // NotSupportedException here.
                writer.WriteAttributeString(XML_ATTRIBUTE_LENGTH, Stream.Length.ToString());
                StreamUtil.WriteStream(writer, Stream);
                // A MemoryStream is replaced with a copy of its whole contents. ToArray ignores
                // Position, so the new stream holds the same bytes starting at position 0. Other
                // stream types are left as they are.
                MemoryStream memoryStream = Stream as MemoryStream;
                if (memoryStream != null)
                {
                    Stream = new MemoryStream(memoryStream.ToArray());
                }

                writer.WriteEndElement();
            }
        }

        #endregion
    }
}
