using Almevan.Shared.Util;
using System;

namespace Almevan.Connectors.Mirth3
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1203:ConstantsMustAppearBeforeFields", Justification = "Reviewed. Suppression is OK here.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Reviewed. Suppression is OK here.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Reviewed. Suppression is OK here.")]
    public class HL7v2SerializationProperties : ISerializationProperties, System.Xml.Serialization.IXmlSerializable
    {
        #region Constants
        //-------------------------------------------------------------------------
        /// <summary>
        /// Represents the XML format version.
        /// </summary>
        public const string VERSION = "3.0.1";

        /// <summary>
        /// Represents the XML attribute name.
        /// </summary>
        public const string XML_ATTRIBUTE_CLASS = "class";
        /// <summary>
        /// Represents the XML attribute name.
        /// </summary>
        public const string XML_ATTRIBUTE_VERSION = "version";
        /// <summary>
        /// Represents the XML element name.
        /// </summary>
        public const string XML_ELEMENT_HANDLE_REPETITIONS = "handleRepetitions";
        /// <summary>
        /// Represents the XML element name.
        /// </summary>
        public const string XML_ELEMENT_HANDLE_SUBCOMPONENTS = "handleSubcomponents";
        /// <summary>
        /// Represents the XML element name.
        /// </summary>
        public const string XML_ELEMENT_USE_STRICT_PARSER = "useStrictParser";
        /// <summary>
        /// Represents the XML element name.
        /// </summary>
        public const string XML_ELEMENT_USE_STRICT_VALIDATION = "useStrictValidation";
        /// <summary>
        /// Represents the XML element name.
        /// </summary>
        public const string XML_ELEMENT_STRIP_NAMESPACES = "stripNamespaces";
        /// <summary>
        /// Represents the XML element name.
        /// </summary>
        public const string XML_ELEMENT_SEGMENT_DELIMITER = "segmentDelimiter";
        /// <summary>
        /// Represents the XML element name.
        /// </summary>
        public const string XML_ELEMENT_CONVERT_LINE_BREAKS = "convertLineBreaks";
        public const string XML_CLASS_HL7v2_SERIALIZATION_PROPERTIES = "com.mirth.connect.plugins.datatypes.hl7v2.HL7v2SerializationProperties";
        #endregion

        #region Members
        #region -----HL7v2 Serialization Properties-----
        private bool _handleRepetitions = true;
        private bool _handleSubcomponents = true;

        private bool _useStrictParser;
        private bool _useStrictValidation;

        private bool _stripNamespaces = true;

        private string _segmentDelimiter = "\\r";
        private bool _convertLineBreaks = true;
        #endregion
        #endregion

        #region Properties
        //-------------------------------------------------------------------------
        /// <summary>
        /// Gets/Sets classpath.
        /// </summary>
        public string Class { get; set; }
        /// <summary>
        /// Gets/Sets variable file's content format's version of the Mirth Data type.
        /// </summary>
        public string Version { get; set; }
    

        #region -----HL7v2 Serialization Properties-----
        /// <summary>
        /// Gets or sets the handle repetitions.
        /// </summary>
        public bool HandleRepetitions { get => _handleRepetitions; set => _handleRepetitions = value; }
        /// <summary>
        /// Gets or sets the handle subcomponents.
        /// </summary>
        public bool HandleSubcomponents { get => _handleSubcomponents; set => _handleSubcomponents = value; }

        /// <summary>
        /// Gets or sets a value indicating whether [use strict parser].
        /// </summary>
        public bool UseStrictParser { get => _useStrictParser; set => _useStrictParser = value; }
        /// <summary>
        /// Gets or sets a value indicating whether [use strict validation].
        /// </summary>
        public bool UseStrictValidation { get => _useStrictValidation; set => _useStrictValidation = value; }

        /// <summary>
        /// Gets or sets a value indicating whether [strip namespaces].
        /// </summary>
        public bool StripNamespaces { get => _stripNamespaces; set => _stripNamespaces = value; }

        /// <summary>
        /// Gets or sets the segment delimiter.
        /// </summary>
        public string SegmentDelimiter { get => _segmentDelimiter; set => _segmentDelimiter = value; }
        /// <summary>
        /// Gets or sets a value indicating whether [convert line breaks].
        /// </summary>
        public bool ConvertLineBreaks { get => _convertLineBreaks; set => _convertLineBreaks = value; }
        #endregion

        #endregion

        #region Methods
        //-------------------------------------------------------------------------
        #region Interface ISerializationProperties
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
                Version = reader[XML_ATTRIBUTE_VERSION];
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_HANDLE_REPETITIONS)
                        {
                            HandleRepetitions = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_HANDLE_SUBCOMPONENTS)
                        {
                            HandleSubcomponents = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_USE_STRICT_PARSER)
                        {
                            UseStrictParser = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_USE_STRICT_VALIDATION)
                        {
                            UseStrictValidation = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_STRIP_NAMESPACES)
                        {
                            StripNamespaces = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_SEGMENT_DELIMITER)
                        {
                            SegmentDelimiter = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_CONVERT_LINE_BREAKS)
                        {
                            ConvertLineBreaks = FormatUtil.TryParseBool(reader.ReadElementString());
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
            writer.WriteAttributeString(XML_ATTRIBUTE_CLASS, XML_CLASS_HL7v2_SERIALIZATION_PROPERTIES);

            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, HL7v2SerializationProperties.VERSION);
            // Elements
            writer.WriteElementString(XML_ELEMENT_HANDLE_REPETITIONS, HandleRepetitions.ToString());
            writer.WriteElementString(XML_ELEMENT_HANDLE_SUBCOMPONENTS, HandleSubcomponents.ToString());
            writer.WriteElementString(XML_ELEMENT_USE_STRICT_PARSER, UseStrictParser.ToString());
            writer.WriteElementString(XML_ELEMENT_USE_STRICT_VALIDATION, UseStrictValidation.ToString());
            writer.WriteElementString(XML_ELEMENT_STRIP_NAMESPACES, StripNamespaces.ToString());
            writer.WriteElementString(XML_ELEMENT_SEGMENT_DELIMITER, SegmentDelimiter);
            writer.WriteElementString(XML_ELEMENT_CONVERT_LINE_BREAKS, ConvertLineBreaks.ToString());
        }
        #endregion

        #endregion
    }
}
