/*
 * Maps a transformer definition to and from XML: its steps, its inbound and outbound templates,
 * its data type names and a properties object for each side. ReadXml walks the children of the
 * transformer element, builds a Step for each step entry, and picks the properties class (HL7v2 or
 * XML data type properties) from the class attribute, skipping unknown elements and classes.
 * WriteXml writes the version attribute, the steps when there are any, both templates marked
 * base64, both data type names, and both properties elements; each properties object fills in an
 * element this class opens and closes. The properties getters fall back to HL7v2DataTypeProperties
 * when unset.
 */
using Almevan.Shared.Util;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// XmlSerializer uses transformer as the element name when this class is the root; the
    /// attributes and children come from ReadXml and WriteXml.
    /// </summary>
    [XmlRoot(ElementName = "transformer")]
    public class Transformer : IXmlSerializable
    {
        public const string VERSION = "3.0.1";
        public const string XML_ATTRIBUTE_CLASS = "class";
        public const string XML_ATTRIBUTE_VERSION = "version";
        public const string XML_ATTRIBUTE_ENCODING = "encoding";

        public const string XML_ELEMENT_STEPS = "steps";
        public const string XML_ELEMENT_STEP = "step";
        public const string XML_ELEMENT_INBOUND_TEMPLATE = "inboundTemplate";
        public const string XML_ELEMENT_OUTBOUND_TEMPLATE = "outboundTemplate";
        public const string XML_ELEMENT_INBOUND_DATA_TYPE = "inboundDataType";
        public const string XML_ELEMENT_OUTBOUND_DATA_TYPE = "outboundDataType";
        public const string XML_ELEMENT_INBOUND_PROPERTIES = "inboundProperties";
        public const string XML_ELEMENT_OUTBOUND_PROPERTIES = "outboundProperties";

        /// <summary>
        /// Matched exactly against the class attribute of inboundProperties and outboundProperties;
        /// any other value leaves that side's properties as they were.
        /// </summary>
        public const string XML_CLASS_HL7v2_DATA_TYPE_PROPERTIES = "com.mirth.connect.plugins.datatypes.hl7v2.HL7v2DataTypeProperties";
        public const string XML_CLASS_XML_DATA_TYPE_PROPERTIES = "com.mirth.connect.plugins.datatypes.xml.XMLDataTypeProperties";

        /// <summary>
        /// Both sides default to the string HL7V2, and this name is stored and written
        /// independently of which properties class is set.
        /// </summary>
        private string _inboundDataType = "HL7V2";
        private string _outboundDataType = "HL7V2";

        public string Version { get; set; }
        public string InboundTemplate { get; set; }
        public string OutboundTemplate { get; set; }
        public string InboundDataType
        {
            get { return _inboundDataType; }
            set { _inboundDataType = value; }
        }
        public string OutboundDataType
        {
            get { return _outboundDataType; }
            set { _outboundDataType = value; }
        }

        /// <summary>
        /// Created on first access through Steps; ContainsStep checks the field directly, so asking
        /// it never allocates a list.
        /// </summary>
        private System.Collections.Generic.List<Step> _steps;

        public System.Collections.Generic.List<Step> Steps
        {
            get
            {
                if (_steps == null)
                {
                    _steps = new System.Collections.Generic.List<Step>();
                }
                return _steps;
            }
            set { _steps = value; }
        }

        public bool ContainsStep
        {
            // Checking _steps first keeps the getter from creating an empty list; the result is
            // false both when no list exists and when it is empty, and in either case WriteXml
            // omits the steps element.
            get { return (_steps != null && this.Steps.Count > 0); }
        }

        /// <summary>
        /// Null until first read, when the getter installs a default HL7v2DataTypeProperties, so
        /// the property never returns null; OutboundProperties works the same way.
        /// </summary>
        private ITransformerProperties _inboundProperties;
        public ITransformerProperties InboundProperties
        {
            get
            {
                if (_inboundProperties == null)
                {
                    _inboundProperties = new HL7v2DataTypeProperties();
                }
                return _inboundProperties;
            }
            set { _inboundProperties = value; }
        }

        private ITransformerProperties _outboundProperties;
        public ITransformerProperties OutboundProperties
        {
            get
            {
                if (_outboundProperties == null)
                {
                    _outboundProperties = new HL7v2DataTypeProperties();
                }
                return _outboundProperties;
            }
            set { _outboundProperties = value; }
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Read before ReadStartElement, because a self-closing transformer has no end tag
                // and ReadEndElement must not run for it.
                bool empty = reader.IsEmptyElement;
                //read attributes
                this.Version = reader[XML_ATTRIBUTE_VERSION];
                // Only the version attribute was read while the reader sat on the start tag; no
                // class attribute is read or written for the transformer.
                reader.ReadStartElement();
                if (!empty)
                {
                    //read elements
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // The steps container is read inline with its own empty check, so a
                        // self-closing steps element consumes just its start tag.
                        if (reader.LocalName == XML_ELEMENT_STEPS)
                        {
                            bool emptySteps = reader.IsEmptyElement;
                            reader.ReadStartElement();
                            if (!emptySteps)
                            {
                                while (reader.MoveToContent() == XmlNodeType.Element)
                                {
                                    if (reader.LocalName == XML_ELEMENT_STEP)
                                    {
                                        // Each Step reads its own whole element, and steps are
                                        // appended in document order to the existing list, so
                                        // reading into an instance that already holds steps keeps
                                        // the earlier ones.
                                        Step step = new Step();
                                        step.ReadXml(reader);
                                        this.Steps.Add(step);
                                    }
                                    else
                                    {
                                        // Children of steps that are not step elements are
                                        // skipped.
                                        reader.Skip();
                                    }
                                }
                                reader.ReadEndElement();
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_INBOUND_TEMPLATE)
                        {
                            // The template text is kept as found: it is not base64 decoded and the
                            // encoding attribute is ignored, so it passes back through WriteXml
                            // unchanged.
                            this.InboundTemplate = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_OUTBOUND_TEMPLATE)
                        {
                            this.OutboundTemplate = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_INBOUND_DATA_TYPE)
                        {
                            this.InboundDataType = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_OUTBOUND_DATA_TYPE)
                        {
                            this.OutboundDataType = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_INBOUND_PROPERTIES)
                        {
                            // A missing class attribute is null and falls through to Skip, keeping
                            // the current inbound properties or the HL7v2 default.
                            string className = reader[XML_ATTRIBUTE_CLASS];
                            if (className == XML_CLASS_HL7v2_DATA_TYPE_PROPERTIES)
                            {
                                // A fresh object replaces the old one before its ReadXml consumes
                                // the whole inboundProperties element, so nothing carries over
                                // from the earlier values.
                                this.InboundProperties = new HL7v2DataTypeProperties();
                                (this.InboundProperties as HL7v2DataTypeProperties).ReadXml(reader);
                            }
                            else if (className == XML_CLASS_XML_DATA_TYPE_PROPERTIES)
                            {
                                this.InboundProperties = new XMLDataTypeProperties();
                                (this.InboundProperties as XMLDataTypeProperties).ReadXml(reader);
                            }
                            else
                            {
                                reader.Skip();
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_OUTBOUND_PROPERTIES)
                        {
                            string className = reader[XML_ATTRIBUTE_CLASS];
                            if (className == XML_CLASS_HL7v2_DATA_TYPE_PROPERTIES)
                            {
                                this.OutboundProperties = new HL7v2DataTypeProperties();
                                (this.OutboundProperties as HL7v2DataTypeProperties).ReadXml(reader);
                            }
                            else if (className == XML_CLASS_XML_DATA_TYPE_PROPERTIES)
                            {
                                this.OutboundProperties = new XMLDataTypeProperties();
                                (this.OutboundProperties as XMLDataTypeProperties).ReadXml(reader);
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
                    // Consumes the transformer end tag after the loop stops on a node that is not
                    // an element.
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // The constant version is written, not the Version read by ReadXml.
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Transformer.VERSION);
            // Steps
            if (ContainsStep)
            {
                writer.WriteStartElement(XML_ELEMENT_STEPS);
                XmlUtil.WriteXmlSerializableEnumerable<Step>(writer, XML_ELEMENT_STEP, Steps);
                writer.WriteEndElement();
            }
            // InboundTemplate
            writer.WriteStartElement(XML_ELEMENT_INBOUND_TEMPLATE);
            // Only labels the content: no encoding happens here, the text written is whatever
            // InboundTemplate holds, and a null template gives an element with no text.
            writer.WriteAttributeString(XML_ATTRIBUTE_ENCODING, "base64");
            writer.WriteString(this.InboundTemplate);
            writer.WriteEndElement();
            // OutboundTemplate
            writer.WriteStartElement(XML_ELEMENT_OUTBOUND_TEMPLATE);
            writer.WriteAttributeString(XML_ATTRIBUTE_ENCODING, "base64");
            writer.WriteString(this.OutboundTemplate);
            writer.WriteEndElement();
            // InboundDataType
            writer.WriteElementString(XML_ELEMENT_INBOUND_DATA_TYPE, this.InboundDataType);
            // OutboundDataType
            writer.WriteElementString(XML_ELEMENT_OUTBOUND_DATA_TYPE, this.OutboundDataType);
            // InboundProperties
            if (InboundProperties != null)
            {
                // The getter never returns null, so this element is always written; a properties
                // object of neither known class leaves it empty with no class attribute, which
                // ReadXml would skip.
                writer.WriteStartElement(XML_ELEMENT_INBOUND_PROPERTIES);
                if (this.InboundProperties is HL7v2DataTypeProperties)
                {
                    (this.InboundProperties as HL7v2DataTypeProperties).WriteXml(writer);
                }
                else if (this.InboundProperties is XMLDataTypeProperties)
                {
                    (this.InboundProperties as XMLDataTypeProperties).WriteXml(writer);
                }
                // Closed here, after the properties object has added its class and version
                // attributes and children to this open element.
                writer.WriteEndElement();
            }
            // OutboundProperties
            if (OutboundProperties != null)
            {
                writer.WriteStartElement(XML_ELEMENT_OUTBOUND_PROPERTIES);
                if (this.OutboundProperties is HL7v2DataTypeProperties)
                {
                    (this.OutboundProperties as HL7v2DataTypeProperties).WriteXml(writer);
                }
                else if (this.OutboundProperties is XMLDataTypeProperties)
                {
                    (this.OutboundProperties as XMLDataTypeProperties).WriteXml(writer);
                }
                // Closes outboundProperties; the transformer element itself is closed by the
                // caller.
                writer.WriteEndElement();
            }
        }
        #endregion
    }
}
