namespace Almevan.Connectors.Iguana.UI.Presentation
{
    using System.Xml;
    using System.Xml.Schema;
    using Almevan.Shared.Util;
    using System.Xml.Serialization;

    /// <summary>
    /// The channel end point class.
    /// </summary>
    public class ChannelEndPoint : IXmlSerializable
    {
        #region Fields

        /// <summary>
        /// The name property element name.
        /// </summary>
        public const string XML_ATTRIBUTE_NAME = "Name";

        public const string XML_ATTRIBUTE_SHORT_NAME = "ShortName";

        /// <summary>
        /// The has error property element name.
        /// </summary>
        public const string XML_ATTRIBUTE_HAS_ERROR = "HasError";

        /// <summary>
        /// The has warning property element name.
        /// </summary>
        public const string XML_ATTRIBUTE_HAS_WARNING = "HasWarning";

        /// <summary>
        /// The summary property element name.
        /// </summary>
        public const string XML_ATTRIBUTE_SUMMARY = "Summary";

        public const string XML_ATTRIBUTE_TYPE = "Type";

        #endregion // Fields

        #region Properties

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [XmlElement(ElementName = ChannelEndPoint.XML_ATTRIBUTE_NAME)]
        public string Name { get; set; }

        [XmlElement(ElementName = ChannelEndPoint.XML_ATTRIBUTE_SHORT_NAME)]
        public string ShortName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether has error.
        /// </summary>
        [XmlElement(ElementName = ChannelEndPoint.XML_ATTRIBUTE_HAS_ERROR)]
        public bool HasError { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether has warning.
        /// </summary>
        [XmlElement(ElementName = ChannelEndPoint.XML_ATTRIBUTE_HAS_WARNING)]
        public bool HasWarning { get; set; }

        /// <summary>
        /// Gets or sets the summary.
        /// </summary>
        [XmlElement(ElementName = ChannelEndPoint.XML_ATTRIBUTE_SUMMARY)]
        public string Summary { get; set; }

        [XmlElement(ElementName = ChannelEndPoint.XML_ATTRIBUTE_TYPE)]
        public string Type { get; set; }

        public ChannelEndPointType TypeValue { get { return this.Type.TryParse(ChannelEndPointType.Source); } }

        #endregion Properties

        #region Methods

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            //*** based on ReadXmlFormat based on C# In A Nutshell book
            //*** Read the element into the property:
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool willBeEmptyElementData = reader.IsEmptyElement;

                this.Name = reader[ChannelEndPoint.XML_ATTRIBUTE_NAME];
                this.ShortName = reader[ChannelEndPoint.XML_ATTRIBUTE_SHORT_NAME];
                this.HasError = reader[ChannelEndPoint.XML_ATTRIBUTE_HAS_ERROR].TryParseBool();
                this.HasWarning = reader[ChannelEndPoint.XML_ATTRIBUTE_HAS_WARNING].TryParseBool();
                this.Summary = reader[ChannelEndPoint.XML_ATTRIBUTE_SUMMARY];
                this.Type = reader[ChannelEndPoint.XML_ATTRIBUTE_TYPE];

                /// Starts reading other XML element.
                /// no effect with the xml files available but this is from the function inheriance of IXmlSerializable
                reader.ReadStartElement();

                //skip the end tag
                if (!willBeEmptyElementData)
                {
                    //skip all the extra child elements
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
            writer.WriteAttributeString(ChannelEndPoint.XML_ATTRIBUTE_NAME, this.Name);
            writer.WriteAttributeString(ChannelEndPoint.XML_ATTRIBUTE_SHORT_NAME, this.ShortName);
            writer.WriteAttributeString(ChannelEndPoint.XML_ATTRIBUTE_HAS_ERROR, this.HasError.ToString());
            writer.WriteAttributeString(ChannelEndPoint.XML_ATTRIBUTE_HAS_WARNING, this.HasWarning.ToString());
            writer.WriteAttributeString(ChannelEndPoint.XML_ATTRIBUTE_SUMMARY, this.Summary);
            writer.WriteAttributeString(ChannelEndPoint.XML_ATTRIBUTE_TYPE, this.Type);
        }

        #endregion Methods
    }
}
