/*
 * Groups filter pattern entries under one pattern type and serializes them as XML. The entry list
 * is created lazily, so ContainsEntry can be tested without allocating it. Copying and XML reading
 * both give this object new entry objects made by the entry copy constructor. Referenced generator
 * names of all entries are gathered by concatenation.
 */
using Almevan.Shared.Resources;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    public class VariableFilterPattern : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_TYPE = "Type";

        public const string XML_ELEMENT_ENTRY = "Entry";

        /// <summary>
        /// Stays null until Entries is read or assigned; assigning null makes the next read create
        /// a fresh empty list.
        /// </summary>
        private List<VariableFilterPatternEntry> _entries = null;

        public VariableFilterPattern()
        {
        }

        public VariableFilterPattern(VariableFilterPattern copy)
        {
            CopyProperties(copy);
        }

        public VariableFilterPatternType Type { get; set; }

        public List<VariableFilterPatternEntry> Entries
        {
            get
            {
                if (_entries == null)
                {
                    _entries = new List<VariableFilterPatternEntry>();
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
                // Checks the field first so that asking does not create the list through the
                // Entries getter.
                return _entries != null && Entries.Count > 0;
            }
        }

        /// <summary>
        /// Names are appended entry by entry in list order; duplicates are kept, and a null or
        /// empty list yields an empty result.
        /// </summary>
        public List<string> GetReferencedGeneratorNames()
        {
            List<string> generatorNames = new List<string>();
            if (ContainsEntry)
            {
                foreach (VariableFilterPatternEntry entry in Entries)
                {
                    generatorNames.AddRange(entry.GetReferencedGeneratorNames());
                }
            }
            return generatorNames;
        }

        private void CopyProperties(VariableFilterPattern copy)
        {
            if (copy != null)
            {
                Type = copy.Type;

                // Entries are appended to the existing list rather than replacing it. Each one is
                // a new copy, so later edits to the source's entries do not reach this object.
                if (copy.ContainsEntry)
                {
                    foreach (VariableFilterPatternEntry entry in copy.Entries)
                    {
                        Entries.Add(new VariableFilterPatternEntry(entry));
                    }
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
                VariableFilterPattern variableFilterPattern = GeneratorReaderUtil.ReadVariableFilterPattern(reader);
                CopyProperties(variableFilterPattern);
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_TYPE, Type.ToString());

            // With no entries, only the Type attribute is written, holding the enum name.
            if (ContainsEntry)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_ENTRY, Entries);
            }
        }

        #endregion IXmlSerializable Members
    }
}
