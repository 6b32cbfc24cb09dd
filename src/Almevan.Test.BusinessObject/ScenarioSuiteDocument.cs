/*
 * Holds a scenario suite document as a name plus a file path or an in-memory stream, and
 * serializes it to XML as attributes with an optional Stream child element. Writing emits Name,
 * then FilePath when set, then the stream's length and its content via StreamUtil. Reading
 * delegates parsing to ScenarioSuiteReaderUtil and copies the parsed values onto this instance.
 */
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject.Util;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Test.BusinessObject
{
    /// <summary>
    /// File/stream of a <see cref="ScenarioSuite"/>.
    /// </summary>
    public class ScenarioSuiteDocument : IXmlSerializable
    {
        #region Consts

        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_FILE_PATH = "FilePath";
        public const string XML_ATTRIBUTE_LENGTH = "Length";
        public const string XML_ELEMENT_STREAM = "Stream";

        #endregion

        public ScenarioSuiteDocument() { }

        /// <summary>
        /// Shares the same Stream object with the copy rather than duplicating its content; a null
        /// copy leaves all properties null.
        /// </summary>
        public ScenarioSuiteDocument(ScenarioSuiteDocument copy)
        {
            CopyProperties(copy);
        }

        public ScenarioSuiteDocument(string filePath)
        {
            // FileInfo.Name keeps only the last path segment, so "suites/main.xml" gives
            // "main.xml".
            Name = new System.IO.FileInfo(filePath).Name;
            FilePath = filePath;
        }

        public ScenarioSuiteDocument(string name, Stream stream)
        {
            Name = name;
            Stream = stream;
        }

        #region Properties

        public string Name { get; set; }

        public string FilePath { get; set; }

        public Stream Stream { get; set; }

        #endregion

        #region Private methods

        private void CopyProperties(ScenarioSuiteDocument copy)
        {
            if (copy != null)
            {
                Name = copy.Name;
                FilePath = copy.FilePath;
                Stream = copy.Stream;
            }
        }

        #endregion

        #region IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Parses into a separate instance and then copies its values here, because
            // XmlSerializer calls ReadXml on an instance it has already constructed.
            var copy = ScenarioSuiteReaderUtil.ReadScenarioSuiteDocument(reader);
            CopyProperties(copy);
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            if (!string.IsNullOrEmpty(FilePath))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_FILE_PATH, FilePath);
            }

            if (Stream != null)
            {
                writer.WriteStartElement(XML_ELEMENT_STREAM);
                // Length comes from Stream.Length, which requires a stream that supports seeking.
                writer.WriteAttributeString(XML_ATTRIBUTE_LENGTH, Stream.Length.ToString());
                StreamUtil.WriteStream(writer, Stream);
                var memoryStream = Stream as MemoryStream;
                if (memoryStream != null)
                {
                    // A memory stream is replaced by a new one over a copy of its full contents,
                    // starting at position 0. The next read or write of this document then starts
                    // from the beginning, wherever writing left the position.
                    Stream = new MemoryStream(memoryStream.ToArray());
                }
                writer.WriteEndElement();
            }
        }

        #endregion
    }
}
