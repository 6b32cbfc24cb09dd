/*
 * Holds a named collection of gap analysis difference filter entries and hand-writes its XML
 * through IXmlSerializable. Id and Name are attributes, and each entry is a child element whose
 * name comes from one shared constant, so written output reads back. The entry list is created
 * lazily.
 */
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Conformance.Shared.Presentation {
    public class GapAnalysisDifferenceFilters : IXmlSerializable {
        private const string XML_ELEMENT_GAP_ANALYSIS_DIFFERENCE_FILTER_ENTRY = "GapAnalysisDifferenceFilterEntry";
        private const string XML_ATTRIBUTE_ID = "Id";
        private const string XML_ATTRIBUTE_NAME = "Name";

        /// <summary>
        /// Default constructor
        /// </summary>
        public GapAnalysisDifferenceFilters() {
            // ReadXml later overwrites this generated Id with the stored attribute.
            Id = RandomUtil.GetGUID();
        }

        /// <summary>
        /// Simple constructor
        /// </summary>
        public GapAnalysisDifferenceFilters(string name)
            : this() {
            Name = name;
        }

        public string Id { get; set; }
        public string Name { get; set; }

        private List<GapAnalysisDifferenceFilterEntry> _gapAnalysisDifferenceFilterEntries;
        public List<GapAnalysisDifferenceFilterEntry> GapAnalysisDifferenceFilterEntries {
            get {
                // Created on first access, so the getter never returns null.
                if (_gapAnalysisDifferenceFilterEntries == null) {
                    _gapAnalysisDifferenceFilterEntries = new List<GapAnalysisDifferenceFilterEntry>();
                }
                return _gapAnalysisDifferenceFilterEntries;
            }
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema() {
            return null;
        }

        public void ReadXml(XmlReader reader) {
            if (reader.MoveToContent() == XmlNodeType.Element) {
                // Captured before ReadStartElement moves past the start tag, because an empty
                // element has no end tag to consume.
                bool isEmptyElement = reader.IsEmptyElement;

                // The reader indexer yields null for a missing attribute, so an absent Id or Name
                // becomes null.
                Id = reader[XML_ATTRIBUTE_ID];
                Name = reader[XML_ATTRIBUTE_NAME];

                reader.ReadStartElement();

                if (!isEmptyElement) {
                    // MoveToContent skips whitespace and comments, and the loop stops at the
                    // parent's end tag.
                    while (reader.MoveToContent() == XmlNodeType.Element) {
                        if (reader.LocalName == XML_ELEMENT_GAP_ANALYSIS_DIFFERENCE_FILTER_ENTRY) {
                            GapAnalysisDifferenceFilterEntry entry = new GapAnalysisDifferenceFilterEntry();
                            entry.ReadXml(reader);
                            // Entries are appended to whatever the list already holds.
                            GapAnalysisDifferenceFilterEntries.Add(entry);
                        } else {
                            // Unknown child elements are skipped, subtree included.
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer) {
            writer.WriteAttributeString(XML_ATTRIBUTE_ID, Id);
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);

            // Reads the field so that writing never creates an empty list.
            if (_gapAnalysisDifferenceFilterEntries != null) {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_GAP_ANALYSIS_DIFFERENCE_FILTER_ENTRY, _gapAnalysisDifferenceFilterEntries);
            }
        }

        #endregion
    }
}
