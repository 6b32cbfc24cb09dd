/*
 * Holds one attribute definition and reads and writes it as an XML element through
 * IXmlSerializable. The definition is a name, type, description, use, default, fixed value and an
 * optional vocabulary restriction. ReadXml takes the scalar values from the element's own XML
 * attributes. It then walks the child elements, loading only a VocabularyRestriction child and
 * skipping every other one. WriteXml always writes Name and writes the other values only when they
 * are set, then writes the restriction as a child. The copy constructor builds a new
 * VocabularyRestriction from the source's restriction instead of sharing the same object.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Almevan.Shared.Util;

namespace Almevan.Shared.Xml
{
    public class Attribute : IXmlSerializable
    {
        public const String XML_ATTRIBUTE_NAME = "Name";
        public const String XML_ATTRIBUTE_TYPE = "Type";
        public const String XML_ATTRIBUTE_DESCRIPTION = "Description";
        public const String XML_ATTRIBUTE_USE = "Use";
        public const String XML_ATTRIBUTE_DEFAULT = "Default";
        public const String XML_ATTRIBUTE_FIXED = "Fixed";
        public const String XML_ELEMENT_VOCABULARY_RESTRICTION = "VocabularyRestriction";

        public Attribute()
        {
        }

        /// <summary>
        /// A null copy leaves every property at its default; IsCopy is not among the copied values
        /// and stays false.
        /// </summary>
        public Attribute(Attribute copy)
        {
            if (copy != null)
            {
                Name = copy.Name;
                Type = copy.Type;
                Description = copy.Description;
                Use = copy.Use;
                Default = copy.Default;
                Fixed = copy.Fixed;
                if (copy.VocabularyRestriction != null)
                {
                    VocabularyRestriction = new VocabularyRestriction(copy.VocabularyRestriction);
                }
            }
        }

        public Boolean IsCopy { get; set; }

        public String Name { get; set; }

        public String Type { get; set; }

        public String Description { get; set; }

        /// <summary>
        /// Null means the element carried no Use attribute, and WriteXml then writes none.
        /// </summary>
        public AttributeUse? Use { get; set; }

        public String Default { get; set; }

        public String Fixed { get; set; }

        public VocabularyRestriction VocabularyRestriction { get; set; }

        public Boolean ContainsUse
        {
            get { return Use.HasValue; }
        }

        /// <summary>
        /// IXmlSerializable expects null here; schema information is not provided through this
        /// method.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement, because after the start tag is consumed
                // IsEmptyElement no longer describes this element; for an empty element there is
                // no end tag to read.
                var isEmpty = reader.IsEmptyElement;
                Name = reader[XML_ATTRIBUTE_NAME];
                Type = reader[XML_ATTRIBUTE_TYPE];
                Description = reader[XML_ATTRIBUTE_DESCRIPTION];
                // An absent or empty Use attribute leaves Use null, so that round-tripping does
                // not add one; any other text goes to EnumUtil.TryParse together with
                // AttributeUse.Optional.
                Use = String.IsNullOrEmpty(reader[XML_ATTRIBUTE_USE]) ? (AttributeUse?)null : EnumUtil.TryParse(reader[XML_ATTRIBUTE_USE], AttributeUse.Optional);
                Default = reader[XML_ATTRIBUTE_DEFAULT];
                Fixed = reader[XML_ATTRIBUTE_FIXED];

                // All XML attributes must be read first, since they are only reachable while the
                // reader sits on the start tag.
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    // MoveToContent skips whitespace and comments; the loop ends when the reader
                    // reaches this element's end tag.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_VOCABULARY_RESTRICTION)
                        {
                            // A second VocabularyRestriction child replaces the first, so the last
                            // one read wins.
                            VocabularyRestriction = new VocabularyRestriction();
                            VocabularyRestriction.ReadXml(reader);
                        }
                        else
                        {
                            // Skip consumes the whole unknown subtree, so the loop resumes at the
                            // next sibling.
                            reader.Skip();
                        }
                    }
                    // Consumes the closing tag so the caller's reader is left just past this
                    // element.
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Name is written even when null or empty, unlike the optional values below.
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            if (!String.IsNullOrEmpty(Type))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_TYPE, Type);
            }
            if (!String.IsNullOrEmpty(Description))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, Description);
            }
            if (ContainsUse)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_USE, Use.Value.ToString());
            }
            if (!String.IsNullOrEmpty(Default))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_DEFAULT, Default);
            }
            if (!String.IsNullOrEmpty(Fixed))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_FIXED, Fixed);
            }                        
            // This must come after every WriteAttributeString call, because once a child element
            // is started the writer can no longer add attributes to this element.
            writer.WriteXmlSerializable(XML_ELEMENT_VOCABULARY_RESTRICTION, VocabularyRestriction);
        }
    }
}
