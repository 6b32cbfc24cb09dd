/*
 * Holds the HL7v2 settings for building acknowledgement responses: a segment delimiter, a code and
 * a message for each of the successful, error and rejected outcomes, and an MSH15 accept flag.
 * ReadXml consumes this object's whole element and sets each property from the child of the
 * matching name, skipping all other children. WriteXml writes the class and version attributes and
 * all eight children, in declaration order, into an element the caller has opened and will close.
 * A property with no matching child keeps its default or earlier value, so reading partial XML
 * overrides only what is present.
 */
using Almevan.Shared.Util;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.Mirth3
{
    public class HL7v2ResponseGenerationProperties : IResponseGenerationProperties, IXmlSerializable
    {
        /// <summary>
        /// Written on every WriteXml call; the Version read from the input is kept in the property
        /// but never written back.
        /// </summary>
        public const string VERSION = "3.0.1";
        public const string XML_ATTRIBUTE_CLASS = "class";
        public const string XML_ATTRIBUTE_VERSION = "version";

        public const string XML_ELEMENT_SEGMENT_DELIMITER = "segmentDelimiter";
        public const string XML_ELEMENT_SUCCESSFIL_ACK_CODE = "successfulACKCode";
        public const string XML_ELEMENT_SUCCESSFIL_ACK_MESSAGE = "successfulACKMessage";
        public const string XML_ELEMENT_ERROR_ACK_CODE = "errorACKCode";
        public const string XML_ELEMENT_ERROR_ACK_MESSAGE = "errorACKMessage";
        public const string XML_ELEMENT_REJECTED_ACK_CODE = "rejectedACKCode";
        public const string XML_ELEMENT_REJECTED_ACK_MESSAGE = "rejectedACKMessage";
        public const string XML_ELEMENT_MSH15_ACK_ACCEPT = "msh15ACKAccept";

        public const string XML_CLASS_HL7v2_RESPONSE_GENERATION_PROPERTIES = "com.mirth.connect.plugins.datatypes.hl7v2.HL7v2ResponseGenerationProperties";

        public string Class { get; set; }
        public string Version { get; set; }

        /// <summary>
        /// Holds the two characters backslash and r, as HL7v2DeserializationProperties does, but
        /// each class keeps its own delimiter.
        /// </summary>
        private string _segmentDelimiter = "\\r";
        public string SegmentDelimiter
        {
            get { return _segmentDelimiter; }
            set { _segmentDelimiter = value; }
        }

        /// <summary>
        /// AA, AE and AR are the HL7v2 acknowledgement codes for accept, error and reject, and they
        /// serve as the defaults for the successful, error and rejected codes.
        /// </summary>
        private string _successfulACKCode = "AA";
        public string SuccessfulACKCode
        {
            get { return _successfulACKCode; }
            set { _successfulACKCode = value; }
        }

        /// <summary>
        /// Empty by default, so WriteXml emits an empty successfulACKMessage element unless a
        /// message has been set.
        /// </summary>
        private string _successfulACKMessage = string.Empty;
        public string SuccessfulACKMessage
        {
            get { return _successfulACKMessage; }
            set { _successfulACKMessage = value; }
        }

        private string _errorACKCode = "AE";
        public string ErrorACKCode
        {
            get { return _errorACKCode; }
            set { _errorACKCode = value; }
        }

        private string _errorACKMessage = "An Error Occured Processing Message.";
        public string ErrorACKMessage
        {
            get { return _errorACKMessage; }
            set { _errorACKMessage = value; }
        }

        private string _rejectedACKCode = "AR";
        public string RejectedACKCode
        {
            get { return _rejectedACKCode; }
            set { _rejectedACKCode = value; }
        }

        private string _rejectedACKMessage = "Message Rejected.";
        public string RejectedACKMessage
        {
            get { return _rejectedACKMessage; }
            set { _rejectedACKMessage = value; }
        }

        /// <summary>
        /// False by default; it is read through FormatUtil.TryParseBool and written as True or
        /// False.
        /// </summary>
        private bool _msh15ACKAccept;
        public bool MSH15ACKAccept
        {
            get { return _msh15ACKAccept; }
            set { _msh15ACKAccept = value; }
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
                // Captured before ReadStartElement; a self-closing element has no end tag and must
                // not reach ReadEndElement, and in that case every property keeps its value.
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
                        // Each branch consumes one whole child through ReadElementString or Skip;
                        // if a child appears twice, the later value wins.
                        if (reader.LocalName == XML_ELEMENT_SEGMENT_DELIMITER)
                        {
                            this.SegmentDelimiter = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_SUCCESSFIL_ACK_CODE)
                        {
                            this.SuccessfulACKCode = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_SUCCESSFIL_ACK_MESSAGE)
                        {
                            // An empty child element gives an empty string here, not null.
                            this.SuccessfulACKMessage = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_ERROR_ACK_CODE)
                        {
                            this.ErrorACKCode = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_ERROR_ACK_MESSAGE)
                        {
                            this.ErrorACKMessage = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_REJECTED_ACK_CODE)
                        {
                            this.RejectedACKCode = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_REJECTED_ACK_MESSAGE)
                        {
                            this.RejectedACKMessage = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_MSH15_ACK_ACCEPT)
                        {
                            this.MSH15ACKAccept = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else
                        {
                            // Unrecognised children are skipped along with their content.
                            reader.Skip();
                        }
                    }
                    // Consumes this object's end tag once MoveToContent stops on a node that is
                    // not an element.
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// A null string property produces a child element with no text, so a later ReadXml sets
        /// that property to an empty string rather than null.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // The class attribute is this constant regardless of the Class value read earlier.
            writer.WriteAttributeString(XML_ATTRIBUTE_CLASS, XML_CLASS_HL7v2_RESPONSE_GENERATION_PROPERTIES);
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, HL7v2ResponseGenerationProperties.VERSION);

            writer.WriteElementString(XML_ELEMENT_SEGMENT_DELIMITER, this.SegmentDelimiter);
            writer.WriteElementString(XML_ELEMENT_SUCCESSFIL_ACK_CODE, this.SuccessfulACKCode);
            writer.WriteElementString(XML_ELEMENT_SUCCESSFIL_ACK_MESSAGE, this.SuccessfulACKMessage);
            writer.WriteElementString(XML_ELEMENT_ERROR_ACK_CODE, this.ErrorACKCode);
            writer.WriteElementString(XML_ELEMENT_ERROR_ACK_MESSAGE, this.ErrorACKMessage);
            writer.WriteElementString(XML_ELEMENT_REJECTED_ACK_CODE, this.RejectedACKCode);
            writer.WriteElementString(XML_ELEMENT_REJECTED_ACK_MESSAGE, this.RejectedACKMessage);
            // Written last, as True or False from bool.ToString.
            writer.WriteElementString(XML_ELEMENT_MSH15_ACK_ACCEPT, this.MSH15ACKAccept.ToString());
        }
        #endregion
    }
}
