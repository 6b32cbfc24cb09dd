/*
 * Carries the source id and content of a diagram import, and writes both out as an XML attribute
 * and a Content element. Content is kept as the UTF-8 bytes of the base64 text of the UTF-8
 * content. SetContent builds that form from a stream and GetContent turns it back into a stream,
 * while the byte accessors pass the stored form through unchanged. ReadXml hands reading to
 * DiagramReaderUtil and copies its result in, and Merge fills only empty values from another
 * context.
 */
using Almevan.Shared.Util;
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Almevan.Shared
{
    public class DiagramImportContext : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_IMPORT_SOURCE_ID = "ImportSourceId";

        public const string XML_ATTRIBUTE_LENGTH = "Length";

        public const string XML_ELEMENT_CONTENT = "Content";

        /// <summary>
        /// Holds the stored form, not the raw content: content "AB" is kept as the four bytes of
        /// the text "QUI=".
        /// </summary>
        private byte[] _contentBytes;

        #region Constructors

        public DiagramImportContext()
        {
        }

        public DiagramImportContext(DiagramImportContext copy)
        {
            CopyProperties(copy);
        }

        #endregion

        #region Serializable Properties

        public string ImportSourceId { get; set; }

        #endregion
       

        #region Functions

        public Stream GetContent()
        {
            Encoding encoding = Encoding.UTF8;

            MemoryStream ms = new MemoryStream();

            if (_contentBytes != null)
            {
                StreamWriter writer = new StreamWriter(ms);
                // Three decoding steps undo SetContent's three encoding steps, so bytes set
                // through SetContentBytes must be base64 text, or FromBase64String throws
                // FormatException.
                writer.Write(encoding.GetString(Convert.FromBase64String(encoding.GetString(_contentBytes))));
                // Flush moves the buffered text into ms; the writer is left undisposed because
                // disposing it would close the returned stream.
                writer.Flush();
                ms.Position = 0;
            }
            return ms;
        }

        public void SetContent(Stream stream)
        {
            Encoding encoding = Encoding.UTF8;
            string stringContents = string.Empty;

            if (stream != null)
            {
                // Rewinding needs a seekable stream and rereads any part the caller already
                // consumed.
                stream.Position = 0;
                
                stringContents = new StreamReader(stream).ReadToEnd();                
            }

            // A null stream stores an empty array, not null, so WriteXml still writes a Content
            // element with Length 0.
            _contentBytes = encoding.GetBytes(System.Convert.ToBase64String(encoding.GetBytes(stringContents)));            
        }

        public byte[] GetContentBytes()
        {
            return _contentBytes;
        }

        public void SetContentBytes(byte[] content)
        {
            _contentBytes = content;
        }

        #endregion

        #region Merge Functions

        public void Merge(DiagramImportContext other)
        {
            if (other != null)
            {                
                // Existing values win; only an empty id, or null or empty content, takes the
                // other's value, and the content array is then shared, not copied.
                this.ImportSourceId = string.IsNullOrEmpty(ImportSourceId) ? other.ImportSourceId : ImportSourceId;
                this._contentBytes = _contentBytes == null || _contentBytes.Length == 0 ? other._contentBytes : _contentBytes;                
            }
        }

        #endregion

        private void CopyProperties(DiagramImportContext copy)
        {
            if (copy != null)
            {
                this.ImportSourceId = copy.ImportSourceId;
                this._contentBytes = copy._contentBytes;
            }
        }

        #region IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            DiagramImportContext importContext = DiagramReaderUtil.ReadDiagramImportContext(reader);

            CopyProperties(importContext);            
        }

        public void WriteXml(XmlWriter writer)
        {
            // The attribute must go out before the Content child, because an XmlWriter rejects
            // attributes after element content.
            if (!string.IsNullOrEmpty(ImportSourceId))
                writer.WriteAttributeString(XML_ATTRIBUTE_IMPORT_SOURCE_ID, ImportSourceId);

            if (this._contentBytes != null)
            {
                writer.WriteStartElement(XML_ELEMENT_CONTENT);
                // Length counts the stored base64-text bytes, not the decoded content: "AB" gives
                // 4.
                writer.WriteAttributeString(XML_ATTRIBUTE_LENGTH, this._contentBytes.Length.ToString());
                writer.WriteBase64(this._contentBytes, 0, this._contentBytes.Length);
                writer.WriteEndElement();

            }
        }

        #endregion
    }
}
