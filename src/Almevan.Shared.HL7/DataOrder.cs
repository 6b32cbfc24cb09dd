/*
 * Holds one HL7 location (segment, field, component, sub-component) together with an enabled flag,
 * an order type and a position, and round-trips these values through XML attributes. WriteXml
 * writes every property as an attribute named by the constants below. ReadXml hands parsing to
 * LogFilterSelectorPreferenceReaderUtil.ReadDataOrder and copies the object it returns into this
 * instance, so the attribute names and that reader have to stay in step.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.HL7
{
    public class DataOrder : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_ENABLED = "Enabled";
        public const string XML_ATTRIBUTE_SEGMENT = "Segment";
        public const string XML_ATTRIBUTE_FIELD = "Field";
        public const string XML_ATTRIBUTE_COMPONENT = "Component";
        public const string XML_ATTRIBUTE_SUB_COMPONENT = "SubComponent";
        public const string XML_ATTRIBUTE_ORDER_TYPE = "OrderType";
        public const string XML_ATTRIBUTE_POSITION = "Position";

        #region Properties

        public bool Enabled { get; set; }

        public string Segment { get; set; }

        public int Field { get; set; }

        public int Component { get; set; }

        public int SubComponent { get; set; }

        public LogDataOrderType OrderType { get; set; }

        public int Position { get; set; }

        #endregion Properties

        #region Constructors

        public DataOrder() { }

        /// <summary>
        /// With a null argument nothing is copied, so every property keeps its default value.
        /// </summary>
        public DataOrder(DataOrder copy)
        {
            CopyProperties(copy);
        }

        #endregion Constructors

        /// <summary>
        /// Copies one property at a time; with a null source nothing is assigned and the target
        /// keeps its current values.
        /// </summary>
        private void CopyProperties(DataOrder dataOrder)
        {
            if (dataOrder != null)
            {
                Enabled = dataOrder.Enabled;
                Segment = dataOrder.Segment;
                Field = dataOrder.Field;
                Component = dataOrder.Component;
                SubComponent = dataOrder.SubComponent;
                OrderType = dataOrder.OrderType;
                Position = dataOrder.Position;
            }
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Parsing builds a separate object, which CopyProperties then copies into this one, so
            // if the helper returns null this instance stays unchanged.
            DataOrder dataOrder = LogFilterSelectorPreferenceReaderUtil.ReadDataOrder(reader);
            CopyProperties(dataOrder);
        }

        public void WriteXml(XmlWriter writer)
        {
            // Values are written with ToString, so the bool appears as True or False and OrderType
            // as its enum member name; these are the text forms a reader of this XML sees.
            writer.WriteAttributeString(XML_ATTRIBUTE_ENABLED, Enabled.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_SEGMENT, Segment);
            writer.WriteAttributeString(XML_ATTRIBUTE_FIELD, Field.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_COMPONENT, Component.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_SUB_COMPONENT, SubComponent.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_ORDER_TYPE, OrderType.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_POSITION, Position.ToString());
        }

        #endregion
    }
}
