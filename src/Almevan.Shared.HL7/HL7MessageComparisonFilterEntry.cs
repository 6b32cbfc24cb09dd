/*
 * Holds one comparison filter entry and carries it through XML. The copy constructor and ReadXml
 * both fill an instance through CopyProperties, so the same twelve properties move along each
 * path. ReadXml takes its values from an entry that MessageComparisonConfigurationReaderUtil
 * builds from the reader. WriteXml writes the same properties back as attributes. Equals compares
 * all twelve, while GetHashCode mixes only five of them.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// An entry of a message comparison filter: an element of the messages (segment, field, component, sub-component)
    /// to include in or exclude from the comparison, with the condition on its value.
    /// </summary>
    public class HL7MessageComparisonFilterEntry : IXmlSerializable
    {
        #region Constants

        /// <summary>
        /// WriteXml uses these as attribute names, and being public they let code outside this
        /// class refer to the same names.
        /// </summary>
        public const string XML_ATTRIBUTE_ENABLED = "Enabled";
        public const string XML_ATTRIBUTE_OPERATOR_TYPE = "OperatorType";
        public const string XML_ATTRIBUTE_OPENING_PARENTHESES = "OpeningParentheses";
        public const string XML_ATTRIBUTE_HL7_MESSAGE_DIFFERENCE_SIDE = "HL7MessageDifferenceSide";
        public const string XML_ATTRIBUTE_SEGMENT = "Segment";
        public const string XML_ATTRIBUTE_FIELD = "Field";
        public const string XML_ATTRIBUTE_COMPONENT = "Component";
        public const string XML_ATTRIBUTE_SUB_COMPONENT = "SubComponent";
        public const string XML_ATTRIBUTE_ISTYPE = "IsType";
        public const string XML_ATTRIBUTE_OPERATION_TYPE = "OperationType";
        public const string XML_ATTRIBUTE_CRITERIA = "Criteria";
        public const string XML_ATTRIBUTE_CLOSING_PARENTHESES = "ClosingParentheses";

        #endregion

        #region Constructors

        /// <summary>
        /// A new entry is enabled, and its field, component and sub-component are -1, so it covers
        /// a whole segment. Strings stay null and the enums take their default values.
        /// </summary>
        public HL7MessageComparisonFilterEntry()
        {
            Enabled = true;
            Field = -1;
            Component = -1;
            SubComponent = -1;
        }

        /// <summary>
        /// Running this() first means a null copy leaves the entry with the defaults set above.
        /// </summary>
        public HL7MessageComparisonFilterEntry(HL7MessageComparisonFilterEntry copy) : this()
        {
            CopyProperties(copy);
        }

        #endregion

        #region Properties

        public bool Enabled { get; set; }
        public OperatorType OperatorType { get; set; }
        public string OpeningParentheses { get; set; }
        public string ClosingParentheses { get; set; }

        /// <summary>
        /// The message of the comparison the entry applies to.
        /// </summary>
        public HL7MessageDifferenceSide HL7MessageDifferenceSide { get; set; }

        public string Segment { get; set; }

        /// <summary>
        /// Field position (1-based); -1 for the whole segment.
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

        public FilterIsType IsType { get; set; }
        public FilterOperationType OperationType { get; set; }
        public string Criteria { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Each of the twelve properties must match, and strings compare by value. A null argument
        /// or an object of any other type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as HL7MessageComparisonFilterEntry;
            return other != null && Enabled == other.Enabled && OperatorType == other.OperatorType && OpeningParentheses == other.OpeningParentheses &&
                   ClosingParentheses == other.ClosingParentheses && HL7MessageDifferenceSide == other.HL7MessageDifferenceSide && Segment == other.Segment &&
                   Field == other.Field && Component == other.Component && SubComponent == other.SubComponent && IsType == other.IsType &&
                   OperationType == other.OperationType && Criteria == other.Criteria;
        }

        /// <summary>
        /// Only five properties are mixed, which is enough for Equals, since equal entries share
        /// those five values. The shifts keep positions from cancelling out: int.GetHashCode
        /// returns the value itself, so without shifting Field 1 with Component 2 would hash like
        /// Field 2 with Component 1 (1^2 == 2^1 == 3). With the shift the results are 1^512 = 513
        /// and 2^256 = 258.
        /// </summary>
        public override int GetHashCode()
        {
            return (Segment != null ? Segment.GetHashCode() : 0) ^ Field.GetHashCode() ^ (Component.GetHashCode() << 8) ^ (SubComponent.GetHashCode() << 16) ^ (Criteria != null ? Criteria.GetHashCode() : 0);
        }

        /// <summary>
        /// A null source changes nothing. Each of the twelve properties is assigned, so the result
        /// equals the source under Equals.
        /// </summary>
        private void CopyProperties(HL7MessageComparisonFilterEntry copy)
        {
            if (copy != null)
            {
                Enabled = copy.Enabled;
                OperatorType = copy.OperatorType;
                OpeningParentheses = copy.OpeningParentheses;
                ClosingParentheses = copy.ClosingParentheses;
                HL7MessageDifferenceSide = copy.HL7MessageDifferenceSide;
                Segment = copy.Segment;
                Field = copy.Field;
                Component = copy.Component;
                SubComponent = copy.SubComponent;
                IsType = copy.IsType;
                OperationType = copy.OperationType;
                Criteria = copy.Criteria;
            }
        }

        #endregion

        #region IXmlSerializable

        /// <summary>
        /// IXmlSerializable allows null here, so no schema is supplied for this type.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Every property is overwritten with the parsed entry's values. If the util returns null,
        /// CopyProperties skips it and the current values stay.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            CopyProperties(MessageComparisonConfigurationReaderUtil.ReadMessageComparisonFilterEntry(reader));
        }

        /// <summary>
        /// Only attributes are written here, on the element the serializer has already opened. A
        /// null string is written as an empty value, so null and "" produce the same XML. Booleans
        /// are written as "True" or "False", and enums as their ToString names.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_ENABLED, Enabled.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_OPERATOR_TYPE, OperatorType.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_OPENING_PARENTHESES, OpeningParentheses ?? string.Empty);
            writer.WriteAttributeString(XML_ATTRIBUTE_HL7_MESSAGE_DIFFERENCE_SIDE, HL7MessageDifferenceSide.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_SEGMENT, Segment ?? string.Empty);
            writer.WriteAttributeString(XML_ATTRIBUTE_FIELD, Field.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_COMPONENT, Component.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_SUB_COMPONENT, SubComponent.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_ISTYPE, IsType.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_OPERATION_TYPE, OperationType.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_CRITERIA, Criteria ?? string.Empty);
            writer.WriteAttributeString(XML_ATTRIBUTE_CLOSING_PARENTHESES, ClosingParentheses ?? string.Empty);
        }

        #endregion
    }
}
