/*
 * Parses an XML de-identification rules document into a DeIdentificationRules object. It supports
 * two element-naming schemes that are otherwise parsed the same way. ReadDeIdentificationRules
 * walks the root's child elements and hands each recognised one to ReadDeIdentificationField or
 * ReadDeIdentificationDataType. Any other element is skipped whole. Each item reader takes its
 * settings from attributes on the start tag, then passes any Generator children to that item's
 * Generator.ReadXml. Every loop relies on each call moving the reader past the element it handled;
 * otherwise MoveToContent would keep returning the same element.
 */
using System.Xml;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
	/// <summary>
	/// Reader for the scheme whose child elements are named DeIdentificationField and
	/// DeIdentificationDataType.
	/// </summary>
	public class DeIdentificationRulesReader_v3_5 : IDeIdentificationRulesReader
	{
		public const string XML_ATTRIBUTE_ENABLED = "Enabled";
		public const string XML_ATTRIBUTE_DATA_TYPE = "DataType";
		public const string XML_ATTRIBUTE_SEGMENT = "Segment";
		public const string XML_ATTRIBUTE_FIELD = "Field";
		public const string XML_ATTRIBUTE_COMPONENT = "Component";
		public const string XML_ATTRIBUTE_SUB_COMPONENT = "SubComponent";
		public const string XML_ATTRIBUTE_IS_ID = "IsId";

		public const string XML_ELEMENT_DE_IDENTIFICATION_FIELD = "DeIdentificationField";
		public const string XML_ELEMENT_DE_IDENTIFICATION_DATA_TYPE = "DeIdentificationDataType";
		public const string XML_ELEMENT_GENERATOR = "Generator";

		/// <summary>
		/// If MoveToContent does not land on an element, for example on an empty stream, an empty
		/// rules object is returned and nothing is consumed.
		/// </summary>
		public DeIdentificationRules ReadDeIdentificationRules(XmlReader reader)
		{
			DeIdentificationRules rules = new DeIdentificationRules();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				// IsEmptyElement must be captured before ReadStartElement, because that call moves
				// the reader. For a self-closing root such as <Rules/>, ReadStartElement already
				// consumes the whole element, and calling ReadEndElement would then throw.
				bool isEmptyElement = reader.IsEmptyElement;
				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					// MoveToContent skips whitespace and comments. The loop stops at the parent's
					// end tag, which ReadEndElement then consumes, so the reader is left just
					// after this element for the caller.
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == XML_ELEMENT_DE_IDENTIFICATION_FIELD)
						{
							rules.Fields.Add(ReadDeIdentificationField(reader));
						}
						else if (reader.LocalName == XML_ELEMENT_DE_IDENTIFICATION_DATA_TYPE)
						{
							rules.DataTypes.Add(ReadDeIdentificationDataType(reader));
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
			return rules;
		}

		/// <summary>
		/// Attributes are read before ReadStartElement because the XmlReader indexer only sees
		/// attributes while positioned on the start tag. An absent attribute yields null, so
		/// Segment stays null when missing. -1 is passed as the fallback for the three position
		/// numbers.
		/// </summary>
		public DeIdentificationField ReadDeIdentificationField(XmlReader reader)
		{
			DeIdentificationField item = new DeIdentificationField();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				bool isEmptyElement = reader.IsEmptyElement;
				item.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
				item.Segment = reader[XML_ATTRIBUTE_SEGMENT];
				item.Field = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD], -1);
				item.Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT], -1);
				item.SubComponent = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SUB_COMPONENT], -1);
				item.IsId = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_ID]);

				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == XML_ELEMENT_GENERATOR)
						{
							// Each Generator child reads into the same Generator instance, so a
							// second Generator element is read on top of the first.
							item.Generator.ReadXml(reader);
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
			return item;
		}

		/// <summary>
		/// Data-type rules carry only Enabled, DataType and Component. Segment, Field, SubComponent
		/// and IsId are never set here and keep their defaults.
		/// </summary>
		public DeIdentificationDataType ReadDeIdentificationDataType(XmlReader reader)
		{
			DeIdentificationDataType item = new DeIdentificationDataType();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				bool isEmptyElement = reader.IsEmptyElement;
				item.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
				item.DataType = reader[XML_ATTRIBUTE_DATA_TYPE];
				item.Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT], -1);

				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == XML_ELEMENT_GENERATOR)
						{
							item.Generator.ReadXml(reader);
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
			return item;
		}
	}

	/// <summary>
	/// Reader for the scheme whose child elements are named DataElement and DataTypeElement. The
	/// attribute names and all parsing steps match the other reader.
	/// </summary>
	public class DeIdentificationRulesReader_v3_1 : IDeIdentificationRulesReader
	{
		public const string XML_ATTRIBUTE_ENABLED = "Enabled";
		public const string XML_ATTRIBUTE_DATA_TYPE = "DataType";
		public const string XML_ATTRIBUTE_SEGMENT = "Segment";
		public const string XML_ATTRIBUTE_FIELD = "Field";
		public const string XML_ATTRIBUTE_COMPONENT = "Component";
		public const string XML_ATTRIBUTE_SUB_COMPONENT = "SubComponent";
		public const string XML_ATTRIBUTE_IS_ID = "IsId";

		public const string XML_ELEMENT_DATA_ELEMENT = "DataElement";
		public const string XML_ELEMENT_DATA_TYPE_ELEMENT = "DataTypeElement";
		public const string XML_ELEMENT_GENERATOR = "Generator";

		public DeIdentificationRules ReadDeIdentificationRules(XmlReader reader)
		{
			DeIdentificationRules rules = new DeIdentificationRules();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				bool isEmptyElement = reader.IsEmptyElement;
				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						// A DataElement produces the same DeIdentificationField type that the
						// other scheme builds from DeIdentificationField.
						if (reader.LocalName == XML_ELEMENT_DATA_ELEMENT)
						{
							rules.Fields.Add(ReadDeIdentificationField(reader));
						}
						else if (reader.LocalName == XML_ELEMENT_DATA_TYPE_ELEMENT)
						{
							rules.DataTypes.Add(ReadDeIdentificationDataType(reader));
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
			return rules;
		}

		public DeIdentificationField ReadDeIdentificationField(XmlReader reader)
		{
			DeIdentificationField item = new DeIdentificationField();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				bool isEmptyElement = reader.IsEmptyElement;
				item.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
				item.Segment = reader[XML_ATTRIBUTE_SEGMENT];
				item.Field = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD], -1);
				item.Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT], -1);
				item.SubComponent = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SUB_COMPONENT], -1);
				item.IsId = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_ID]);

				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == XML_ELEMENT_GENERATOR)
						{
							item.Generator.ReadXml(reader);
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
			return item;
		}

		public DeIdentificationDataType ReadDeIdentificationDataType(XmlReader reader)
		{
			DeIdentificationDataType item = new DeIdentificationDataType();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				bool isEmptyElement = reader.IsEmptyElement;
				item.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
				item.DataType = reader[XML_ATTRIBUTE_DATA_TYPE];
				item.Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT], -1);

				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == XML_ELEMENT_GENERATOR)
						{
							item.Generator.ReadXml(reader);
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
			return item;
		}
	}
}
