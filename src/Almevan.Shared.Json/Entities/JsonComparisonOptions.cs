namespace Almevan.Shared.Json.Entities
{
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using Almevan.Shared.Json.Readers.JsonComparisonOptionsReader;

    /// <summary>
    /// Options of a JSON comparison.
    /// </summary>
    public class JsonComparisonOptions : IXmlSerializable
    {
        #region Constants

        private const string XML_ATTRIBUTE_TYPE = "Type";
        private const string XML_ELEMENT_JSON_PATH = "JsonPath";

        #endregion Constants

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="JsonComparisonOptions"/> class, with an empty filter.
        /// </summary>
        public JsonComparisonOptions()
        {
            this.Filter = new JsonComparisonFilter();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JsonComparisonOptions"/> class, copy of other options.
        /// </summary>
        /// <param name="copy">The options copied.</param>
        public JsonComparisonOptions(JsonComparisonOptions copy)
        {
            this.Filter = copy?.Filter != null ? new JsonComparisonFilter(copy.Filter) : null;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the filter of the differences.
        /// </summary>
        public JsonComparisonFilter Filter { get; set; }

        #endregion Properties

        #region IXmlSerializable

        /// <summary>
        /// No schema.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the options as <see cref="JsonComparisonOptionsReader_v4_0"/> reads them.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            this.Filter = new JsonComparisonOptionsReader_v4_0().ReadJsonComparisonOptions(reader).Filter;
        }

        /// <summary>
        /// Writes the filter element that <see cref="JsonComparisonOptionsReader_v4_0"/> reads back.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            if (this.Filter != null)
            {
                writer.WriteStartElement(JsonComparisonOptionsReader_v4_0.XML_ELEMENT_FILTER);
                writer.WriteAttributeString(XML_ATTRIBUTE_TYPE, this.Filter.Type.ToString());
                foreach (string jsonPath in this.Filter.JsonPaths)
                {
                    writer.WriteElementString(XML_ELEMENT_JSON_PATH, jsonPath);
                }
                writer.WriteEndElement();
            }
        }

        #endregion IXmlSerializable
    }
}
