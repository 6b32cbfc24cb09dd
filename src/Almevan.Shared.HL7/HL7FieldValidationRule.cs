/*
 * Describes one validation condition on an HL7 field and stores it as attributes of a single XML
 * element, one attribute per property, named by the constants below. The grouping builder receives
 * rules as a flat list. There, OperatorType decides which And or Or grouping a rule joins, and the
 * parenthesis strings say how many groups open before the rule and close after it. The copy
 * constructor duplicates every property, and GetDisplayValue renders a one-line summary.
 */
using System.Xml;
using System.Xml.Serialization;
using Almevan.Shared.HL7.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    public class HL7FieldValidationRule: IXmlSerializable
    {
        /// <summary>
        /// ReadXml and WriteXml share these attribute names, so renaming one changes the stored
        /// format and stops existing XML from supplying that property.
        /// </summary>
        public const string XML_ATTRIBUTE_INHERITED = "Inherited";
        public const string XML_ATTRIBUTE_ENABLED = "Enabled";
        public const string XML_ATTRIBUTE_OPERATOR_TYPE = "OperatorType";
        public const string XML_ATTRIBUTE_OPENING_PARENTHESES = "OpeningParentheses";
        public const string XML_ATTRIBUTE_IS_TYPE = "IsType";
        public const string XML_ATTRIBUTE_OPERATION_TYPE = "OperationType";
        public const string XML_ATTRIBUTE_CRITERIA = "Criteria";
        public const string XML_ATTRIBUTE_CLOSING_PARENTHESES = "ClosingParentheses";
        public const string XML_ATTRIBUTE_DESCRIPTION = "Description";

        #region Constructors / Initializing
        public HL7FieldValidationRule() { }

        /// <summary>
        /// Copies every property of copy; a null copy leaves all properties at their defaults.
        /// </summary>
        public HL7FieldValidationRule(HL7FieldValidationRule copy)
        {
            CopyProperties(copy);
        }
        #endregion Constructors / Initializing
        #region Properties
        public bool Inherited { get; set; }
        public bool Enabled { get; set; }
        public OperatorType OperatorType { get; set; }
        /// <summary>
        /// When groupings are built only the length of this string counts: each character opens one
        /// nested group before the rule, and each character of ClosingParentheses closes one after
        /// it.
        /// </summary>
        public string OpeningParentheses { get; set; }
        public FilterIsType IsType { get; set; }
        public FilterOperationType OperationType { get; set; }
        public string Criteria { get; set; }
        public string ClosingParentheses { get; set; }
        public string Description { get; set; }
        #endregion Properties
        #region Methods: public
        /// <summary>
        /// Joins a localized label, the display names of IsType and OperationType, Criteria and
        /// Description with single spaces; a null Criteria or Description formats as an empty slot.
        /// </summary>
        public string GetDisplayValue()
        {
            return string.Format("{0}: {1} {2} {3} {4}",
                ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7FieldValidationRule_DisplayValue"),
                FilterIsTypeUtil.GetDisplayName(IsType),
                FilterOperationTypeUtil.GetDisplayName(OperationType),
                Criteria, Description);
        }
        #endregion Methods: public
        #region Methods: private
        private void CopyProperties(HL7FieldValidationRule copy)
        {
            if (copy != null)
            {
                Inherited = copy.Inherited;
                Enabled = copy.Enabled;
                OperatorType = copy.OperatorType;
                OpeningParentheses = copy.OpeningParentheses;
                IsType = copy.IsType;
                OperationType = copy.OperationType;
                Criteria = copy.Criteria;
                ClosingParentheses = copy.ClosingParentheses;
                Description = copy.Description;
            }
        }
        #endregion Methods: private
        #region IXmlSerializable
        //Required by IXmlSerializable, not used
        public System.Xml.Schema.XmlSchema GetSchema() { return null; }
        public void ReadXml(System.Xml.XmlReader reader)
        {
            // MoveToContent skips whitespace and comments so the attributes are read from the rule
            // element itself; if no element follows, every property keeps its current value.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Must be captured before ReadStartElement, because afterwards the reader sits on
                // the next node; a self-closing element has no end tag, so ReadEndElement is
                // skipped for it.
                bool isEmptyElement = reader.IsEmptyElement;

                // A missing attribute comes back as null from the indexer; each enum is parsed
                // with an explicit second argument (Or, Is, Equals), and OperatorType alone goes
                // through the ignore-case helper.
                Inherited = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INHERITED]);
                Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
                OperatorType = EnumUtil.TryParseIgnoreCase(reader[XML_ATTRIBUTE_OPERATOR_TYPE], OperatorType.Or);
                OpeningParentheses = reader[XML_ATTRIBUTE_OPENING_PARENTHESES];
                IsType = EnumUtil.TryParse<FilterIsType>(reader[XML_ATTRIBUTE_IS_TYPE], FilterIsType.Is);
                OperationType = EnumUtil.TryParse<FilterOperationType>(reader[XML_ATTRIBUTE_OPERATION_TYPE], FilterOperationType.Equals);
                Criteria = reader[XML_ATTRIBUTE_CRITERIA];
                ClosingParentheses = reader[XML_ATTRIBUTE_CLOSING_PARENTHESES];
                Description = reader[XML_ATTRIBUTE_DESCRIPTION];

                // IXmlSerializable expects ReadXml to consume the whole element, end tag included,
                // so the caller's reader ends up past this rule.
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // Child elements are skipped unread, since every property lives in an
                    // attribute.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
        }
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // The caller writes the enclosing element, so only attributes are written here; bool
            // and enum values go out as their ToString text.
            writer.WriteAttributeString(XML_ATTRIBUTE_INHERITED, Inherited.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_ENABLED, Enabled.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_OPERATOR_TYPE, OperatorType.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_OPENING_PARENTHESES, OpeningParentheses);
            writer.WriteAttributeString(XML_ATTRIBUTE_IS_TYPE, IsType.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_OPERATION_TYPE, OperationType.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_CRITERIA, Criteria);
            writer.WriteAttributeString(XML_ATTRIBUTE_CLOSING_PARENTHESES, ClosingParentheses);
            writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, Description);
        }
        #endregion IXmlSerializable
    }
}
