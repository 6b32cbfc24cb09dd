/*
 * Converts connector settings between an XML list of entry elements and a dictionary keyed by
 * EntryPropertyType. Data keeps both forms. Its Properties dictionary is built lazily from
 * Entries, where each entry's first value names the property and its second value holds the
 * setting. SetProperty writes to both forms, so later serialization sees the change. Entry reads
 * and writes its own XML: string elements become strings, list and string-array elements become
 * nested List<object> values, and any other element name is resolved to a type for the XML
 * serializer. DataImporterConfigurationSelection turns a comma-separated string of channel ids
 * into a set.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;

using Almevan.Shared;
using Almevan.Shared.Util;
using System.Xml;
using Almevan.Connectors;
using Almevan.Connectors.Shared.UI.Presentation;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    /// <summary>
    /// This class contains the Properties of a Connector.
    /// </summary>
    public class Data
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Data"/> class.
        /// </summary>
        public Data()
        {
            // Because Entries starts as an empty list, SetProperty writes through to it; if
            // Entries is later set to null, only the dictionary is updated.
            Entries = new List<Entry>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Data"/> class.
        /// </summary>
        public Data(string className)
            : this()
        {
            Class = className;
        }

        /// <summary>
        /// Cache keyed by parsed property type. It is built from Entries on first use and kept in
        /// step by SetProperty.
        /// </summary>
        private Dictionary<EntryPropertyType, object> _properties;

        /// <summary>
        /// The name of the class, ie; what Connector it is.
        /// </summary>
        [XmlAttribute(AttributeName = "class")]
        public string Class { get; set; }

        /// <summary>
        /// The list of entries, these are key-value Pairs of properties
        /// </summary>
        [XmlElement(ElementName = "entry")]
        public List<Entry> Entries { get; set; }

        /// <summary>
        /// A dictionary of enum/object values to be put into entries.
        /// </summary>
        [XmlIgnore]
        public Dictionary<EntryPropertyType, object> Properties
        {
            get
            {
                // An empty cache is rebuilt as well, so Entries filled after an earlier read are
                // still picked up. The cost is a fresh scan on every access while no property
                // exists.
                if (_properties == null || _properties.Count == 0)
                {
                    _properties = new Dictionary<EntryPropertyType, object>();
                    if (Entries != null)
                    {
                        foreach (Entry p in Entries)
                        {
                            if (p.Values != null && p.Values.Count > 0)
                            {
                                // Names match without regard to case, and any name that does not
                                // parse falls back to Other. Several unknown names therefore share
                                // one key, and when two entries parse to the same type, the later
                                // one wins.
                                EntryPropertyType type = EnumUtil.TryParseIgnoreCase(p.Values[0] as string, EntryPropertyType.Other);
                                // An entry holding only a name maps to null, which GetProperty
                                // cannot tell apart from a missing property.
                                object obj = p.Values.Count > 1 ? p.Values[1] : null;
                                _properties[type] = obj;
                            }
                        }
                    }
                }

                return _properties;
            }
        }

        /// <summary>
        /// Gets the value of a given propery.
        /// </summary>
        public object GetProperty(EntryPropertyType property)
        {
            // Absent keys yield null instead of the exception the indexer would throw.
            return !Properties.ContainsKey(property) ? null : Properties[property];
        }

        /// <summary>
        /// Sets the value of a given property.
        /// </summary>
        public void SetProperty(EntryPropertyType property, object value)
        {
            // Reading Properties first builds the cache from Entries, so the new value joins the
            // full set instead of starting a new one.
            Properties[property] = value;
            if (Entries != null)
            {
                string val = EntryPropertyTypeUtil.GetValue(property);
                // This match is exact and case-sensitive, unlike the parse in Properties. An entry
                // whose name differs only in case is not found here, and a second entry is
                // appended.
                Entry entry = Entries.FirstOrDefault(p => p.Values != null && p.Values.Count > 0 && p.Values[0] as string == val);
                if (entry == null)
                {
                    // A new entry holds just the key; the value is added below at index 1.
                    entry = new Entry { Values = new List<object> { val } };
                    Entries.Add(entry);
                }

                // When an entry has two or more values, only the second is replaced; any further
                // values stay as they are.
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
    }

    /// <summary>
    /// Entry tag, this is used to store values in a key-value pair system. This is the data/property tag.
    /// </summary>
    public class Entry : IXmlSerializable
    {
        /// <summary>
        /// The simple types an entry element may name, by the element name the XML serializer gives each.
        /// </summary>
        private static readonly Dictionary<string, Type> _xmlEntryTypes = CreateXmlEntryTypes();

        /// <summary>
        /// Initializes a new <see cref="Entry"/> instance.
        /// </summary>
        public Entry()
        {
            Values = new List<object>();
        }

        /// <summary>
        /// Initializes a new <see cref="Entry"/> instance.
        /// </summary>
        public Entry(List<object> values)
        {
            // The given list itself is stored, so later changes by the caller show through.
            Values = values;
        }

        /// <summary>
        /// The values in the key-value pair.
        /// </summary>
        public List<object> Values { get; set; }
        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // A self-closing entry has no children, so Values stays as it is.
            if (!reader.IsEmptyElement)
            {
                // This Read steps past the start tag. Each loop pass consumes one child element
                // through ReadEntry, with MoveToContent skipping whitespace and comments. The Read
                // after the loop consumes the end tag.
                reader.Read();
                while (reader.MoveToContent() == XmlNodeType.Element)
                {
                    object value = ReadEntry(reader);
                    // Nulls are dropped at this level only; inside lists, ReadEntry keeps every
                    // result in position.
                    if (value != null)
                    {
                        Values.Add(value);
                    }
                }
                reader.Read();
            }
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            if (Values != null)
            {
                // Mapping the empty prefix to the empty namespace keeps the serializer from adding
                // xsi and xsd declarations to each value element.
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add(string.Empty, string.Empty);

                foreach (object value in Values)
                {
                    // A List<object> value is written as a list element, and a List<object> inside
                    // it as a string-array element; ReadEntry reads both back as List<object>.
                    // Example: Values {"a", List{"b", List{"c"}}} writes a string "a", then a list
                    // holding a string "b" and a string-array holding a string "c".
                    if (value is List<object>)
                    {
                        List<object> val = value as List<object>;
                        writer.WriteStartElement("list");
                        foreach (object obj in val)
                        {
                            if (obj is List<object>)
                            {
                                List<object> stringArray = obj as List<object>;
                                writer.WriteStartElement("string-array");
                                foreach (object arrayItem in stringArray)
                                {
                                    if (arrayItem != null)
                                    {
                                        // Null items are skipped, so item positions shift after a
                                        // write and read back.
                                        XmlSerializer serializer = new XmlSerializer(arrayItem.GetType());
                                        serializer.Serialize(writer, arrayItem, ns);
                                    }
                                }
                                writer.WriteEndElement();
                            }
                            else if (obj != null)
                            {
                                XmlSerializer serializer = new XmlSerializer(obj.GetType());
                                serializer.Serialize(writer, obj, ns);
                            }
                        }
                        writer.WriteEndElement();
                    }
                    else if (value != null)
                    {
                        XmlSerializer serializer = new XmlSerializer(value.GetType());
                        // The serializer for the runtime type chooses the element name, for
                        // example string or int, which ReadEntry resolves when reading.
                        serializer.Serialize(writer, value, ns);
                    }
                }
            }
        }
        #endregion

        private object ReadEntry(XmlReader reader)
        {
            if (reader.Name == "string")
            {
                XmlSerializer serializer = new XmlSerializer(typeof(string));
                return serializer.Deserialize(reader);
            }
            else if (reader.Name == "list" || reader.Name == "string-array")
            {
                List<object> list = new List<object>();
                // For a self-closing element nothing is read inside, and the Read below steps past
                // it; otherwise that Read consumes the end tag.
                if (!reader.IsEmptyElement)
                {
                    reader.Read();
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        object entry = ReadEntry(reader);
                        list.Add(entry);
                    }
                }
                reader.Read();
                return list;
            }
            else
            {
                // Any other element name is taken as a type name; an unresolvable name throws.
                XmlSerializer serializer = new XmlSerializer(ResolveEntryType(reader.Name));
                return serializer.Deserialize(reader);
            }
        }

        private static Type ResolveEntryType(string name)
        {
            // The element name is tried first as a full type name in this assembly.
            Type type = typeof(Entry).Assembly.GetType(name);
            if (type == null)
            {
                type = typeof(string).Assembly.GetType(name);
                // Core library types are kept only if they are primitive, an enum, decimal or
                // DateTime. For example, System.Int32 resolves, while System.Object is rejected
                // here.
                if (type != null && !(type.IsPrimitive || type.IsEnum || type == typeof(decimal) || type == typeof(DateTime)))
                {
                    type = null;
                }
            }

            if (type == null)
            {
                // The last step uses the XML serializer's short names, so int or boolean elements
                // resolve to int and bool.
                type = FindXmlEntryType(name);
            }

            if (type == null)
            {
                // An unknown element stops the whole read instead of being skipped.
                throw new InvalidOperationException(string.Format("Unsupported entry element '{0}'.", name));
            }

            return type;
        }

        private static Dictionary<string, Type> CreateXmlEntryTypes()
        {
            // These fourteen types have distinct serializer element names, which ToDictionary
            // needs in order to avoid throwing on a duplicate key.
            Type[] simpleTypes = { typeof(bool), typeof(byte), typeof(sbyte), typeof(short), typeof(ushort), typeof(int), typeof(uint), typeof(long), typeof(ulong), typeof(float), typeof(double), typeof(decimal), typeof(DateTime), typeof(char) };
            XmlReflectionImporter importer = new XmlReflectionImporter();
            // Keys are the root element names the serializer writes for each type, matching what
            // WriteXml emits for such values.
            return simpleTypes.ToDictionary(t => importer.ImportTypeMapping(t).ElementName);
        }

        private static Type FindXmlEntryType(string name)
        {
            Type type;
            // Null is returned instead of throwing, so ResolveEntryType can report the unsupported
            // name.
            return _xmlEntryTypes.TryGetValue(name, out type) ? type : null;
        }
    }

    public class DataImporterConfigurationSelection
    {
        private HashSet<string> _channelIds;

        public DataImporterConfigurationSelection()
        {
        }

        public DataImporterConfigurationSelection(string channelIds)
            : this()
        {
            // Null or empty input leaves the set empty.
            if (!string.IsNullOrEmpty(channelIds))
            {
                // Example: "'a1', 'b2','a1'" splits into three parts. Trimming quotes and spaces
                // from both ends gives a1 and b2, and the duplicate collapses in the set. Empty
                // parts, as in "a,,b", add an empty string.
                foreach (string s in channelIds.Split(','))
                {
                    ChannelIds.Add(s.Trim('\'', ' '));
                }
            }
        }

        public HashSet<string> ChannelIds
        {
            get
            {
                // Created on first access so the parameterless constructor still yields an empty,
                // non-null set.
                if (_channelIds == null)
                {
                    _channelIds = new HashSet<string>();
                }

                return _channelIds;
            }
        }
    }
}
