/*
 * Holds a log filter selection: chosen message and segment names plus data filters, orderings and
 * distribution fields. Every list is created empty in the constructor, so none is null unless a
 * caller assigns null. WriteXml writes a Version attribute and then the five groups in a fixed
 * order. ReadXml parses through a reader utility and merges the result into this instance.
 */
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.HL7
{
	/// <summary>
	/// Contains selected message, segments & data in a csv format.
	/// </summary>
	public class LogFilterSelectorPreference : IXmlSerializable
	{
		public const string CURRENT_VERSION = "3.6";

		public const string XML_ELEMENT_SELECTED_MESSAGE = "SelectedMessage";
		public const string XML_ELEMENT_SELECTED_SEGMENT = "SelectedSegment";
		public const string XML_ELEMENT_DATA_FILTER = "DataFilter";
		public const string XML_ELEMENT_DATA_ORDER = "DataOrder";
		public const string XML_ELEMENT_DATA_DISTRIBUTION_FIELD = "DataDistributionField";

		public const string XML_ATTRIBUTE_VERSION = "Version";

		public LogFilterSelectorPreference()
		{
			SelectedMessages = new List<string>();
			SelectedSegments = new List<string>();
			DataFilters = new List<DataFilter>();
			DataOrders = new List<DataOrder>();
			DataDistributionFields = new List<DataDistributionField>();
		}

		public List<string> SelectedMessages { get; set; }
		public List<string> SelectedSegments { get; set; }
		public List<DataFilter> DataFilters { get; set; }
		public List<DataOrder> DataOrders { get; set; }
		public List<DataDistributionField> DataDistributionFields { get; set; }

		#region IXmlSerializable Members

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			// The loaded lists are appended to the existing ones rather than replacing them; an
			// instance made by the default constructor starts empty, so it ends up holding just
			// the loaded content.
			LogFilterSelectorPreference loadedLogFilterSelectorPreference = LogFilterSelectorPreferenceReaderUtil.ReadLogFilterSelectorPreference(reader);

			CopyProperties(loadedLogFilterSelectorPreference);
		}

		public void WriteXml(XmlWriter writer)
		{
			// All five groups are handed to the writers whatever their size, unlike the
			// de-identification settings, which skip empty lists.
			writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, CURRENT_VERSION);

			XmlUtil.WriteStringEnumerable(writer, XML_ELEMENT_SELECTED_MESSAGE, SelectedMessages);
			XmlUtil.WriteStringEnumerable(writer, XML_ELEMENT_SELECTED_SEGMENT, SelectedSegments);
			XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_DATA_FILTER, DataFilters);
			XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_DATA_ORDER, DataOrders);
			XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_DATA_DISTRIBUTION_FIELD, DataDistributionFields);
		}

		private void CopyProperties(LogFilterSelectorPreference logFilterSelectorPreference)
		{
			// A null result from the reader leaves every list unchanged.
			if (logFilterSelectorPreference != null)
			{
				SelectedMessages.AddRange(logFilterSelectorPreference.SelectedMessages);
				SelectedSegments.AddRange(logFilterSelectorPreference.SelectedSegments);
				DataFilters.AddRange(logFilterSelectorPreference.DataFilters);
				DataOrders.AddRange(logFilterSelectorPreference.DataOrders);
				DataDistributionFields.AddRange(logFilterSelectorPreference.DataDistributionFields);
			}
		}
		#endregion
	}
}
