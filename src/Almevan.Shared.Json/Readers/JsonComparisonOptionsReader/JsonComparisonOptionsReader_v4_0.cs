/*
 * Builds comparison options from the element at the reader's position. Each Filter child goes to
 * the versioned filter reader, which consumes that child, and every other child is skipped.
 */
namespace Almevan.Shared.Json.Readers.JsonComparisonOptionsReader
{
    using Almevan.Shared.Json.Entities;
    using System.Xml;

    public class JsonComparisonOptionsReader_v4_0 : IJsonComparisonOptionsReader
    {
        public const string XML_ELEMENT_FILTER = "Filter";

        /// <summary>
        /// Reads the specified JsonComparisonOptions from the XMLReader.
        /// </summary>
        public JsonComparisonOptions ReadJsonComparisonOptions(XmlReader reader)
        {
            var jsonComparisonOptions = new JsonComparisonOptions();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Read before ReadStartElement, because afterwards the reader is past the start
                // tag, and an empty element has no end tag to read.
                var isEmpty = reader.IsEmptyElement;
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_FILTER)
                        {
                            // When several Filter elements appear, each one overwrites the
                            // previous, so the last one wins.
                            jsonComparisonOptions.Filter = Readers.JsonComparisonFilterReader.JsonComparisonFilterReaderUtil.ReadJsonComparisonFilter(reader);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return jsonComparisonOptions;
        }
    }
}
