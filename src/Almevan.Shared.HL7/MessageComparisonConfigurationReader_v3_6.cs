/*
 * Reads a MessageComparisonConfiguration from XML in this reader's layout. Comparison switches
 * come from attributes on the root, while the reference specification path, the identification
 * block and the filter block come from child elements. Each block has its own method, which reads
 * attributes first, walks the children it knows and skips the rest. It then leaves the reader
 * after the block's end tag, so the calling loop continues with the next sibling. The
 * identification holds a ConsiderIdAsNumeric flag and a list of field locations. The filter holds
 * a type and a list of entries, each built from attributes.
 */
using System.Xml;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    public partial class MessageComparisonConfigurationReader_v3_6 : IMessageComparisonConfigurationReader
    {
        #region Constants

        private const string XML_ATTRIBUTE_IGNORE_EMPTY_FIELDS = "IgnoreEmptyFields";
        private const string XML_ATTRIBUTE_CASE_SENSITIVE_COMPARISON = "CaseSensitiveComparison";
        private const string XML_ATTRIBUTE_COMPARE_MESSAGE_BY = "CompareMessageBy";
        private const string XML_ATTRIBUTE_SEGMENT = "Segment";
        private const string XML_ATTRIBUTE_FIELD = "Field";
        private const string XML_ATTRIBUTE_COMPONENT = "Component";
        private const string XML_ATTRIBUTE_SUB_COMPONENT = "SubComponent";
        private const string XML_ATTRIBUTE_TYPE = "Type";
        private const string XML_ATTRIBUTE_ENABLED = "Enabled";
        private const string XML_ATTRIBUTE_OPERATOR_TYPE = "OperatorType";
        private const string XML_ATTRIBUTE_OPENING_PARENTHESES = "OpeningParentheses";
        private const string XML_ATTRIBUTE_HL7_MESSAGE_DIFFERENCE_SIDE = "HL7MessageDifferenceSide";
        private const string XML_ATTRIBUTE_ISTYPE = "IsType";
        private const string XML_ATTRIBUTE_OPERATION_TYPE = "OperationType";
        private const string XML_ATTRIBUTE_CRITERIA = "Criteria";
        private const string XML_ATTRIBUTE_CLOSING_PARENTHESES = "ClosingParentheses";

        /// <summary>
        /// Unlike the attribute constants above, ConsiderIdAsNumeric names a child element in this
        /// layout, and its value is taken from that element's text.
        /// </summary>
        private const string XML_ELEMENT_CONSIDER_ID_AS_NUMERIC = "ConsiderIdAsNumeric";
        private const string XML_ELEMENT_REFERENCE_SPECIFICATION_PATH = "ReferenceSpecificationPath";
        private const string XML_ELEMENT_MESSAGE_COMPARISON_IDENTIFICATION = "MessageComparisonIdentification";
        private const string XML_ELEMENT_MESSAGE_COMPARISON_FILTER = "MessageComparisonFilter";
        /// <summary>
        /// Identification fields and filter entries share the element name Field and are told apart
        /// only by their parent. The Field attribute constant has the same text but names an
        /// attribute on those elements.
        /// </summary>
        private const string XML_ELEMENT_MESSAGE_COMPARISON_IDENTIFICATION_FIELD = "Field";
        private const string XML_ELEMENT_MESSAGE_COMPARISON_FILTER_ENTRY = "Field";

        #endregion

        #region Read Configuration 

        /// <summary>
        /// If the reader is not on an element, the configuration comes back exactly as its
        /// constructor left it. Repeated children overwrite rather than add: a second
        /// ReferenceSpecificationPath or MessageComparisonFilter replaces the first.
        /// </summary>
        public MessageComparisonConfiguration ReadMessageComparisonConfiguration(XmlReader reader)
        {
            MessageComparisonConfiguration result = new MessageComparisonConfiguration();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // Root attributes must be read before ReadStartElement moves off the start tag.
                // IgnoreEmptyFields passes false, CaseSensitiveComparison passes true and
                // CompareMessageBy passes Position as fallbacks.
                result.IgnoreEmptyFields = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IGNORE_EMPTY_FIELDS], false);
                result.CaseSensitiveComparison = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_CASE_SENSITIVE_COMPARISON], true);
                result.CompareMessageBy = EnumUtil.TryParse(reader[XML_ATTRIBUTE_COMPARE_MESSAGE_BY], CompareMessageByType.Position);

                reader.ReadStartElement();
                // A self-closing root has no children and no end tag, so both the loop and
                // ReadEndElement are skipped for it.
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        switch (reader.LocalName)
                        {
                            case XML_ELEMENT_REFERENCE_SPECIFICATION_PATH:
                                result.ReferenceSpecificationPath = reader.ReadElementString();
                                break;
                            case XML_ELEMENT_MESSAGE_COMPARISON_IDENTIFICATION:
                                result.MessageComparisonIdentification = ReadMessageComparisonIdentification(reader);
                                break;
                            case XML_ELEMENT_MESSAGE_COMPARISON_FILTER:
                                result.MessageComparisonFilter = ReadMessageComparisonFilter(reader);
                                break;
                            default:
                                reader.Skip();
                                break;
                        }
                    }
                    // This consumes the root's closing tag, leaving the reader on whatever follows
                    // the configuration.
                    reader.ReadEndElement();
                }
            }
            return result;
        }

        public HL7MessageComparisonIdentification ReadMessageComparisonIdentification(XmlReader reader)
        {
            HL7MessageComparisonIdentification result = new HL7MessageComparisonIdentification();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // Read sub elements
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // This switch matches on Name, which includes any namespace prefix, while
                        // the other loops in this file match on LocalName. A prefixed child
                        // therefore falls to the default branch and is skipped.
                        switch (reader.Name)
                        {
                            // Passing the name makes ReadElementString check that the element is
                            // ConsiderIdAsNumeric; it then returns the text and moves past the end
                            // tag. A repeated element overwrites the flag, whereas repeated Field
                            // children are all added.
                            case XML_ELEMENT_CONSIDER_ID_AS_NUMERIC: result.ConsiderIdAsNumeric = FormatUtil.TryParseBool(reader.ReadElementString(XML_ELEMENT_CONSIDER_ID_AS_NUMERIC));
                                break;

                            case XML_ELEMENT_MESSAGE_COMPARISON_IDENTIFICATION_FIELD: result.Fields.Add(ReadMessageComparisonIdentificationField(reader));
                                break;

                            default:
                                reader.Skip();
                                break;
                        }
                    }
                    // Read end element
                    reader.ReadEndElement();
                }
            }
            return result;
        }

        public HL7MessageComparisonIdentificationField ReadMessageComparisonIdentificationField(XmlReader reader)
        {
            HL7MessageComparisonIdentificationField result = new HL7MessageComparisonIdentificationField();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                result.Segment = reader[XML_ATTRIBUTE_SEGMENT];
                // Identification fields pass 1 as the Field fallback, while filter entries pass
                // -1. The same missing attribute is therefore handled differently in the two
                // blocks.
                result.Field = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD], 1);
                result.Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT], -1);
                result.SubComponent = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SUB_COMPONENT], -1);

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    // Read sub elements
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }

                    // Read end element
                    reader.ReadEndElement();
                }
            }
            return result;
        }

        public HL7MessageComparisonFilter ReadMessageComparisonFilter(XmlReader reader)
        {
            HL7MessageComparisonFilter result = new HL7MessageComparisonFilter();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                // Type passes Exclude as its fallback and is read while the reader is still on the
                // start tag.
                result.Type = EnumUtil.TryParse(reader[XML_ATTRIBUTE_TYPE], HL7MessageComparisonFilterType.Exclude);

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    // Read Fields
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Only Field children become entries, appended in document order; any
                        // other child is skipped.
                        if (reader.LocalName == XML_ELEMENT_MESSAGE_COMPARISON_FILTER_ENTRY)
                        {
                            result.Fields.Add(ReadMessageComparisonFilterEntry(reader));
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    // Read end element
                    reader.ReadEndElement();
                }
            }
            return result;
        }

        public HL7MessageComparisonFilterEntry ReadMessageComparisonFilterEntry(XmlReader reader)
        {
            HL7MessageComparisonFilterEntry result = new HL7MessageComparisonFilterEntry();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // Enabled passes true as its fallback here, whereas ReadDataFilter in the
                // preference reader passes no fallback for the same attribute.
                result.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED], true);
                result.OperatorType = EnumUtil.TryParseIgnoreCase(reader[XML_ATTRIBUTE_OPERATOR_TYPE], OperatorType.And);
                result.OpeningParentheses = reader[XML_ATTRIBUTE_OPENING_PARENTHESES];
                // OperatorType is the only enum read through TryParseIgnoreCase. The side, IsType
                // and OperationType attributes use TryParse with Message1, Is and Exists as
                // fallbacks.
                result.HL7MessageDifferenceSide = EnumUtil.TryParse(reader[XML_ATTRIBUTE_HL7_MESSAGE_DIFFERENCE_SIDE], HL7MessageDifferenceSide.Message1);
                result.Segment = reader[XML_ATTRIBUTE_SEGMENT];
                result.Field = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD], -1);
                result.Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT], -1);
                result.SubComponent = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SUB_COMPONENT], -1);
                result.IsType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_ISTYPE], FilterIsType.Is);
                result.OperationType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_OPERATION_TYPE], FilterOperationType.Exists);
                result.Criteria = reader[XML_ATTRIBUTE_CRITERIA];
                result.ClosingParentheses = reader[XML_ATTRIBUTE_CLOSING_PARENTHESES];

                // Nested children are skipped, because every entry value comes from the attributes
                // above.
                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    // Read sub elements
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }

                    // Read end element
                    reader.ReadEndElement();
                }
            }
            return result;
        }

        #endregion
    }
}
