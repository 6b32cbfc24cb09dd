/*
 * Describes one HL7 location (segment, field, component, sub-component) with an on/off flag, and
 * stores it as XML attributes on the current element. Writing emits the five attributes directly.
 * Reading passes the reader to LogFilterSelectorPreferenceReaderUtil.ReadDataDistributionField and
 * copies the returned values onto this instance. The copy constructor and the reading path both
 * use CopyProperties. The attribute name constants are public, so other code can use the same
 * names.
 */
using System.Xml;
using System.Xml.Serialization;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
	public class DataDistributionField : IXmlSerializable
	{
		#region Constants

		public const string XML_ATTRIBUTE_ENABLED = "Enabled";

		public const string XML_ATTRIBUTE_SEGMENT = "Segment";

		public const string XML_ATTRIBUTE_FIELD = "Field";

		public const string XML_ATTRIBUTE_COMPONENT = "Component";

		public const string XML_ATTRIBUTE_SUB_COMPONENT = "SubComponent";

		#endregion

		#region Constructor(s)

		public DataDistributionField()
		{
		}

		/// <summary>
		/// Copy constructor. A null copy leaves every property at its default: Enabled false,
		/// Segment null and the numbers 0.
		/// </summary>
		public DataDistributionField(DataDistributionField copy)
		{
			CopyProperties(copy);
		}

		#endregion

		#region Public properties

		[System.Runtime.Serialization.DataMember(IsRequired = true)]
		public bool Enabled { get; set; }

		[System.Runtime.Serialization.DataMember(IsRequired = true)]
		public string Segment { get; set; }

		[System.Runtime.Serialization.DataMember(IsRequired = true)]
		public int Field { get; set; }

		[System.Runtime.Serialization.DataMember(IsRequired = true)]
		public int Component { get; set; }

		[System.Runtime.Serialization.DataMember(IsRequired = true)]
		public int SubComponent { get; set; }
		
		#endregion

		#region IXmlSerializable Implementation

		/// <summary>
		/// No schema is supplied, which IXmlSerializable allows by returning null here.
		/// </summary>
		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Parsing is left to the shared utility. If it returns null, this instance keeps its
		/// current values because CopyProperties ignores null.
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			DataDistributionField dataDistributionField =
				LogFilterSelectorPreferenceReaderUtil.ReadDataDistributionField(reader);

			// Copy read properties
			CopyProperties(dataDistributionField);
		}

		public void WriteXml(XmlWriter writer)
		{
			// Only attributes are written, with no start or end element, so the caller must
			// already have opened the element. Enabled is written as "True" or "False".
			writer.WriteAttributeString(DataDistributionField.XML_ATTRIBUTE_ENABLED, Enabled.ToString());
			writer.WriteAttributeString(DataDistributionField.XML_ATTRIBUTE_SEGMENT, Segment);
			writer.WriteAttributeString(DataDistributionField.XML_ATTRIBUTE_FIELD, Field.ToString());
			writer.WriteAttributeString(DataDistributionField.XML_ATTRIBUTE_COMPONENT, Component.ToString());
			writer.WriteAttributeString(DataDistributionField.XML_ATTRIBUTE_SUB_COMPONENT, SubComponent.ToString());
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Copies all five values one by one. A null source is skipped instead of throwing.
		/// </summary>
		private void CopyProperties(DataDistributionField dataDistributionField)
		{
			if (dataDistributionField != null)
			{
				Enabled = dataDistributionField.Enabled;
				Segment = dataDistributionField.Segment;
				Field = dataDistributionField.Field;
				Component = dataDistributionField.Component;
				SubComponent = dataDistributionField.SubComponent;
			}
		}

		#endregion
	}
}
