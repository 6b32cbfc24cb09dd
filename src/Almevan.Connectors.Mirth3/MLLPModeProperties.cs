using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth3
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1203:ConstantsMustAppearBeforeFields", Justification = "Reviewed. Suppression is OK here.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Reviewed. Suppression is OK here.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Reviewed. Suppression is OK here.")]
    public class MLLPModeProperties : ITransmissionModeProperties, System.Xml.Serialization.IXmlSerializable
    {
        #region Constants
        //-------------------------------------------------------------------------
        /// <summary>
        /// Represents the XML attribute name.
        /// </summary>
        public const string XML_ATTRIBUTE_CLASS = "class";
        /// <summary>
        /// Represents the XML element name.
        /// </summary>
        public const string XML_ELEMENT_PLUGIN_POINT_NAME = "pluginPointName";
        /// <summary>
        /// Represents the XML element name.
        /// </summary>
        public const string XML_ELEMENT_START_OF_MESSAGE_BYTES = "startOfMessageBytes";
        /// <summary>
        /// Represents the XML element name.
        /// </summary>
        public const string XML_ELEMENT_END_OF_MESSAGE_BYTES = "endOfMessageBytes";
        
        /// <summary>
        /// Represents the XML element name.
        /// </summary>
        public const string XML_ELEMENT_USE_MLLPv2 = "useMLLPv2";
        /// <summary>
        /// Represents the XML element name.
        /// </summary>
        public const string XML_ELEMENT_ACK_BYTES = "ackBytes";
        /// <summary>
        /// Represents the XML element name.
        /// </summary>
        public const string XML_ELEMENT_NACK_BYTES = "nackBytes";
        /// <summary>
        /// Represents the XML element name.
        /// </summary>
        public const string XML_ELEMENT_MAX_RETRIES = "maxRetries";
        #endregion

        #region Properties
        //-------------------------------------------------------------------------
        /// <summary>
        /// Gets/Sets classpath.
        /// </summary>
        public string Class { get; set; }

        /// <summary>
        /// Gets or sets the name of the plug in point.
        /// </summary>
        public string PluginPointName { get; set; }

        /// <summary>
        /// Gets or sets the start of message bytes.
        /// </summary>
        public string StartOfMessageBytes { get; set; }

        /// <summary>
        /// Gets or sets the end of message bytes.
        /// </summary>
        public string EndOfMessageBytes { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [use MLLPv2].
        /// </summary>
        public bool UseMLLPv2 { get; set; }

        /// <summary>
        /// Gets or sets the acknowledgement bytes.
        /// </summary>
        public string AckBytes { get; set; }

        /// <summary>
        /// Gets or sets the not acknowledge bytes.
        /// </summary>
        public string NackBytes { get; set; }

        /// <summary>
        /// Gets or sets the max retries.
        /// </summary>
        public int MaxRetries { get; set; }

        #endregion

        #region Methods
        //-------------------------------------------------------------------------
        #region Interface ITransmissionModeProperties
        #endregion

        #region Interface System.Xml.Serialization.IXmlSerializable
        /// <summary>
        /// Must return a null reference (Nothing in Visual Basic), and if an additional format for the XML is required,
        /// it should be applied by using custom attributes on the class.
        /// </summary>
        /// <returns>XmlSchema The MI-specification DML schema that the IXmlSerializable implementation conforms to.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "MA0048:File name must match type name", Justification = "<Pending>")]
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Generates the object from its XML representation.
        /// </summary>
        /// <param name="reader">The System.Xml.XmlReader stream from which the object is deserialized.</param>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            if (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
            {
                // store whether we are on an empty tag ex: <Class />
                bool isEmptyElement = reader.IsEmptyElement;

                Class = reader[XML_ATTRIBUTE_CLASS];
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_PLUGIN_POINT_NAME)
                        {
                            PluginPointName = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_START_OF_MESSAGE_BYTES)
                        {
                            StartOfMessageBytes = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_END_OF_MESSAGE_BYTES)
                        {
                            EndOfMessageBytes = reader.ReadElementString();
                        }                        
                        else if (reader.LocalName == XML_ELEMENT_USE_MLLPv2)
                        {
                            UseMLLPv2 = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_ACK_BYTES)
                        {
                            AckBytes = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_NACK_BYTES)
                        {
                            NackBytes = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_MAX_RETRIES)
                        {
                            MaxRetries = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The System.Xml.XmlWriter stream to which the object is serialized.</param>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // Attributes
            writer.WriteAttributeString(XML_ATTRIBUTE_CLASS, Class);
            // Elements
            writer.WriteElementString(XML_ELEMENT_PLUGIN_POINT_NAME, PluginPointName);
            writer.WriteElementString(XML_ELEMENT_START_OF_MESSAGE_BYTES, StartOfMessageBytes);
            writer.WriteElementString(XML_ELEMENT_END_OF_MESSAGE_BYTES, EndOfMessageBytes);
            writer.WriteElementString(XML_ELEMENT_USE_MLLPv2, UseMLLPv2.ToString());
            writer.WriteElementString(XML_ELEMENT_ACK_BYTES, AckBytes);
            writer.WriteElementString(XML_ELEMENT_NACK_BYTES, NackBytes);
            writer.WriteElementString(XML_ELEMENT_MAX_RETRIES, MaxRetries.ToString());
        }
        #endregion

        #endregion
    }
}
