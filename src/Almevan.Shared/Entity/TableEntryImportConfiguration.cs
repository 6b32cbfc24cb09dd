/*
 * Holds settings for importing table entries and serializes them to XML. The top-level settings
 * are a skip-first-line flag and a nested set of column indexes. Reading delegates to
 * TableEntryImportConfigurationReaderUtil, which builds a separate instance; its values are then
 * copied into this one. Writing emits a version attribute, the flag and the nested index element.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;
using System.Linq;

namespace Almevan.Shared.Entity
{
	public class TableEntryImportConfiguration : IXmlSerializable
	{
		/// <summary>
		/// Written by WriteXml on every save, whatever version was read in.
		/// </summary>
		private const string VERSION = "3.8";
		public const string XML_ATTRIBUTE_VERSION = "Version";
		private const string XML_ATTRIBUTE_SKIP_FIRST_LINE = "SkipFirstLine";
		private const string XML_ELEMENT_ATTRIBUTE_INDEXES = "AttributeIndexes";

		public TableEntryImportConfiguration()
		{ }

		public bool SkipFirstLine { get; set; }
		public AttributeIndexesConfiguration AttributeIndexes { get; set; }
		
		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			// The reader utility returns a new instance instead of filling this one, so its values
			// are copied over.
			var configuration = TableEntryImportConfigurationReaderUtil.ReadTableEntryImportConfiguration(reader);
			this.CopyProperties(configuration);
		}

		public void WriteXml(XmlWriter writer)
		{
			writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, VERSION);
			// bool.ToString writes "True" or "False".
			writer.WriteAttributeString(XML_ATTRIBUTE_SKIP_FIRST_LINE, SkipFirstLine.ToString());
			writer.WriteXmlSerializable(XML_ELEMENT_ATTRIBUTE_INDEXES, this.AttributeIndexes);
		}

		private void CopyProperties(TableEntryImportConfiguration copy)
		{
			// A null result leaves the current values unchanged; AttributeIndexes is copied by
			// reference.
			if (copy != null)
			{
				this.SkipFirstLine = copy.SkipFirstLine;
				this.AttributeIndexes = copy.AttributeIndexes;
			}
		}

		/// <summary>
		/// Integer indexes of the description, value and comment, plus named custom properties
		/// mapped to integer indexes.
		/// </summary>
		public class AttributeIndexesConfiguration : IXmlSerializable
		{
			private const string XML_ATTRIBUTE_DESCRIPTION = "Description";
			private const string XML_ATTRIBUTE_VALUE = "Value";
			private const string XML_ATTRIBUTE_COMMENT = "Comment";
			private const string XML_ELEMENT_CUSTOM_PROPERTY = "CustomProperty";

			public int Description { get; set; }
			public int Value { get; set; }
			public int Comment { get; set; }
			public Dictionary<string, int> CustomProperties { get; set; }

			public XmlSchema GetSchema()
			{
				return null;
			}

			public void ReadXml(XmlReader reader)
			{
				var configuration = TableEntryImportConfigurationReaderUtil.ReadAttributeIndexesConfiguration(reader);
				this.CopyProperties(configuration);
			}

			public void WriteXml(XmlWriter writer)
			{
				writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, Description.ToString());
				writer.WriteAttributeString(XML_ATTRIBUTE_VALUE, Value.ToString());
				writer.WriteAttributeString(XML_ATTRIBUTE_COMMENT, Comment.ToString());
				// Values are turned into strings for the writer; a null dictionary passes null on
				// through the null-conditional operator.
				writer.WriteKeyValueEnumerable(XML_ELEMENT_CUSTOM_PROPERTY, CustomProperties?.ToDictionary(x => x.Key, x => x.Value.ToString()));
			}

			private void CopyProperties(AttributeIndexesConfiguration copy)
			{
				if (copy != null)
				{
					this.Description = copy.Description;
					this.Value = copy.Value;
					this.Comment = copy.Comment;
					this.CustomProperties = copy.CustomProperties;
				}
			}
		}
	}
}
