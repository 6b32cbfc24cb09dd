/*
 * A file reference with a flag for whether the file comes from the library, round-tripped through
 * XML with the fixed format version "3.7". ReadXml first moves the reader to content. Only if that
 * content is an element does it pass parsing to FileEntryReaderUtil.ReadFileEntry and copy
 * UseLibrary and FileName from the result. WriteXml writes Version, UseLibrary and FileName as
 * attributes.
 */
using System.Web;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Almevan.Shared.Util;

namespace Almevan.Shared.Entity
{
    public class FileEntry: IXmlSerializable
    {
        #region Constants

        public const string VERSION = "3.7";

        public const string XML_ATTRIBUTE_VERSION = "Version";
        public const string XML_ATTRIBUTE_USE_LIBRARY = "UseLibrary";
        public const string XML_ATTRIBUTE_FILE_NAME = "FileName";

        #endregion

        #region Properties

        public bool UseLibrary { get; set; }
        public string FileName { get; set; }

        #endregion

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // If the reader does not land on an element, nothing is read and the properties keep
            // their current values.
            if(reader.MoveToContent() == XmlNodeType.Element)
            {
                //Read the current file entry
                var fileEntry = FileEntryReaderUtil.ReadFileEntry(reader);
                CopyProperties(fileEntry);
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, VERSION);
            writer.WriteAttributeString(XML_ATTRIBUTE_USE_LIBRARY, UseLibrary.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_FILE_NAME, this.FileName);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A null result from the reader leaves UseLibrary and FileName unchanged.
        /// </summary>
        private void CopyProperties(FileEntry fileEntry)
        {
            if(fileEntry != null)
            {
                UseLibrary = fileEntry.UseLibrary;
                FileName = fileEntry.FileName;
            }
        }

        #endregion
    }
}
