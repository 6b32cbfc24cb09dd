/*
 * Stores imported content as the UTF-8 bytes of a Base64 string of the content's UTF-8 text, and
 * converts between that form and a readable stream.
 */
using System;
using System.IO;
using System.Text;

namespace Almevan.Connectors
{
    public class BaseDiagramImportContext
    {
        private byte[] _contentBytes;

        public string ImportSourceId { get; set; }

        /// <summary>
        /// Reverses SetContent and writes the text into a new MemoryStream rewound to the start;
        /// with no stored bytes the stream is empty.
        /// </summary>
        public Stream GetContent()
        {
            UTF8Encoding encoding = new UTF8Encoding();
            MemoryStream stream = new MemoryStream();

            if (_contentBytes != null)
            {
                StreamWriter writer = new StreamWriter(stream);
                writer.Write(encoding.GetString(Convert.FromBase64String(encoding.GetString(_contentBytes))));
                writer.Flush();

                stream.Position = 0;
            }

            return stream;
        }

        /// <summary>
        /// Rewinds the stream, so it must be seekable, then reads it as text and encodes it. For
        /// example, "Hi" is stored as the UTF-8 bytes of "SGk=". A null stream stores the encoding
        /// of empty text.
        /// </summary>
        public void SetContent(Stream stream)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            string content = string.Empty;

            if (stream != null)
            {
                stream.Position = 0;
                content = new StreamReader(stream).ReadToEnd();
            }

            _contentBytes = encoding.GetBytes(Convert.ToBase64String(encoding.GetBytes(content)));
        }

        public byte[] GetContentBytes()
        {
            return _contentBytes;
        }

        /// <summary>
        /// Expects bytes in the Base64 form SetContent produces; bytes that are not Base64 text
        /// make GetContent throw when it decodes them.
        /// </summary>
        public void SetContentBytes(byte[] content)
        {
            _contentBytes = content;
        }
    }
}
