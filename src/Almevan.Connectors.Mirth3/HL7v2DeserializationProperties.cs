/*
 * Holds the HL7v2 deserialization settings, made up of two strictness flags and a segment
 * delimiter, and moves them to and from XML. ReadXml consumes this object's whole element, start
 * to end, and sets each setting from the child of the same name. WriteXml adds the class and
 * version attributes and three children to an element the caller has already opened, and leaves
 * closing it to the caller.
 */
using Almevan.Shared.Util;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.Mirth3
{
    public class HL7v2DeserializationProperties : IDeserializationProperties, IXmlSerializable
    {
        public const string VERSION = "3.0.1";
        public const string XML_ATTRIBUTE_CLASS = "class";
        public const string XML_ATTRIBUTE_VERSION = "version";

        public const string XML_ELEMENT_USE_STRICT_PARSER = "useStrictParser";
        public const string XML_ELEMENT_USE_STRICT_VALIDATION = "useStrictValidation";
        public const string XML_ELEMENT_SEGMENT_DELIMITER = "segmentDelimiter";

        public string Class { get; set; }
        public string Version { get; set; }

        public const string XML_CLASS_HL7v2_DESERIALIZATION_PROPERTIES = "com.mirth.connect.plugins.datatypes.hl7v2.HL7v2DeserializationProperties";

        private bool _useStrictParser;
        public bool UseStrictParser
        {
            get { return _useStrictParser; }
            set { _useStrictParser = value; }
        }

        private bool _useStrictValidation;
        public bool UseStrictValidation
        {
            get { return _useStrictValidation; }
            set { _useStrictValidation = value; }
        }

        /// <summary>
        /// The default is the two typed characters backslash and r, not a carriage return, and it
        /// is stored and written unchanged.
        /// </summary>
        private string _segmentDelimiter = "\\r";
        public string SegmentDelimiter
        {
            get { return _segmentDelimiter; }
            set { _segmentDelimiter = value; }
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
                // Remembered before ReadStartElement so that a self-closing element, which has no
                // end tag, never reaches ReadEndElement.
                bool empty = reader.IsEmptyElement;
                //read attributes
                this.Class = reader[XML_ATTRIBUTE_CLASS];
                this.Version = reader[XML_ATTRIBUTE_VERSION];
                reader.ReadStartElement();
                if (!empty)
                {
                    //read elements
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_USE_STRICT_PARSER)
                        {
                            // ReadElementString consumes the whole child element, so the loop
                            // moves on; FormatUtil.TryParseBool turns the text into the flag.
                            this.UseStrictParser = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_USE_STRICT_VALIDATION)
                        {
                            this.UseStrictValidation = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_SEGMENT_DELIMITER)
                        {
                            // Stored exactly as the element text with no unescaping, so the
                            // default comes back as backslash and r.
                            this.SegmentDelimiter = reader.ReadElementString();
                        }
                        else
                        {
                            // Unknown children are skipped; a setting whose element is absent
                            // keeps its current value.
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_CLASS, XML_CLASS_HL7v2_DESERIALIZATION_PROPERTIES);
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, HL7v2DeserializationProperties.VERSION);
            // bool.ToString writes True or False, capitalised.
            writer.WriteElementString(XML_ELEMENT_USE_STRICT_PARSER, this.UseStrictParser.ToString());
            writer.WriteElementString(XML_ELEMENT_USE_STRICT_VALIDATION, this.UseStrictValidation.ToString());
            writer.WriteElementString(XML_ELEMENT_SEGMENT_DELIMITER, this.SegmentDelimiter);
        }
        #endregion
    }
}
