/*
 * Wraps a serialized Mirth data block: a class attribute plus a list of entry elements, where each
 * entry's first value names a property and its second value holds it. ReadXml fills Entries from
 * XML and WriteXml writes them back. Properties is a dictionary built lazily from Entries and used
 * by GetProperty. SetProperty updates both the dictionary and the matching entry, so changes made
 * through it survive a write.
 */
namespace Almevan.Connectors.Mirth3
{
    using Almevan.Shared;
    using Almevan.Shared.Util;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    public class Data : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_CLASS = "class";
        public const string XML_ELEMENT_ENTRY = "entry";

        /// <summary>
        /// Kept as a field so ContainsEntry can test it without the Entries getter creating a list.
        /// </summary>
        private List<Entry> _entries;
        private Dictionary<EntryPropertyType, object> _properties;

        public Data()
        {
            Entries = new List<Entry>();
        }

        public Data(string className)
            : this()
        {
            Class = className;
        }

        public string Class { get; set; }

        public List<Entry> Entries
        {
            get
            {
                if (_entries == null)
                {
                    _entries = new List<Entry>();
                }

                return _entries;
            }

            set
            {
                _entries = value;
            }
        }

        public bool ContainsEntry
        {
            get
            {
                return _entries != null && Entries.Count > 0;
            }
        }

        /// <summary>
        /// Rebuilt only when null or empty, so once it has content, entries added to Entries
        /// directly are not reflected here; SetProperty keeps both in step.
        /// </summary>
        public Dictionary<EntryPropertyType, object> Properties
        {
            get
            {
                if (_properties == null || _properties.Count == 0)
                {
                    _properties = new Dictionary<EntryPropertyType, object>();

                    if (ContainsEntry)
                    {
                        foreach (var entry in Entries)
                        {
                            if (entry.Values != null && entry.Values.Count > 0)
                            {
                                // Key names are parsed ignoring case, with Other passed as the
                                // fallback. A later entry with the same key overwrites an earlier
                                // one.
                                var key = EnumUtil.TryParseIgnoreCase(entry.Values[0] as string, EntryPropertyType.Other);

                                // An entry with only a key, such as Values = {"x"}, maps to null.
                                var value = entry.Values.Count > 1 ? entry.Values[1] : null;

                                _properties[key] = value;
                            }
                        }
                    }
                }

                return _properties;
            }
        }

        public object GetProperty(EntryPropertyType property)
        {
            if (!Properties.ContainsKey(property))
            {
                return null;
            }

            return Properties[property];
        }

        public void SetProperty(EntryPropertyType property, object value)
        {
            Properties[property] = value;

            // Update the matching entry, or add one
            if (Entries != null)
            {
                // Match entry with property type
                string propertyValue = EntryPropertyTypeUtil.GetValue(property);
                // Matching uses ordinal string equality, while Properties parses keys ignoring
                // case. An existing entry whose key differs only in case is not found, so a second
                // entry is added.
                var entry = Entries.FirstOrDefault(p => p.Values != null && p.Values.Count > 0 && p.Values[0] as string == propertyValue);

                // Add a new entry if a match is not found
                if (entry == null)
                {
                    entry = new Entry
                    {
                        Values = new List<object>{ propertyValue }
                    };

                    Entries.Add(entry);
                }

                // Set value
                if (entry.Values.Count > 1)
                {
                    entry.Values[1] = value;
                }
                else
                {
                    entry.Values.Add(value);
                }
            }
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Read before ReadStartElement, which moves past the start tag. An empty element
                // has no end tag, so ReadEndElement must be skipped for it.
                bool isEmptyElement = reader.IsEmptyElement;

                Class = reader[XML_ATTRIBUTE_CLASS];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // MoveToContent skips whitespace. The loop ends at the closing tag or at any
                    // non-element content. Parsed entries are appended to Entries without clearing
                    // it.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_ENTRY)
                        {
                            Entry entry = new Entry();
                            entry.ReadXml(reader);
                            Entries.Add(entry);
                        }
                        else
                        {
                            // Unknown child elements are skipped whole, including their subtrees.
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Writes only the attribute and child entries; the enclosing element is written by the
        /// caller. A null Class is omitted.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            if (Class != null)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_CLASS, Class);
            }

            if (ContainsEntry)
            {
                foreach (Entry entry in Entries)
                {
                    writer.WriteStartElement(XML_ELEMENT_ENTRY);

                    entry.WriteXml(writer);

                    writer.WriteEndElement();
                }
            }
        }

        #endregion
    }
}
