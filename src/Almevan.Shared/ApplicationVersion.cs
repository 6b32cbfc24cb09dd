using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    /// <inheritdoc/>
    public class ApplicationVersion : IXmlSerializable
    {
        #region Fields

        /// <summary>
        /// Application code attribute
        /// </summary>
        public const string XML_ATTRIBUTE_APPLICATION_CODE = "ApplicationCode";

        /// <summary>
        /// Version attribute
        /// </summary>
        public const string XML_ATTRIBUTE_VERSION = "Version";

        #endregion

        #region Properties

        /// <summary>
        /// Application code
        /// </summary>
        public string ApplicationCode { get; set; }

        /// <summary>
        /// Version
        /// </summary>
        public string Version { get; set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationVersion"/> class.
        /// </summary>
        public ApplicationVersion()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationVersion"/> class.
        /// </summary>
        /// <param name="applicationCode">Application code.</param>
        /// <param name="version">Version.</param>
        public ApplicationVersion(string applicationCode, string version)
        {
            ApplicationCode = applicationCode;
            Version = version;
        }

        #endregion

        #region XML Serialization

        /// <inheritdoc />
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <inheritdoc />
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var empty = reader.IsEmptyElement;

                ApplicationCode = reader[XML_ATTRIBUTE_APPLICATION_CODE];
                Version = reader[XML_ATTRIBUTE_VERSION];

                reader.ReadStartElement();

                if (!empty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }
            }
        }

        /// <inheritdoc />
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_APPLICATION_CODE, ApplicationCode);
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);
        }

        #endregion
    }
}
