/*
 * Maps a schema datatype to and from XML: a single restriction, an optional list definition and
 * any number of union member names, on top of the attribute and element handling inherited from
 * Item. ReadXml picks the restriction subclass from the child element's name, and WriteXml picks
 * the element name from the restriction's runtime type, so the two switches must stay in step for
 * a value to round-trip. The copy constructor repeats the same dispatch to deep-copy the
 * restriction. Unions are created lazily, so ContainsUnion is the check to use when the list
 * should stay unallocated.
 */
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.Xml
{
    /// <summary>
    /// This class implements the schema defined datatype.
    /// </summary>
    public class DataType : Item, IXmlSerializable
    {
        public const string XML_ELEMENT_RESTRICTION = "Restriction";
        public const string XML_ELEMENT_RESTRICTION_DIGITS = "RestrictionDigits";
        public const string XML_ELEMENT_RESTRICTION_ENUMERATION = "RestrictionEnumeration";
        public const string XML_ELEMENT_RESTRICTION_LENGTH = "RestrictionLength";
        public const string XML_ELEMENT_RESTRICTION_PATTERN = "RestrictionPattern";
        public const string XML_ELEMENT_RESTRICTION_WHITE_SPACE = "RestrictionWhiteSpace";
        public const string XML_ELEMENT_LIST = "List";
        public const string XML_ELEMENT_UNION = "Union";

        /// <summary>
        /// Backing list for Unions; it stays null until the Unions getter is read or a list is
        /// assigned.
        /// </summary>
        private List<string> _unions = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public DataType()
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="copy">Instance to copy</param>
        public DataType(DataType copy) : base(copy)
        {
            if (copy != null)
            {
                if (copy.Restriction != null)
                {
                    // Each known subclass is tested first and copied with its own copy
                    // constructor; without this, a RestrictionEnumeration, for example, would fall
                    // to the last branch and be copied as a plain Restriction without its values.
                    if ((copy.Restriction as RestrictionDigits) != null)
                    {
                        Restriction = new RestrictionDigits(copy.Restriction as RestrictionDigits);
                    }
                    else if ((copy.Restriction as RestrictionEnumeration) != null)
                    {
                        Restriction = new RestrictionEnumeration(copy.Restriction as RestrictionEnumeration);
                    }
                    else if ((copy.Restriction as RestrictionLength) != null)
                    {
                        Restriction = new RestrictionLength(copy.Restriction as RestrictionLength);
                    }
                    else if ((copy.Restriction as RestrictionPattern) != null)
                    {
                        Restriction = new RestrictionPattern(copy.Restriction as RestrictionPattern);
                    }
                    else if ((copy.Restriction as RestrictionWhiteSpace) != null)
                    {
                        Restriction = new RestrictionWhiteSpace(copy.Restriction as RestrictionWhiteSpace);
                    }
                    else
                    {
                        Restriction = new Restriction(copy.Restriction);
                    }
                }

                if (copy.List != null)
                {
                    List = new DataTypeList(copy.List);
                }

                // Guarding with ContainsUnion leaves the new instance's list unallocated when the
                // source has none or an empty one; otherwise the copy gets a separate list, so
                // later adds to either instance do not show in the other.
                if (copy.ContainsUnion)
                {
                    Unions = new List<string>(copy.Unions);
                }
            }
        }

        #region IXmlSerializable
        public override XmlSchema GetSchema()
        {
            return null;
        }

        public override void ReadXml(XmlReader reader)
        {
            // If the reader cannot be brought to an element, nothing is consumed and the instance
            // keeps its current values.
            if (reader.MoveToContent() != XmlNodeType.Element)
            {
                return;
            }

            // Captured before ReadStartElement moves past the start tag; an empty element has no
            // end tag, so calling ReadEndElement for it would fail.
            bool isEmptyElement = reader.IsEmptyElement;

            // Read xml attributes
            ReadXmlAttributes(reader);

            // Attributes must already be read at this point, because this call moves the reader
            // off the start tag onto its children.
            reader.ReadStartElement();

            if (isEmptyElement)
            {
                return;
            }
            // Loops while the next content node is a child element; text or the closing tag ends
            // it.
            for (; reader.MoveToContent() == XmlNodeType.Element;)
            {
                // Each restriction element replaces Restriction, so if several appear only the
                // last one is kept.
                if (reader.LocalName == DataType.XML_ELEMENT_RESTRICTION)
                {
                    Restriction = new Restriction();
                    Restriction.ReadXml(reader);
                }
                else if (reader.LocalName == DataType.XML_ELEMENT_RESTRICTION_DIGITS)
                {
                    Restriction = new RestrictionDigits();
                    (Restriction as RestrictionDigits).ReadXml(reader);
                }
                else if (reader.LocalName == DataType.XML_ELEMENT_RESTRICTION_ENUMERATION)
                {
                    Restriction = new RestrictionEnumeration();
                    (Restriction as RestrictionEnumeration).ReadXml(reader);
                }
                else if (reader.LocalName == DataType.XML_ELEMENT_RESTRICTION_LENGTH)
                {
                    Restriction = new RestrictionLength();
                    (Restriction as RestrictionLength).ReadXml(reader);
                }
                else if (reader.LocalName == DataType.XML_ELEMENT_RESTRICTION_PATTERN)
                {
                    Restriction = new RestrictionPattern();
                    (Restriction as RestrictionPattern).ReadXml(reader);
                }
                else if (reader.LocalName == DataType.XML_ELEMENT_RESTRICTION_WHITE_SPACE)
                {
                    Restriction = new RestrictionWhiteSpace();
                    (Restriction as RestrictionWhiteSpace).ReadXml(reader);
                }
                else if (reader.LocalName == DataType.XML_ELEMENT_LIST)
                {
                    List = new DataTypeList();
                    List.ReadXml(reader);
                }
                else if (reader.LocalName == DataType.XML_ELEMENT_UNION)
                {
                    // Each Union element's text is appended; the lazy getter creates the list, and
                    // unions present before the read are kept.
                    Unions.Add(reader.ReadElementString());
                }
                else if (!ReadXmlElements(reader))
                {
                    // Elements neither matched here nor handled by ReadXmlElements are skipped
                    // whole, subtree included, so unknown content does not stop the loop.
                    reader.Skip();
                }
            }
            // Consumes the closing tag so the caller's reader continues after this element.
            reader.ReadEndElement();
        }

        public override void WriteXml(XmlWriter writer)
        {
            // Attributes go first because an XmlWriter accepts attributes only before any child
            // content is written.
            WriteXmlAttributes(writer);

            if (Restriction != null)
            {
                // Subclasses are tested before the plain Restriction fallback; the names chosen
                // here are the ones ReadXml maps back to each type.
                if (Restriction as RestrictionDigits != null)
                {
                    writer.WriteStartElement(DataType.XML_ELEMENT_RESTRICTION_DIGITS);
                }
                else if (Restriction as RestrictionEnumeration != null)
                {
                    writer.WriteStartElement(DataType.XML_ELEMENT_RESTRICTION_ENUMERATION);
                }
                else if (Restriction as RestrictionLength != null)
                {
                    writer.WriteStartElement(DataType.XML_ELEMENT_RESTRICTION_LENGTH);
                }
                else if (Restriction as RestrictionPattern != null)
                {
                    writer.WriteStartElement(DataType.XML_ELEMENT_RESTRICTION_PATTERN);
                }
                else if (Restriction as RestrictionWhiteSpace != null)
                {
                    writer.WriteStartElement(DataType.XML_ELEMENT_RESTRICTION_WHITE_SPACE);
                }
                else
                {
                    writer.WriteStartElement(DataType.XML_ELEMENT_RESTRICTION);
                }
                // The restriction writes only its own content; the wrapping element is opened and
                // closed here.
                Restriction.WriteXml(writer);
                writer.WriteEndElement();
            }

            XmlUtil.WriteXmlSerializable<DataTypeList>(writer, DataType.XML_ELEMENT_LIST, List);

            if (ContainsUnion)
            {
                // One Union element per entry, in list order: Unions holding a and b writes two
                // Union elements, a then b.
                foreach (string union in Unions)
                {
                    writer.WriteElementString(DataType.XML_ELEMENT_UNION, union);
                }
            }
            WriteXmlElements(writer);
        }
        #endregion

        /// <summary>
        /// Get or Set the Restriction
        /// </summary>
        public Restriction Restriction { get; set; }

        /// <summary>
        /// Get or Set the List
        /// </summary>
        public DataTypeList List { get; set; }

        /// <summary>
        /// Get or Set the Unions
        /// </summary>
        public List<string> Unions
        {
            get
            {
                // The getter never returns null: after a null assignment, the next read creates a
                // fresh empty list.
                if (_unions == null)
                {
                    _unions = new List<string>();
                }
                return _unions;
            }
            set
            {
                _unions = value;
            }
        }

        /// <summary>
        /// Get if Unions is not null and not empty
        /// </summary>
        public bool ContainsUnion
        {
            get
            {
                // Checking the field first keeps this query from creating the list through the
                // Unions getter.
                return _unions != null && Unions.Count > 0;
            }
        }
    }
}
