/*
 * Builds a comparison filter from the element at the reader's position. Its Type attribute sets
 * the filter type, each JsonPath child adds its text as a path, and any other child is skipped.
 */
namespace Almevan.Shared.Json.Readers.JsonComparisonFilterReader
{
    using Almevan.Shared.Json.Entities;
    using Almevan.Shared.Json.Enums;
    using Almevan.Shared.Util;
    using System.Xml;

    public class JsonComparisonFilterReader_v4_0 : IJsonComparisonFilterReader
    {
        private const string XML_ATTRIBUTE_TYPE = "Type";
        private const string XML_ELEMENT_JSON_PATH = "JsonPath";

        /// <summary>
        /// Reads the specified JsonComparisonFilter from the XMLReader.
        /// </summary>
        public JsonComparisonFilter ReadJsonComparisonFilter(XmlReader reader)
        {   
            var jsonComparisonFilter = new JsonComparisonFilter();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement moves past the start tag, because an empty
                // element has no end tag for ReadEndElement to consume.
                var isEmpty = reader.IsEmptyElement;

                // Attributes are read here because they are only reachable while the reader still
                // sits on the start tag.
                jsonComparisonFilter.Type = EnumUtil.TryParse(reader[XML_ATTRIBUTE_TYPE], JsonComparisonFilterType.Exclude);
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_JSON_PATH)
                        {
                            // For example, <Filter><JsonPath>$.a</JsonPath><Other/></Filter>
                            // yields the single path "$.a". The loop stops at the first node that
                            // is not an element, normally the end tag.
                            jsonComparisonFilter.JsonPaths.Add(reader.ReadElementContentAsString());
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return jsonComparisonFilter;
        }
    }
}
