/*
 * Parses the 3.0 layout of log filter selector preferences: a root element whose children are
 * selected message and segment names, filters, sort orders and distribution fields.
 * ReadLogFilterSelectorPreference dispatches each child by local name, either to a text read or to
 * ReadDataFilter, ReadDataOrder or ReadDataDistributionField, and skips anything else. The three
 * item readers take all their data from attributes on the start tag and discard any child
 * elements. Every method leaves the reader past the element it handled, which the parent loop
 * depends on to reach the next sibling.
 */
using System.Xml;

using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
	public class LogFilterSelectorPreferenceReader_v3_0 : ILogFilterSelectorPreferenceReader
	{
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

		public const string XML_ELEMENT_SELECTED_MESSAGE = "SelectedMessage";
		public const string XML_ELEMENT_SELECTED_SEGMENT = "SelectedSegment";
		public const string XML_ELEMENT_DATA_FILTER = "DataFilter";
		public const string XML_ELEMENT_DATA_ORDER = "DataOrder";
		public const string XML_ELEMENT_DATA_DISTRIBUTION_FIELD = "DataDistributionField";

		public LogFilterSelectorPreference ReadLogFilterSelectorPreference(XmlReader reader)
		{
			var logFilterSelectorPreference = new LogFilterSelectorPreference();

			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				// Taken before ReadStartElement because afterwards the reader sits on the first
				// child; a self-closing root has no end tag to read.
				var isEmptyElement = reader.IsEmptyElement;

				reader.ReadStartElement();

				if (!isEmptyElement)
				{
					// Ends at the root's end tag, where MoveToContent returns EndElement instead
					// of Element.
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						switch (reader.LocalName)
						{
							case XML_ELEMENT_SELECTED_MESSAGE:
								// ReadElementString returns the element's text and moves past its
								// end tag; it throws XmlException if the element holds child
								// elements.
								logFilterSelectorPreference.SelectedMessages.Add(reader.ReadElementString());
								break;
							case XML_ELEMENT_SELECTED_SEGMENT:
								logFilterSelectorPreference.SelectedSegments.Add(reader.ReadElementString());
								break;
							case XML_ELEMENT_DATA_FILTER:
								logFilterSelectorPreference.DataFilters.Add(ReadDataFilter(reader));
								break;
							case XML_ELEMENT_DATA_ORDER:
								logFilterSelectorPreference.DataOrders.Add(ReadDataOrder(reader));
								break;
							case XML_ELEMENT_DATA_DISTRIBUTION_FIELD:
								logFilterSelectorPreference.DataDistributionFields.Add(ReadDataDistributionField(reader));
								break;
							default:
								// Skip moves over the whole unknown subtree, so nested elements
								// never reach this switch.
								reader.Skip();
								break;
						}
					}

					reader.ReadEndElement();
				}
			}

			return logFilterSelectorPreference;
		}

		public DataFilter ReadDataFilter(XmlReader reader)
		{
			var dataFilter = new DataFilter();

			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				// Reading attributes through the indexer does not move the reader, so capturing
				// this before or after them is equivalent.
				var isEmptyElement = reader.IsEmptyElement;

				dataFilter.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
				// The second argument of each parse call is passed as the default: Is and And for
				// the enums, 1 for Field, and -1 for the repetition and component levels.
				dataFilter.IsType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_IS_TYPE], FilterIsType.Is);
				// OperationTypeValue and the parentheses are kept as raw strings, with no parsing
				// here.
				dataFilter.OperationTypeValue = reader[XML_ATTRIBUTE_OPERATION_TYPE];
				dataFilter.Criteria = reader[XML_ATTRIBUTE_CRITERIA];
				dataFilter.OperatorType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_OPERATOR_TYPE], OperatorType.And);
				dataFilter.OpeningParentheses = reader[XML_ATTRIBUTE_OPENING_PARENTHESES];
				dataFilter.ClosingParentheses = reader[XML_ATTRIBUTE_CLOSING_PARENTHESES];
				dataFilter.Segment = reader[XML_ATTRIBUTE_SEGMENT];
				dataFilter.Field = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD], 1);
				dataFilter.FieldRepetition = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD_REPETITION], -1);
				dataFilter.Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT], -1);
				dataFilter.SubComponent = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SUB_COMPONENT], -1);

				reader.ReadStartElement();

				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						// Filters carry no nested data in this version, so any child element is
						// discarded whole.
						reader.Skip();
					}

					reader.ReadEndElement();
				}
			}

			return dataFilter;
		}

		public DataOrder ReadDataOrder(XmlReader reader)
		{
			var dataOrder = new DataOrder();

			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				var isEmptyElement = reader.IsEmptyElement;

				dataOrder.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
				dataOrder.Segment = reader[XML_ATTRIBUTE_SEGMENT];
				dataOrder.Field = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD], 1);
				dataOrder.Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT], -1);
				dataOrder.SubComponent = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SUB_COMPONENT], -1);
				dataOrder.OrderType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_ORDER_TYPE], LogDataOrderType.Ascending);
				// Unlike the other numeric attributes, Position is parsed with no explicit default
				// argument.
				dataOrder.Position = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_POSITION]);

				reader.ReadStartElement();

				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						reader.Skip();
					}

					reader.ReadEndElement();
				}
			}

			return dataOrder;
		}

		public DataDistributionField ReadDataDistributionField(XmlReader reader)
		{
			var dataDistributionField = new DataDistributionField();

			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				var isEmptyElement = reader.IsEmptyElement;

				dataDistributionField.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
				dataDistributionField.Segment = reader[XML_ATTRIBUTE_SEGMENT];
				// Field is given 1 as its default argument while Component and SubComponent get
				// -1, matching ReadDataFilter and ReadDataOrder.
				dataDistributionField.Field = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD], 1);
				dataDistributionField.Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT], -1);
				dataDistributionField.SubComponent = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SUB_COMPONENT], -1);

				reader.ReadStartElement();

				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						reader.Skip();
					}

					reader.ReadEndElement();
				}
			}

			return dataDistributionField;
		}
	}
}
