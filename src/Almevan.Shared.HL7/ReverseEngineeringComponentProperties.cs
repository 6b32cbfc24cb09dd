/*
 * Stores per-component properties (length and usage) in a two-level dictionary keyed first by
 * component position and then by message name, where the empty string holds the entry that applies
 * to no particular message. The setters create missing entries through CheckForPresence before
 * assigning. The getters parse a position string and prefer the empty-key entry; failing that,
 * they merge the per-message entries into one value. The class implements IXmlSerializable,
 * writing each position as a Component element with one Message child per entry, and ReadXml
 * rebuilds the same dictionary from that layout.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    public class ReverseEngineeringComponentProperties : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_MESSAGE = "Message";
        public const string XML_ELEMENT_COMPONENT = "Component";
        public const string XML_ELEMENT_MESSAGE = "Message";
        /// <summary>
        /// Stays null until the Properties getter first runs, which lets ContainsProperties answer
        /// without allocating.
        /// </summary>
        private Dictionary<ReverseEngineeringComponentPosition, Dictionary<string, ReverseEngineeringComponentProperty>> _properties;

        public ReverseEngineeringComponentProperties()
        {
        }

        /// <summary>
        /// Makes a deep copy: new position and property objects are built from the source's, so
        /// editing the copy leaves the source unchanged. A null or empty source yields an empty
        /// instance.
        /// </summary>
        public ReverseEngineeringComponentProperties(ReverseEngineeringComponentProperties copy)
        {
            if (copy != null)
            {
                if (copy.ContainsProperties)
                {
                    foreach (var pair in copy.Properties)
                    {
                        var position = new ReverseEngineeringComponentPosition(pair.Key);
                        Properties.Add(position, new Dictionary<string, ReverseEngineeringComponentProperty>());
                        foreach (var pair2 in pair.Value)
                        {
                            Properties[position].Add(pair2.Key, new ReverseEngineeringComponentProperty(pair2.Value));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Created lazily, so callers always get a non-null dictionary, but reading this property
        /// allocates it.
        /// </summary>
        public Dictionary<ReverseEngineeringComponentPosition, Dictionary<string, ReverseEngineeringComponentProperty>> Properties
        {
            get
            {
                if (_properties == null)
                {
                    _properties = new Dictionary<ReverseEngineeringComponentPosition, Dictionary<string, ReverseEngineeringComponentProperty>>();
                }
                return _properties;
            }
        }

        public bool ContainsProperties
        {
            get
            {
                // Tests the field before calling Properties so that an empty instance is not made
                // to allocate just to report that it is empty.
                return _properties != null && Properties.Count > 0;
            }
        }

        /// <summary>
        /// Builds the position from its parts and delegates, so every SetLength overload goes
        /// through the same creation path.
        /// </summary>
        public void SetLength(string message, string segment, int field, int component, int subComponent, int length)
        {
            var position = new ReverseEngineeringComponentPosition(segment, field, component, subComponent);
            SetLength(message, position, length);
        }

        public void SetLength(string message, ReverseEngineeringComponentPosition position, int length)
        {
            // CheckForPresence creates both dictionary levels, so the indexers on the next line
            // cannot throw for a new position or message. The null-to-empty mapping here matches
            // the one inside CheckForPresence.
            CheckForPresence(message, position);
            Properties[position][message ?? string.Empty].Length = length;
        }

        /// <summary>
        /// Writes the message-independent entry, which GetLength and GetUsage return ahead of any
        /// per-message values.
        /// </summary>
        public void SetLength(ReverseEngineeringComponentPosition position, int length)
        {
            CheckForPresence(string.Empty, position);
            Properties[position][string.Empty].Length = length;
        }

        public void SetUsage(string message, string segment, int field, int component, int subComponent, UsageType usage)
        {
            var position = new ReverseEngineeringComponentPosition(segment, field, component, subComponent);
            SetUsage(message, position, usage);
        }

        public void SetUsage(string message, ReverseEngineeringComponentPosition position, UsageType usage)
        {
            CheckForPresence(message, position);
            Properties[position][message ?? string.Empty].Usage = usage;
        }

        public void SetUsage(ReverseEngineeringComponentPosition position, UsageType usage)
        {
            CheckForPresence(string.Empty, position);
            Properties[position][string.Empty].Usage = usage;
        }

        /// <summary>
        /// Returns only the entries for named messages and leaves out the empty-key entry. It
        /// returns null if the parsed Component is negative, if the position is unknown, or if no
        /// named entry is left. For example, keys {"", "ADT"} yield a dictionary holding only
        /// "ADT".
        /// </summary>
        public Dictionary<string, ReverseEngineeringComponentProperty> GetPropertiesByPosition(string componentPosition)
        {
            var position = new ReverseEngineeringComponentPosition(componentPosition);
            if (position.Component < 0)
                return null;

            if (Properties.ContainsKey(position))
            {
                var list = new Dictionary<string, ReverseEngineeringComponentProperty>();
                foreach (var pair in Properties[position])
                {
                    if (!string.IsNullOrEmpty(pair.Key))
                        list.Add(pair.Key, pair.Value);
                }

                if (list.Count <= 0)
                    return null;
                else
                    return list;
            }

            return null;
        }

        /// <summary>
        /// The out flag is set before the early return, so callers always receive it. defaultValue
        /// is returned only when Component is negative; a valid but unknown position returns 0.
        /// Otherwise an empty-key entry wins, and failing that the largest per-message length is
        /// used: ADT=10 and ORU=25 give 25.
        /// </summary>
        public int GetLength(string componentPosition, int defaultValue, out bool isComponentOrSubComponent)
        {
            var position = new ReverseEngineeringComponentPosition(componentPosition);
            isComponentOrSubComponent = position.Component >= 0 || position.SubComponent >= 0;
            if (position.Component < 0)
                return defaultValue;

            if (Properties.ContainsKey(position))
            {
                if (Properties[position].ContainsKey(string.Empty))
                {
                    return Properties[position][string.Empty].Length;
                }
                else
                {
                    var length = 0;
                    foreach (var pair in Properties[position])
                    {
                        if (pair.Value.Length > length)
                            length = pair.Value.Length;
                    }

                    return length;
                }
            }

            return 0;
        }

        /// <summary>
        /// Works like GetLength, but an unknown position returns UsageType.R instead of
        /// defaultValue. Without an empty-key entry, it starts from R and folds each message's
        /// usage through UsageTypeUtil.GetSimplestUsage.
        /// </summary>
        public UsageType GetUsage(string componentPosition, UsageType defaultValue, out bool isComponentOrSubComponent)
        {
            var position = new ReverseEngineeringComponentPosition(componentPosition);
            isComponentOrSubComponent = position.Component >= 0 || position.SubComponent >= 0;
            if (position.Component < 0)
                return defaultValue;

            if (Properties.ContainsKey(position))
            {
                if (Properties[position].ContainsKey(string.Empty))
                {
                    return Properties[position][string.Empty].Usage;
                }
                else
                {
                    var usage = UsageType.R;
                    foreach (var pair in Properties[position])
                    {
                        usage = UsageTypeUtil.GetSimplestUsage(usage, pair.Value.Usage);
                    }

                    return usage;
                }
            }
            return UsageType.R;
        }

        /// <summary>
        /// Calling it more than once is harmless. Existing entries are kept, and only missing
        /// levels get a new dictionary or a default-constructed property.
        /// </summary>
        private void CheckForPresence(string message, ReverseEngineeringComponentPosition position)
        {
            message = message == null ? string.Empty : message;
            if (!Properties.ContainsKey(position))
            {
                Properties.Add(position, new Dictionary<string, ReverseEngineeringComponentProperty>());
            }

            if (!Properties[position].ContainsKey(message))
            {
                Properties[position].Add(message, new ReverseEngineeringComponentProperty());
            }
        }

        /// <summary>
        /// Returns null, the usual answer for IXmlSerializable when no schema is supplied.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Merges into the current contents instead of clearing them first, and skips unknown
        /// elements at both levels.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // IsEmptyElement must be read before ReadStartElement moves the reader past the
                // element. Otherwise a self-closing wrapper would lead to a ReadEndElement with
                // nothing to match.
                bool isEmpty = reader.IsEmptyElement;
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_COMPONENT)
                        {
                            var position = new ReverseEngineeringComponentPosition();
                            // Reads the position while the reader is still on the Component
                            // element, before ReadStartElement consumes it.
                            position.ReadXml(reader);
                            if (!Properties.ContainsKey(position))
                            {
                                Properties.Add(position, new Dictionary<string, ReverseEngineeringComponentProperty>());
                            }

                            var dic = Properties[position];
                            bool isEmpty2 = reader.IsEmptyElement;
                            reader.ReadStartElement();
                            if (!isEmpty2)
                            {
                                while (reader.MoveToContent() == XmlNodeType.Element)
                                {
                                    if (reader.LocalName == XML_ELEMENT_MESSAGE)
                                    {
                                        // Takes the attribute before value.ReadXml moves the
                                        // reader. A missing attribute maps to the empty key,
                                        // mirroring WriteXml, which leaves the attribute out for
                                        // that key.
                                        string message = reader[XML_ATTRIBUTE_MESSAGE];
                                        message = message == null ? string.Empty : message;

                                        var value = new ReverseEngineeringComponentProperty();
                                        value.ReadXml(reader);

                                        // Uses the indexer, so a repeated message name replaces
                                        // the earlier value instead of throwing.
                                        dic[message] = value;
                                    }
                                    else
                                    {
                                        reader.Skip();
                                    }
                                }
                                reader.ReadEndElement();
                            }
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Writes only the child elements; the enclosing element comes from the caller. An instance
        /// with no properties produces no children, which ReadXml treats as an empty element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            if (ContainsProperties)
            {
                foreach (var positionPair in Properties)
                {
                    writer.WriteStartElement(XML_ELEMENT_COMPONENT);
                    // The position is written before any Message child, while attributes can still
                    // be added to the open Component element.
                    positionPair.Key.WriteXml(writer);
                    foreach (var pair in positionPair.Value)
                    {
                        writer.WriteStartElement(XML_ELEMENT_MESSAGE);
                        if (!string.IsNullOrEmpty(pair.Key))
                            writer.WriteAttributeString(XML_ATTRIBUTE_MESSAGE, pair.Key);
                        pair.Value.WriteXml(writer);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
            }
        }
    }
}
