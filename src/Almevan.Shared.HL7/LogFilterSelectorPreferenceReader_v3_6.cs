/*
 * Builds a LogFilterSelectorPreference from one XML element, read forward-only with an XmlReader.
 * Text children become selected message and segment names. DataFilter, DataOrder and
 * DataDistributionField children are each passed to their own method, which reads the element's
 * attributes and consumes the whole element. Every method follows the same contract: it moves to
 * the element with MoveToContent and reads attributes before ReadStartElement leaves the start
 * tag. It then skips any child it does not handle and leaves the reader just after the element's
 * end, so the calling loop can carry on with the next sibling.
 */
using System.Xml;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    public class LogFilterSelectorPreferenceReader_v3_6 : ILogFilterSelectorPreferenceReader
    {
        #region Constants

        /// <summary>
        /// These attribute names are shared by the three child readers below, so changing one
        /// changes what is read for filters, orders and distribution fields alike.
        /// </summary>
        public const string XML_ATTRIBUTE_ENABLED = "Enabled";
        public const string XML_ATTRIBUTE_IS_TYPE = "IsType";
        public const string XML_ATTRIBUTE_OPERATION_TYPE = "OperationType";
        public const string XML_ATTRIBUTE_CRITERIA = "Criteria";
        public const string XML_ATTRIBUTE_OPERATOR_TYPE = "OperatorType";
        public const string XML_ATTRIBUTE_OPENING_PARENTHESES = "OpeningParentheses";
        public const string XML_ATTRIBUTE_CLOSING_PARENTHESES = "ClosingParentheses";
        public const string XML_ATTRIBUTE_SEGMENT = "Segment";
        public const string XML_ATTRIBUTE_FIELD = "Field";
        public const string XML_ATTRIBUTE_FIELD_REPETITION = "FieldRepetition";
        public const string XML_ATTRIBUTE_COMPONENT = "Component";
        public const string XML_ATTRIBUTE_SUB_COMPONENT = "SubComponent";
        public const string XML_ATTRIBUTE_ORDER_TYPE = "OrderType";
        public const string XML_ATTRIBUTE_POSITION = "Position";
        public const string XML_ATTRIBUTE_DESCRIPTION = "Description";

        /// <summary>
        /// These are matched against LocalName in the preference loop, so a namespace prefix on a
        /// child does not stop the match; any other child name is skipped rather than rejected.
        /// </summary>
        public const string XML_ELEMENT_SELECTED_MESSAGE = "SelectedMessage";
        public const string XML_ELEMENT_SELECTED_SEGMENT = "SelectedSegment";
        public const string XML_ELEMENT_DATA_FILTER = "DataFilter";
        public const string XML_ELEMENT_DATA_ORDER = "DataOrder";
        public const string XML_ELEMENT_DATA_DISTRIBUTION_FIELD = "DataDistributionField";

        #endregion

        #region Read Preference

        /// <summary>
        /// If MoveToContent does not land on an element (for example at end of input), an empty
        /// preference is returned and no element is consumed. Repeated children accumulate: two
        /// SelectedMessage elements add two names, in document order.
        /// </summary>
        public LogFilterSelectorPreference ReadLogFilterSelectorPreference(XmlReader reader)
        {
            LogFilterSelectorPreference result = new LogFilterSelectorPreference();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // This flag is captured before ReadStartElement, because after that call the
                // reader no longer sits on the element. A self-closing element has no end tag, so
                // the loop and ReadEndElement must both be skipped for it.
                bool isEmptyElement = reader.IsEmptyElement;
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // The loop stops at the first content node that is not an element, normally
                    // the closing tag consumed below. Each branch must move past its element, or
                    // MoveToContent would return the same node again.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        switch (reader.LocalName)
                        {
                            // ReadElementString returns the text-only content and moves past the
                            // end tag; a child element nested inside SelectedMessage or
                            // SelectedSegment makes it throw.
                            case XML_ELEMENT_SELECTED_MESSAGE: result.SelectedMessages.Add(reader.ReadElementString());
                                break;

                            case XML_ELEMENT_SELECTED_SEGMENT: result.SelectedSegments.Add(reader.ReadElementString());
                                break;

                            case XML_ELEMENT_DATA_FILTER: 
                                result.DataFilters.Add(ReadDataFilter(reader));
                                break;

                            case XML_ELEMENT_DATA_ORDER:
                                result.DataOrders.Add(ReadDataOrder(reader));
                                break;

                            case XML_ELEMENT_DATA_DISTRIBUTION_FIELD:
                                result.DataDistributionFields.Add(ReadDataDistributionField(reader));
                                break;

                            default:
                                reader.Skip();
                                break;
                        }
                    }
                    // This consumes the closing tag, so the caller continues after this element.
                    reader.ReadEndElement();
                }
            }
            return result;
        }

        public DataFilter ReadDataFilter(XmlReader reader)
        {
            DataFilter result = new DataFilter();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // Attributes must be read now, while the reader is still on the start tag. A
                // missing attribute makes the indexer return null, and that null is what the parse
                // helpers receive.
                result.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
                result.IsType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_IS_TYPE], FilterIsType.Is);
                // OperationType is kept as the raw attribute string, whereas IsType and
                // OperatorType are converted to enums through EnumUtil.
                result.OperationTypeValue = reader[XML_ATTRIBUTE_OPERATION_TYPE];
                result.Criteria = reader[XML_ATTRIBUTE_CRITERIA];
                result.OperatorType = EnumUtil.TryParseIgnoreCase(reader[XML_ATTRIBUTE_OPERATOR_TYPE], OperatorType.And);
                result.OpeningParentheses = reader[XML_ATTRIBUTE_OPENING_PARENTHESES];
                result.ClosingParentheses = reader[XML_ATTRIBUTE_CLOSING_PARENTHESES];
                result.Segment = reader[XML_ATTRIBUTE_SEGMENT];
                // Field passes 1 as its fallback, while repetition, component and subcomponent
                // pass -1. An element carrying only Segment therefore reaches these helpers with
                // null and those fallback values.
                result.Field = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD], 1);
                result.FieldRepetition = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD_REPETITION], -1);
                result.Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT], -1);
                result.SubComponent = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SUB_COMPONENT], -1);
                result.Description = reader[XML_ATTRIBUTE_DESCRIPTION];

                // This consumes the start tag, or the whole element when it is self-closing.
                // Nested children are skipped, because a filter takes all its values from
                // attributes.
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

        public DataOrder ReadDataOrder(XmlReader reader)
        {
            DataOrder result = new DataOrder();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // This follows the same attribute-first order as ReadDataFilter. Position is the
                // only number here parsed without an explicit fallback argument, and OrderType
                // passes Ascending.
                result.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
                result.Segment = reader[XML_ATTRIBUTE_SEGMENT];
                result.Field = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD], 1);
                result.Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT], -1);
                result.SubComponent = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SUB_COMPONENT], -1);
                result.OrderType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_ORDER_TYPE], LogDataOrderType.Ascending);
                result.Position = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_POSITION]);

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

        public DataDistributionField ReadDataDistributionField(XmlReader reader)
        {
            DataDistributionField result = new DataDistributionField();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // Only Enabled and the field location are read here, with the same fallbacks as
                // DataOrder; there is no ordering or position attribute.
                result.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
                result.Segment = reader[XML_ATTRIBUTE_SEGMENT];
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

        #endregion
    }
}
