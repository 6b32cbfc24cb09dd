using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Server.Interface
{
    /// <summary>
    /// Result for the SaveDocumentPackage call: the version of the document created on the server.
    /// </summary>
    public class SaveDocumentPackageResult : CallResult, IXmlSerializable
    {
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_CREATED = "Created";
        public const string XML_ATTRIBUTE_CONTRIBUTOR = "Contributor";
        public const string XML_ATTRIBUTE_LAST_MODIFIED_DATE = "LastModifiedDate";
        public const string XML_ATTRIBUTE_VERSION = "Version";

        #region Properties

        /// <summary>
        /// Gets or sets the name of the saved document.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if the save created the document.
        /// </summary>
        public bool Created { get; set; }

        /// <summary>
        /// Gets or sets the user who saved the document.
        /// </summary>
        public string Contributor { get; set; }

        /// <summary>
        /// Gets or sets the date of the save.
        /// </summary>
        public DateTime LastModifiedDate { get; set; }

        /// <summary>
        /// Gets or sets the version created by the save.
        /// </summary>
        public string Version { get; set; }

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
                Created = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_CREATED]);
                Contributor = reader[XML_ATTRIBUTE_CONTRIBUTOR];
                LastModifiedDate = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_LAST_MODIFIED_DATE]);
                Version = reader[XML_ATTRIBUTE_VERSION];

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
            writer.WriteAttributeString(XML_ATTRIBUTE_CREATED, Created.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_CONTRIBUTOR, Contributor);
            writer.WriteAttributeString(XML_ATTRIBUTE_LAST_MODIFIED_DATE, LastModifiedDate.ToString(DateUtil.StandardFormat));
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);
        }

        #endregion
    }
}
