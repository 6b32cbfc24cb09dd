/*
 * Holds the set of allowed values for an enumeration restriction and reads and writes them as
 * repeated Value child elements, with attributes handled by the inherited ReadXmlAttribute and
 * WriteXmlAttribute. Values are kept in a HashSet created on first access, so duplicates collapse
 * and ContainsValue tests for content without allocating.
 */
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.Xml
{
    /// <summary>
    /// The enumeration restriction type defines acceptable values.
    /// </summary>
    public class RestrictionEnumeration : Restriction, IXmlSerializable
    {
        public const string XML_ELEMENT_VALUE = "Value";

        private HashSet<string> _values = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public RestrictionEnumeration() : base()
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="baseName">Initial base name</param>
        public RestrictionEnumeration(string baseName) : base(baseName)
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="copy">Instance to copy</param>
        public RestrictionEnumeration(RestrictionEnumeration copy) : base(copy)
        {
            if (copy != null)
            {
                if (copy.ContainsValue)
                {
                    // The copy gets its own set, built with the default string comparer rather
                    // than any comparer the source set was given.
                    Values = new HashSet<string>(copy.Values);
                }
            }
        }

        #region IXmlSerializable
        public override void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() != XmlNodeType.Element)
            {
                return;
            }

            // Taken before ReadStartElement moves past the start tag, since an empty element has
            // no end tag to read.
            bool isEmptyElement = reader.IsEmptyElement;

            // Read xml attributes
            ReadXmlAttribute(reader);

            reader.ReadStartElement();
            
            if (isEmptyElement)
            {
                return;
            }
            for (; reader.MoveToContent() == XmlNodeType.Element;)
            {
                if (reader.LocalName == RestrictionEnumeration.XML_ELEMENT_VALUE)
                {
                    // Added to the set, so a value repeated in the XML is stored once: Value
                    // elements a, b, a leave two entries.
                    Values.Add(reader.ReadElementString());
                }
                else
                {
                    // Any other child element is skipped together with its subtree.
                    reader.Skip();
                }
            }
            reader.ReadEndElement();
        }

        public override void WriteXml(XmlWriter writer)
        {
            WriteXmlAttribute(writer);

            // Nothing beyond the attributes is written when the set is empty or was never created.
            if (ContainsValue)
            {
                // Output order follows the HashSet's enumeration, which is unspecified, so values
                // may not come out in the order they were read.
                XmlUtil.WriteStringEnumerable(writer, RestrictionEnumeration.XML_ELEMENT_VALUE, Values);
            }
        }
        #endregion

        /// <summary>
        /// Get the Restriction Type
        /// </summary>
        public override RestrictionType Type
        {
            get
            {
                // Fixed for this subclass so callers can tell the restriction kind without type
                // tests.
                return RestrictionType.Enumeration;
            }
        }

        /// <summary>
        /// Get or Set the Values of the enumeration
        /// </summary>
        public HashSet<string> Values
        {
            get
            {
                // Created on first read, so the getter never returns null, even after null is
                // assigned.
                if (_values == null)
                {
                    _values = new HashSet<string>();
                }
                return _values;
            }
            set
            {
                _values = value;
            }
        }

        /// <summary>
        /// Get if Values is not null and not empty
        /// </summary>
        public bool ContainsValue
        {
            get
            {
                return _values != null && Values.Count > 0;
            }
        }
    }
}
