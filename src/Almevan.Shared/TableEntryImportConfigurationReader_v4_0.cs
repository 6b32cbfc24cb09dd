/*
 * Reads table-entry import settings in the 4.0 XML layout. ReadTableEntryImportConfiguration takes
 * SkipFirstLine from an attribute and passes each AttributeIndexes child to
 * ReadAttributeIndexesConfiguration, skipping other children. That method reads the Description,
 * Value and Comment column indexes from attributes. It also collects CustomProperty children into
 * a dictionary of name to index.
 */
using Almevan.Shared.Entity;
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Xml;

namespace Almevan.Shared
{
    public class TableEntryImportConfigurationReader_v4_0 : ITableEntryImportConfigurationReader
    {
        private const string XML_ATTRIBUTE_SKIP_FIRST_LINE = "SkipFirstLine";
        private const string XML_ATTRIBUTE_DESCRIPTION = "Description";
        private const string XML_ATTRIBUTE_VALUE = "Value";
        private const string XML_ATTRIBUTE_COMMENT = "Comment";
        private const string XML_ELEMENT_ATTRIBUTE_INDEXES = "AttributeIndexes";
        private const string XML_ELEMENT_CUSTOM_PROPERTY = "CustomProperty";

        public TableEntryImportConfiguration ReadTableEntryImportConfiguration(XmlReader reader)
        {
            var toReturn = new TableEntryImportConfiguration();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement; a self-closing element has no children or end
                // tag to process.
                bool isEmptyElement = reader.IsEmptyElement;

                // Read before ReadStartElement, while the attributes are still reachable on the
                // start tag.
                toReturn.SkipFirstLine = reader[XML_ATTRIBUTE_SKIP_FIRST_LINE].TryParseBool();

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_ATTRIBUTE_INDEXES)
                        {
                            // A repeated AttributeIndexes element replaces the one read before it.
                            toReturn.AttributeIndexes = ReadAttributeIndexesConfiguration(reader);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }

            return toReturn;
        }

        public TableEntryImportConfiguration.AttributeIndexesConfiguration ReadAttributeIndexesConfiguration(XmlReader reader)
        {
            var toReturn = new TableEntryImportConfiguration.AttributeIndexesConfiguration();

            // No MoveToContent here, so the reader must already be on the AttributeIndexes start
            // tag, as it is when called from the loop above.
            bool isEmptyElement = reader.IsEmptyElement;

            // -1 is passed to TryParseInt as the fallback for each of the three index attributes.
            toReturn.Description = reader[XML_ATTRIBUTE_DESCRIPTION].TryParseInt(-1);
            toReturn.Value = reader[XML_ATTRIBUTE_VALUE].TryParseInt(-1);
            toReturn.Comment = reader[XML_ATTRIBUTE_COMMENT].TryParseInt(-1);

            reader.ReadStartElement();

            if (!isEmptyElement)
            {
                // Created only for a non-self-closing element, so <AttributeIndexes/> leaves
                // CustomProperties at whatever the configuration object sets by default.
                toReturn.CustomProperties = new Dictionary<string, int>();
                while (reader.MoveToContent() == XmlNodeType.Element)
                {
                    if (reader.LocalName == XML_ELEMENT_CUSTOM_PROPERTY)
                    {
                        var customProperty = XmlUtil.ReadKeyValue(reader);
                        // Dictionary.Add throws ArgumentException when two CustomProperty children
                        // share a key; each value is parsed with -1 as the fallback.
                        toReturn.CustomProperties.Add(customProperty.Key, customProperty.Value.TryParseInt(-1));
                    }
                    else
                    {
                        reader.Skip();
                    }
                }
                // Consumes the closing AttributeIndexes tag so the caller's loop continues with
                // the next sibling.
                reader.ReadEndElement();
            }

            return toReturn;
        }
    }
}
