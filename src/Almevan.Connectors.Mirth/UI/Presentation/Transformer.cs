/*
 * XML-serialized model of a transformer: a list of steps, inbound and outbound templates,
 * protocols and property lists, mapped to elements by the XmlSerializer attributes. Steps is
 * created on demand so callers can add to it directly.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    [XmlRoot(ElementName = "transformer")]
    public class Transformer
    {
        private List<Step> _steps;

        [XmlArray(ElementName = "steps")]
        [XmlArrayItem(ElementName = "step")]
        public List<Step> Steps
        {
            get
            {
                // Because the list is created here when missing, the getter never returns null,
                // but reading it also allocates an empty list.
                if (_steps == null)
                {
                    _steps = new List<Step>();
                }

                return _steps;
            }
            set { _steps = value; }
        }

        [XmlElement(ElementName = "inboundTemplate")]
        public InboundTemplate InboundTemplate { get; set; }

        [XmlElement(ElementName = "outboundTemplate")]
        public OutboundTemplate OutboundTemplate { get; set; }

        [XmlElement(ElementName = "inboundProtocol")]
        public string InboundProtocol { get; set; }

        [XmlElement(ElementName = "outboundProtocol")]
        public string OutboundProtocol { get; set; }

        [XmlArray(ElementName = "inboundProperties")]
        [XmlArrayItem(ElementName = "property")]
        public List<Property> InboundProperties { get; set; }

        [XmlArray(ElementName = "outboundProperties")]
        [XmlArrayItem(ElementName = "property")]
        public List<Property> OutboundProperties { get; set; }

        [XmlIgnore]
        public bool ContainsStep
        {
            // Reads the field instead of Steps, so the check does not create a list; a null or
            // empty list gives false. XmlIgnore keeps this property out of the XML.
            get { return _steps != null && _steps.Count > 0; }
        }
    }
}
