/*
 * Holds the position (segment, field, component, sub-component) of the message value used to pair
 * the messages of two sets in a comparison, and stores it as four XML attributes. Equality and
 * hashing use all four values, so equal positions give equal hashes. Reading XML goes through a
 * shared reader helper, and its result is copied in value by value, while writing emits the
 * attributes directly.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// An element of the messages (segment, field, component, sub-component) whose value identifies a message,
    /// to pair the messages of two sets in a comparison.
    /// </summary>
    public class HL7MessageComparisonIdentificationField : IXmlSerializable
    {
        #region Constants

        /// <summary>
        /// Attribute names written by WriteXml, one per property.
        /// </summary>
        public const string XML_ATTRIBUTE_SEGMENT = "Segment";
        public const string XML_ATTRIBUTE_FIELD = "Field";
        public const string XML_ATTRIBUTE_COMPONENT = "Component";
        public const string XML_ATTRIBUTE_SUB_COMPONENT = "SubComponent";

        #endregion

        #region Constructors

        /// <summary>
        /// Segment stays null, and -1 for Component and SubComponent means the whole field and the
        /// whole component.
        /// </summary>
        public HL7MessageComparisonIdentificationField()
        {
            Field = 1;
            Component = -1;
            SubComponent = -1;
        }

        public HL7MessageComparisonIdentificationField(string segment, int field) : this()
        {
            Segment = segment;
            Field = field;
        }

        /// <summary>
        /// Chaining to the default constructor keeps the defaults when copy is null, since
        /// CopyProperties then does nothing.
        /// </summary>
        public HL7MessageComparisonIdentificationField(HL7MessageComparisonIdentificationField copy) : this()
        {
            CopyProperties(copy);
        }

        #endregion

        #region Properties

        public string Segment { get; set; }

        /// <summary>
        /// Field position (1-based); 0 or less for the whole segment.
        /// </summary>
        public int Field { get; set; }

        /// <summary>
        /// Component position (1-based); -1 for the whole field.
        /// </summary>
        public int Component { get; set; }

        /// <summary>
        /// Sub-component position (1-based); -1 for the whole component.
        /// </summary>
        public int SubComponent { get; set; }

        #endregion

        #region Methods

        public override bool Equals(object obj)
        {
            var other = obj as HL7MessageComparisonIdentificationField;
            return other != null && Segment == other.Segment && Field == other.Field && Component == other.Component && SubComponent == other.SubComponent;
        }

        public override int GetHashCode()
        {
            // Shifting spreads the positions apart, so for example Field 3, Component 2,
            // SubComponent 1 gives 3 ^ 512 ^ 65536 = 66051 before the segment hash is mixed in,
            // and swapped field and component numbers do not collide.
            return (Segment != null ? Segment.GetHashCode() : 0) ^ Field.GetHashCode() ^ (Component.GetHashCode() << 8) ^ (SubComponent.GetHashCode() << 16);
        }

        private void CopyProperties(HL7MessageComparisonIdentificationField copy)
        {
            if (copy != null)
            {
                Segment = copy.Segment;
                Field = copy.Field;
                Component = copy.Component;
                SubComponent = copy.SubComponent;
            }
        }

        #endregion

        #region IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // When the helper returns null, CopyProperties leaves the current values unchanged.
            CopyProperties(MessageComparisonConfigurationReaderUtil.ReadMessageComparisonIdentificationField(reader));
        }

        public void WriteXml(XmlWriter writer)
        {
            // A null Segment is written as an empty attribute value.
            writer.WriteAttributeString(XML_ATTRIBUTE_SEGMENT, Segment ?? string.Empty);
            writer.WriteAttributeString(XML_ATTRIBUTE_FIELD, Field.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_COMPONENT, Component.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_SUB_COMPONENT, SubComponent.ToString());
        }

        #endregion
    }
}
