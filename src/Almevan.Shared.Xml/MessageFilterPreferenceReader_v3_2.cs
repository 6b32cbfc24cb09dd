/*
 * Builds a MessageFilterPreference by streaming forward through XML from a reader placed at the
 * preference's root element. ReadMessageFilterPreference walks the root's child elements, handing
 * each DataFilter child to ReadDataFilter and each report field child to ReadReportField, and
 * skips any other child with its subtree. Each reader method consumes its whole element, start tag
 * to end tag, so the caller's loop resumes on the next sibling. Filters and fields keep their
 * document order.
 */
using System.Xml;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml
{
    public class MessageFilterPreferenceReader_v3_2 : IMessageFilterPreferenceReader
    {
        public const string XML_ATTRIBUTE_ENABLED = "Enabled";
        public const string XML_ATTRIBUTE_X_PATH = "XPath";
        public const string XML_ATTRIBUTE_IS_TYPE = "IsType";
        public const string XML_ATTRIBUTE_OPERATION_TYPE = "OperationType";
        public const string XML_ATTRIBUTE_CRITERIA = "Criteria";
        public const string XML_ATTRIBUTE_OPERATOR_TYPE = "OperatorType";
        public const string XML_ATTRIBUTE_OPENING_PARENTHESES = "OpeningParentheses";
        public const string XML_ATTRIBUTE_CLOSING_PARENTHESES = "ClosingParentheses";

        public const string XML_ELEMENT_DATA_FILTER = "DataFilter";

        public MessageFilterPreference ReadMessageFilterPreference(XmlReader reader)
        {
            var preference = new MessageFilterPreference();

            // MoveToContent passes over whitespace, comments and declarations; if no element
            // follows, as at end of input, an empty preference is returned.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // IsEmptyElement must be read before ReadStartElement moves off the element; a
                // self-closing tag has no end tag, so ReadEndElement must not be called for it.
                var isEmptyElement = reader.IsEmptyElement;
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // The loop stops once the next content is not an element, which for
                    // well-formed input is the root's closing tag.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DATA_FILTER)
                        {
                            var dataFilter = ReadDataFilter(reader);
                            preference.DataFilters.Add(dataFilter);
                        }
                        else if (reader.LocalName == MessageFilterPreference.XML_ELEMENT_REPORT_FIELD)
                        {
                            preference.ReportFields.Add(ReadReportField(reader));
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }

            return preference;
        }

        public DataFilter ReadDataFilter(XmlReader reader)
        {
            var filter = new DataFilter();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                // Attributes are read through the indexer while the reader is still on the start
                // tag; an absent attribute gives null, so XPath, Criteria and the parentheses stay
                // null when missing.
                filter.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
                filter.XPath = reader[XML_ATTRIBUTE_X_PATH];
                filter.IsType = EnumUtil.TryParse<FilterIsType>(reader[XML_ATTRIBUTE_IS_TYPE], default(FilterIsType));
                filter.OperationType = EnumUtil.TryParse<FilterOperationType>(reader[XML_ATTRIBUTE_OPERATION_TYPE], default(FilterOperationType));
                filter.Criteria = reader[XML_ATTRIBUTE_CRITERIA];
                // The two enums above pass their type's default as the second argument; the
                // operator passes OperatorType.And instead.
                filter.OperatorType = EnumUtil.TryParse<OperatorType>(reader[XML_ATTRIBUTE_OPERATOR_TYPE], OperatorType.And);
                filter.OpeningParentheses = reader[XML_ATTRIBUTE_OPENING_PARENTHESES];
                filter.ClosingParentheses = reader[XML_ATTRIBUTE_CLOSING_PARENTHESES];
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // Any child elements of a filter are skipped whole, leaving the reader just
                    // past this filter's end tag.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }

            return filter;
        }

        public ReportField ReadReportField(XmlReader reader)
        {
            var field = new ReportField();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                field.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
                field.XPath = reader[XML_ATTRIBUTE_X_PATH];
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // As with DataFilter, child content is skipped; only the Enabled and XPath
                    // attributes are kept.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }

            return field;
        }
    }
}
