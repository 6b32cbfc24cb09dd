using Almevan.Shared.Util;
using System;

namespace Almevan.Connectors.Mirth3
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1203:ConstantsMustAppearBeforeFields", Justification = "Reviewed. Suppression is OK here.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Reviewed. Suppression is OK here.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Reviewed. Suppression is OK here.")]
    public class XMLDataTypeProperties : ITransformerProperties, System.Xml.Serialization.IXmlSerializable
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
        public const string XML_ELEMENT_SERIALIZATION_PROPERTIES = "serializationProperties";
        public const string XML_CLASS_XML_DATA_TYPE_PROPERTIES = "com.mirth.connect.plugins.datatypes.xml.XMLDataTypeProperties";
        public const string XML_CLASS_XML_SERIALIZATION_PROPERTIES = "com.mirth.connect.plugins.datatypes.xml.XMLSerializationProperties";
        #endregion

        #region Members
        #region -----XML Serialization Properties-----
        private ISerializationProperties _serializationProperties;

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

        /// <summary>
        /// Gets the serialization properties.
        /// </summary>
        /// <value>The serialization properties.</value>
        public ISerializationProperties SerializationProperties
        {
            get
            {
                if (_serializationProperties == null)
                {
                    _serializationProperties = new XMLSerializationProperties();
                }

                return _serializationProperties;
            }
            set // Required to initialise the member
            {
                _serializationProperties = value;
            }
        }
        #endregion

        #region Methods
        //-------------------------------------------------------------------------
        #region Interface ITransformerProperties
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
                        if (reader.LocalName == XML_ELEMENT_SERIALIZATION_PROPERTIES)
                        {
                            var classType = reader[XML_ATTRIBUTE_CLASS];

                            if (classType == XML_CLASS_XML_SERIALIZATION_PROPERTIES)
                            {
                                SerializationProperties = new XMLSerializationProperties();
                                (SerializationProperties as XMLSerializationProperties).ReadXml(reader);
                            }
                            else
                            {
                                reader.Skip();
                            }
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
            writer.WriteAttributeString(XML_ATTRIBUTE_CLASS, XML_CLASS_XML_DATA_TYPE_PROPERTIES);

            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, XMLDataTypeProperties.VERSION);
            // Elements
            if (SerializationProperties != null)
            {
                writer.WriteStartElement(XML_ELEMENT_SERIALIZATION_PROPERTIES);
                if (SerializationProperties is XMLSerializationProperties)
                {
                    (SerializationProperties as XMLSerializationProperties).WriteXml(writer);
                }
                writer.WriteEndElement();
            }
        }
        #endregion

        #endregion
    }
}
