/*
 * Holds the four HL7v2 property groups for one side of a transformer (serialization,
 * deserialization, response generation and response validation) and moves them to and from XML.
 * Each group property creates an HL7v2 default when it is unset, so reading a group never yields
 * null. ReadXml walks the child elements and hands each recognised one to a fresh group object,
 * whose own ReadXml consumes that whole element, start tag to end tag. WriteXml works the other
 * way round: it opens each wrapper element itself, lets the group's WriteXml add attributes and
 * children, then closes it. The caller of WriteXml must already have opened this object's element,
 * because only attributes and children are written here.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.Mirth3
{
    public class HL7v2DataTypeProperties : ITransformerProperties, IXmlSerializable
    {
        /// <summary>
        /// Written as the version attribute on every WriteXml call; the Version read by ReadXml is
        /// kept in the property but never written back.
        /// </summary>
        public const string VERSION = "3.0.1";
        public const string XML_ATTRIBUTE_CLASS = "class";
        public const string XML_ATTRIBUTE_VERSION = "version";

        public const string XML_ELEMENT_SERIALIZATION_PROPERTIES = "serializationProperties";
        public const string XML_ELEMENT_DESERIALIZATION_PROPERTIES = "deserializationProperties";
        public const string XML_ELEMENT_RESPONSE_GENERATION_PROPERTIES = "responseGenerationProperties";
        public const string XML_ELEMENT_RESPONSE_VALIDATION_PROPERTIES = "responseValidationProperties";

        /// <summary>
        /// Written as this element's class attribute and matched by Transformer when it reads
        /// inbound and outbound properties; the four group names below are compared exactly, case
        /// included, with each child's class attribute.
        /// </summary>
        public const string XML_CLASS_HL7v2_DATA_TYPE_PROPERTIES = "com.mirth.connect.plugins.datatypes.hl7v2.HL7v2DataTypeProperties";
        public const string XML_CLASS_HL7v2_SERIALIZATION_PROPERTIES = "com.mirth.connect.plugins.datatypes.hl7v2.HL7v2SerializationProperties";
        public const string XML_CLASS_HL7v2_DESERIALIZATION_PROPERTIES = "com.mirth.connect.plugins.datatypes.hl7v2.HL7v2DeserializationProperties";
        public const string XML_CLASS_HL7v2_RESPONSE_GENERATION_PROPERTIES = "com.mirth.connect.plugins.datatypes.hl7v2.HL7v2ResponseGenerationProperties";
        public const string XML_CLASS_HL7v2_RESPONSE_VALIDATION_PROPERTIES = "com.mirth.connect.plugins.datatypes.hl7v2.HL7v2ResponseValidationProperties";

        /// <summary>
        /// Filled from the class and version attributes by ReadXml and set to null when an
        /// attribute is missing; WriteXml ignores both and writes the constants instead.
        /// </summary>
        public string Class { get; set; }
        public string Version { get; set; }

        private ISerializationProperties _serializationProperties;
        /// <summary>
        /// The getter replaces null with a new HL7v2SerializationProperties, so assigning null
        /// resets the group to defaults on the next read; the three group properties below behave
        /// the same way.
        /// </summary>
        public ISerializationProperties SerializationProperties
        {
            get
            {
                if (_serializationProperties == null)
                {
                    _serializationProperties = new HL7v2SerializationProperties();
                }
                return _serializationProperties;
            }
            set { _serializationProperties = value; }
        }

        private IDeserializationProperties _deserializationProperties;
        public IDeserializationProperties DeserializationProperties
        {
            get
            {
                if (_deserializationProperties == null)
                {
                    _deserializationProperties = new HL7v2DeserializationProperties();
                }
                return _deserializationProperties;
            }
            set { _deserializationProperties = value; }
        }

        private IResponseGenerationProperties _responseGenerationProperties;
        public IResponseGenerationProperties ResponseGenerationProperties
        {
            get
            {
                if (_responseGenerationProperties == null)
                {
                    _responseGenerationProperties = new HL7v2ResponseGenerationProperties();
                }
                return _responseGenerationProperties;
            }
            set { _responseGenerationProperties = value; }
        }

        private IResponseValidationProperties _responseValidationProperties;
        public IResponseValidationProperties ResponseValidationProperties
        {
            get
            {
                if (_responseValidationProperties == null)
                {
                    _responseValidationProperties = new HL7v2ResponseValidationProperties();
                }
                return _responseValidationProperties;
            }
            set { _responseValidationProperties = value; }
        }

        #region IXmlSerializable Members

        /// <summary>
        /// Returns null, so XmlSerializer takes the layout from ReadXml and WriteXml alone.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // MoveToContent skips whitespace, comments and processing instructions; if the reader
            // does not land on an element, nothing is read and every property keeps its current
            // value.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement, which moves the reader off the start tag; a
                // self-closing element has no end tag, so ReadEndElement must not run for it.
                bool empty = reader.IsEmptyElement;
                //read attributes
                this.Class = reader[XML_ATTRIBUTE_CLASS];
                // Attributes can only be read while the reader still sits on the start tag, which
                // is why they come before ReadStartElement.
                this.Version = reader[XML_ATTRIBUTE_VERSION];
                reader.ReadStartElement();
                if (!empty)
                {
                    //read elements
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Each branch must consume exactly one element, through a group ReadXml or
                        // Skip, otherwise the loop would meet the same element again.
                        if (reader.LocalName == XML_ELEMENT_SERIALIZATION_PROPERTIES)
                        {
                            // A missing class attribute yields null, which matches no name, so the
                            // element is skipped and the lazily created default stays in place.
                            string className = reader[XML_ATTRIBUTE_CLASS];
                            if (className == HL7v2DataTypeProperties.XML_CLASS_HL7v2_SERIALIZATION_PROPERTIES)
                            {
                                // A fresh instance replaces the old one before reading, so earlier
                                // values are discarded rather than merged; the group's ReadXml
                                // consumes this whole element.
                                this.SerializationProperties = new HL7v2SerializationProperties();
                                (this.SerializationProperties as HL7v2SerializationProperties).ReadXml(reader);
                            }
                            else
                            {
                                // An element with an unrecognised class is skipped along with its
                                // children, and the previous group value is kept.
                                reader.Skip();
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_DESERIALIZATION_PROPERTIES)
                        {
                            string className = reader[XML_ATTRIBUTE_CLASS];
                            if (className == HL7v2DataTypeProperties.XML_CLASS_HL7v2_DESERIALIZATION_PROPERTIES)
                            {
                                this.DeserializationProperties = new HL7v2DeserializationProperties();
                                (this.DeserializationProperties as HL7v2DeserializationProperties).ReadXml(reader);
                            }
                            else
                            {
                                reader.Skip();
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_RESPONSE_GENERATION_PROPERTIES)
                        {
                            string className = reader[XML_ATTRIBUTE_CLASS];
                            if (className == HL7v2DataTypeProperties.XML_CLASS_HL7v2_RESPONSE_GENERATION_PROPERTIES)
                            {
                                this.ResponseGenerationProperties = new HL7v2ResponseGenerationProperties();
                                (this.ResponseGenerationProperties as HL7v2ResponseGenerationProperties).ReadXml(reader);
                            }
                            else
                            {
                                reader.Skip();
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_RESPONSE_VALIDATION_PROPERTIES)
                        {
                            string className = reader[XML_ATTRIBUTE_CLASS];
                            if (className == HL7v2DataTypeProperties.XML_CLASS_HL7v2_RESPONSE_VALIDATION_PROPERTIES)
                            {
                                this.ResponseValidationProperties = new HL7v2ResponseValidationProperties();
                                (this.ResponseValidationProperties as HL7v2ResponseValidationProperties).ReadXml(reader);
                            }
                            else
                            {
                                reader.Skip();
                            }
                        }
                        else
                        {
                            // Unknown child elements are skipped, so extra elements in the input
                            // do not stop the read.
                            reader.Skip();
                        }
                    }
                    // Consumes this object's end tag once MoveToContent stops on something other
                    // than an element, normally the closing tag.
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Writes only attributes and children, in a fixed order: serialization, deserialization,
        /// response generation, then response validation.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // The class attribute is always this constant, whatever Class held after ReadXml.
            writer.WriteAttributeString(XML_ATTRIBUTE_CLASS, XML_CLASS_HL7v2_DATA_TYPE_PROPERTIES);
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, HL7v2DataTypeProperties.VERSION);
            // SerializationProperties
            if (SerializationProperties != null)
            {
                // The getter never returns null, so this check always passes; the element is
                // written even when the group was never set, and then it holds the group's
                // defaults.
                writer.WriteStartElement(XML_ELEMENT_SERIALIZATION_PROPERTIES);
                // Any implementation other than HL7v2SerializationProperties produces an empty
                // serializationProperties element with no class attribute, which ReadXml would
                // then skip.
                if (this.SerializationProperties is HL7v2SerializationProperties)
                {
                    (this.SerializationProperties as HL7v2SerializationProperties).WriteXml(writer);
                }
                writer.WriteEndElement();
            }
            // DeserializationProperties
            if (DeserializationProperties != null)
            {
                writer.WriteStartElement(XML_ELEMENT_DESERIALIZATION_PROPERTIES);
                if (this.DeserializationProperties is HL7v2DeserializationProperties)
                {
                    (this.DeserializationProperties as HL7v2DeserializationProperties).WriteXml(writer);
                }
                writer.WriteEndElement();
            }
            // ResponseGenerationProperties
            if (ResponseGenerationProperties != null)
            {
                writer.WriteStartElement(XML_ELEMENT_RESPONSE_GENERATION_PROPERTIES);
                if (this.ResponseGenerationProperties is HL7v2ResponseGenerationProperties)
                {
                    (this.ResponseGenerationProperties as HL7v2ResponseGenerationProperties).WriteXml(writer);
                }
                writer.WriteEndElement();
            }
            // ResponseValidationProperties
            if (ResponseValidationProperties != null)
            {
                writer.WriteStartElement(XML_ELEMENT_RESPONSE_VALIDATION_PROPERTIES);
                if (this.ResponseValidationProperties is HL7v2ResponseValidationProperties)
                {
                    (this.ResponseValidationProperties as HL7v2ResponseValidationProperties).WriteXml(writer);
                }
                // Closes the last wrapper; the element for this object itself is closed by the
                // caller.
                writer.WriteEndElement();
            }
        }

        #endregion
    }
}
