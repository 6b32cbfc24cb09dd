/*
 * Reads and writes a Mirth3 attachment-properties block made of a class name, a type and an
 * ordered list of string key/value pairs, each stored as an entry element holding two string
 * children. ReadXml walks the wrapper's children by local name and hands each entry to ReadEntry.
 * WriteXml emits only the children, so the caller writes the enclosing element. The pair list is
 * created on first access, so reading and writing never meet a null list.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;
using System.Collections.Generic;
using System;

namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    ///     Mirth3 Channel Attachment Properties read from a Mirth3 Channel Xml string.
    /// </summary>
    public class AttachmentProperties : IXmlSerializable
    {
        #region Constants

        /// <summary>
        /// ReadXml and WriteXml share these element names, so changing one changes both the
        /// accepted and the produced XML.
        /// </summary>
        public const string XML_ELEMENT_CLASS_NAME = "className";

        public const string XML_ELEMENT_TYPE = "type";

        public const string XML_ELEMENT_PROPERTIES = "properties";

        public const string XML_ELEMENT_ENTRY = "entry";

        public const string XML_ELEMENT_STRING = "string";

        #endregion Constants

        #region Fields

        /// <summary>
        /// Stays null until the Properties getter runs. Being a list, it keeps document order and
        /// allows duplicate keys.
        /// </summary>
        private List<KeyValuePair<string, string>> _properties;

        #endregion Fields

        #region Properties

        /// <summary>
        ///     Gets or sets the class name.
        /// </summary>
        /// <value>
        ///     The class name.
        /// </value>
        public string ClassName { get; set; }

        /// <summary>
        ///     Gets or sets the type.
        /// </summary>
        /// <value>
        ///     The type.
        /// </value>
        public string Type { get; set; }

        /// <summary>
        ///     Gets or sets the properties.
        /// </summary>
        /// <value>
        ///     The properties.
        /// </value>
        public List<KeyValuePair<string, string>> Properties
        {
            // Creates an empty list on demand, so ReadXml and callers can Add without null checks;
            // assigning null only resets it to a new empty list on the next get.
            get
            {
                if (_properties == null)
                {
                    _properties = new List<KeyValuePair<string, string>>();
                }

                return _properties;
            }
            set { _properties = value; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        ///     This method is reserved and should not be used.
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            // Returns no schema; the XML shape is fixed by ReadXml and WriteXml.
            return null;
        }

        /// <summary>
        ///     Generates a object from its XML representation.
        /// </summary>
        /// <param name="reader">
        ///     The <see cref="T:System.Xml.XmlReader" /> stream from which the object is deserialized.
        /// </param>
        public void ReadXml(XmlReader reader)
        {
            // If the reader is not on an element after skipping whitespace and declarations,
            // nothing is consumed and all values stay as they were.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement moves the reader; a self-closing element has no
                // end tag, so calling ReadEndElement on it would throw.
                var isEmpty = reader.IsEmptyElement;
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_CLASS_NAME)
                        {
                            ClassName = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_TYPE)
                        {
                            Type = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_PROPERTIES)
                        {
                            var isEmptyProperties = reader.IsEmptyElement;
                            reader.ReadStartElement();
                            if (!isEmptyProperties)
                            {
                                while (reader.MoveToContent() == XmlNodeType.Element)
                                {
                                    if (reader.LocalName == XML_ELEMENT_ENTRY)
                                    {
                                        var entry = ReadEntry(reader);
                                        if (entry.HasValue)
                                        {
                                            // Appends without clearing, so reading twice into the
                                            // same object accumulates entries.
                                            Properties.Add(entry.Value);
                                        }
                                    }
                                    else
                                    {
                                        // Unknown children inside properties are skipped together
                                        // with their subtrees.
                                        reader.Skip();
                                    }
                                }
                                reader.ReadEndElement();
                            }
                        }
                        else
                        {
                            // Unrecognised elements are skipped whole, so extra elements do not
                            // stop parsing.
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        ///     Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">
        ///     The <see cref="T:System.Xml.XmlWriter" /> stream to which the object is serialized.
        /// </param>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteElementString(XML_ELEMENT_CLASS_NAME, ClassName);
            writer.WriteElementString(XML_ELEMENT_TYPE, Type);
            writer.WriteStartElement(XML_ELEMENT_PROPERTIES);
            // Writes the key first and the value second, matching ReadEntry's rule that the first
            // non-empty string is the key.
            foreach (var property in Properties)
            {
                writer.WriteStartElement(XML_ELEMENT_ENTRY);
                writer.WriteElementString(XML_ELEMENT_STRING, property.Key);
                writer.WriteElementString(XML_ELEMENT_STRING, property.Value);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Returns null for a self-closing entry, which ReadXml then drops; any other entry yields
        /// a pair, possibly with null parts.
        /// </summary>
        private KeyValuePair<string, string>? ReadEntry(XmlReader reader)
        {
            KeyValuePair<string, string>? result = null;

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmpty = reader.IsEmptyElement;
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    string key = null;
                    string value = null;
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_STRING)
                        {
                            // An empty first string does not fix the key: for strings "", "a", "b"
                            // the key becomes "a" and the value "b". Every later string overwrites
                            // the value, so "a", "b", "c" gives value "c".
                            if (string.IsNullOrEmpty(key))
                            {
                                key = reader.ReadElementString();
                            }
                            else
                            {
                                value = reader.ReadElementString();
                            }
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    // An entry with a single string gets a null value, and one with no string
                    // children gets both key and value null.
                    result = new KeyValuePair<string, string>(key, value);
                    reader.ReadEndElement();
                }
            }

            return result;
        }

        #endregion Methods
    }
}
