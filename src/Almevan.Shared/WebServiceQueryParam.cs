using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
    /// <summary>
    /// Web service query parameter.
    /// </summary>
    public class WebServiceQueryParam : IXmlSerializable
    {
        #region XML Attributes
        /// <summary>
        /// Enabled attribute.
        /// </summary>
        public const string XML_ATTRIBUTE_ENABLED = "Enabled";

        /// <summary>
        /// Key attribute.
        /// </summary>
        public const string XML_ATTRIBUTE_KEY = "Key";

        /// <summary>
        /// Value attribute.
        /// </summary>
        public const string XML_ATTRIBUTE_VALUE = "Value";

        /// <summary>
        /// Description attribute.
        /// </summary>
        public const string XML_ATTRIBUTE_DESCRIPTION = "Description";
        #endregion

        #region Properties
        /// <summary>
        /// Whether the query parameter is enabled.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Key.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Value.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Description.
        /// </summary>
        public string Description { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="WebServiceQueryParam" /> class.
        /// </summary>
        public WebServiceQueryParam()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WebServiceQueryParam" /> class, 
        /// copying the properties of an existing web service query parameter.
        /// </summary>
        /// <param name="copy">Existing Web service query parameter</param>
        public WebServiceQueryParam(WebServiceQueryParam copy)
        {
            CopyProperties(copy);
        }
        #endregion

        #region XML Serialization
        /// <summary>
        /// This method is reserved and should not be used. When implementing
        /// the IXmlSerializable interface, you should return null
        /// (Nothing in Visual Basic) from this method, and instead, if
        /// specifying a custom schema is required, apply the
        /// <see cref="T:System.Xml.Serialization.XmlSchemaProviderAttribute" />
        /// to the class.
        /// </summary>
        /// <returns>
        /// An <see cref="T:XmlSchema" /> that describes the
        /// XML representation of the object that is produced by the
        /// <see cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)" />
        /// method and consumed by the
        /// <see cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)" />
        /// method.
        /// </returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader">The
        /// <see cref="T:System.Xml.XmlReader" />
        /// stream from which the object
        /// is deserialized.</param>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var empty = reader.IsEmptyElement;
                Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
                Key = reader[XML_ATTRIBUTE_KEY];
                Value = reader[XML_ATTRIBUTE_VALUE];
                Description = reader[XML_ATTRIBUTE_DESCRIPTION];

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

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The
        /// <see cref="T:System.Xml.XmlWriter" />
        /// stream to which the object is
        /// serialized.</param>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_ENABLED, Enabled.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_KEY, XmlUtil.SanitizeXmlString(Key));
            writer.WriteAttributeString(XML_ATTRIBUTE_VALUE, XmlUtil.SanitizeXmlString(Value));
            writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, XmlUtil.SanitizeXmlString(Description));
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Copies the properties of the web service query parameter to this web service query parameter.
        /// </summary>
        /// <param name="copy">Existing web service query parameter.</param>
        private void CopyProperties(WebServiceQueryParam copy)
        {
            if (copy != null)
            {
                Enabled = copy.Enabled;
                Key = copy.Key;
                Value = copy.Value;
                Description = copy.Description;
            }
        }
        #endregion
    }
}
