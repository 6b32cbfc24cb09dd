using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Server.Interface
{
    /// <summary>
    /// Result for the CopyDocument call: the copy as created on the server.
    /// </summary>
    public class CopyDocumentResult : CallResult, IXmlSerializable
    {
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_LAST_MODIFIED_DATE = "LastModifiedDate";
        public const string XML_ATTRIBUTE_VERSION = "Version";
        public const string XML_ATTRIBUTE_SIZE = "Size";

        #region Properties

        /// <summary>
        /// Gets or sets the name of the copy.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the modification date of the copy.
        /// </summary>
        public DateTime LastModifiedDate { get; set; }

        /// <summary>
        /// Gets or sets the version of the copy.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the size of the copy.
        /// </summary>
        public long Size { get; set; }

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

                Name = reader[XML_ATTRIBUTE_NAME];
                LastModifiedDate = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_LAST_MODIFIED_DATE]);
                Version = reader[XML_ATTRIBUTE_VERSION];
                long size;
                Size = long.TryParse(reader[XML_ATTRIBUTE_SIZE], out size) ? size : 0;

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_LAST_MODIFIED_DATE, LastModifiedDate.ToString(DateUtil.StandardFormat));
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);
            writer.WriteAttributeString(XML_ATTRIBUTE_SIZE, Size.ToString());
        }

        #endregion
    }
}
