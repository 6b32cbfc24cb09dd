/*
 * Holds the three acknowledgement codes that an HL7v2 response is checked against, and moves them
 * to and from XML. ReadXml consumes this object's whole element and sets each code from the child
 * of the matching name, keeping the current value of any code whose child is missing. WriteXml
 * writes the class and version attributes and the three codes into an element the caller has
 * opened and will close.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.Mirth3
{
    public class HL7v2ResponseValidationProperties : IResponseValidationProperties, IXmlSerializable
    {
        public const string VERSION = "3.0.1";
        public const string XML_ATTRIBUTE_CLASS = "class";
        public const string XML_ATTRIBUTE_VERSION = "version";

        public const string XML_ELEMENT_SUCCESSFUL_ACK_CODE = "successfulACKCode";
        public const string XML_ELEMENT_ERROR_ACK_CODE = "errorACKCode";
        public const string XML_ELEMENT_REJECTED_ACK_CODE = "rejectedACKCode";

        public const string XML_CLASS_HL7v2_RESPONSE_VALIDATION_PROPERTIES = "com.mirth.connect.plugins.datatypes.hl7v2.HL7v2ResponseValidationProperties";

        public string Class { get; set; }
        public string Version { get; set; }

        /// <summary>
        /// The defaults match those in HL7v2ResponseGenerationProperties but are held separately,
        /// so changing the codes in one class does not affect the other.
        /// </summary>
        private string _successfulACKCode = "AA";
        public string SuccessfulACKCode
        {
            get { return _successfulACKCode; }
            set { _successfulACKCode = value; }
        }

        private string _errorACKCode = "AE";
        public string ErrorACKCode
        {
            get { return _errorACKCode; }
            set { _errorACKCode = value; }
        }

        private string _rejectedACKCode = "AR";
        public string RejectedACKCode
        {
            get { return _rejectedACKCode; }
            set { _rejectedACKCode = value; }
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
                // Taken before ReadStartElement, because a self-closing element has no end tag to
                // consume.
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
                        // ReadElementString consumes each child whole; an empty child sets the
                        // code to an empty string, and a repeated child overwrites the earlier
                        // value.
                        if (reader.LocalName == XML_ELEMENT_SUCCESSFUL_ACK_CODE)
                        {
                            this.SuccessfulACKCode = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_ERROR_ACK_CODE)
                        {
                            this.ErrorACKCode = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_REJECTED_ACK_CODE)
                        {
                            this.RejectedACKCode = reader.ReadElementString();
                        }
                        else
                        {
                            // Unrecognised children are skipped along with their content.
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // XmlWriter accepts attributes only before any child content, so they are written
            // first.
            writer.WriteAttributeString(XML_ATTRIBUTE_CLASS, XML_CLASS_HL7v2_RESPONSE_VALIDATION_PROPERTIES);
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, HL7v2ResponseValidationProperties.VERSION);
            // Children are written in a fixed order, while ReadXml accepts them in any order.
            writer.WriteElementString(XML_ELEMENT_SUCCESSFUL_ACK_CODE, this.SuccessfulACKCode);
            writer.WriteElementString(XML_ELEMENT_ERROR_ACK_CODE, this.ErrorACKCode);
            writer.WriteElementString(XML_ELEMENT_REJECTED_ACK_CODE, this.RejectedACKCode);
        }
        #endregion
    }
}
