/*
 * Represents a named group of Attribute definitions, serialized as an element with a Name
 * attribute and one Attribute child per member. ReadXml creates an Attribute for each Attribute
 * child and lets Attribute.ReadXml consume that child entirely, which keeps the loop positioned on
 * the next sibling; other children are skipped. The copy constructor clones each member through
 * Attribute's copy constructor, so the two groups do not share Attribute objects.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Almevan.Shared.Util;

namespace Almevan.Shared.Xml
{
    public class AttributeGroup : IXmlSerializable
    {
        public const String XML_ATTRIBUTE_NAME = "Name";
        public const String XML_ELEMENT_ATTRIBUTE = "Attribute";

        /// <summary>
        /// Stays null until Attributes is first read or assigned.
        /// </summary>
        private List<Attribute> _attributes;

        public AttributeGroup()
        {
        }

        public AttributeGroup(AttributeGroup copy)
        {
            if (copy != null)
            {
                Name = copy.Name;
                if (copy.ContainsAttribute)
                {
                    foreach (var attribute in copy.Attributes)
                    {
                        Attributes.Add(new Attribute(attribute));
                    }
                }
            }
        }

        public String Name { get; set; }

        public List<Attribute> Attributes
        {
            // Reading never returns null: assigning null is allowed, and the next read then
            // creates a fresh empty list.
            get { return _attributes ?? (_attributes = new List<Attribute>()); }
            set { _attributes = value; }
        }

        public Boolean ContainsAttribute
        {
            // Tests the field first, so asking whether attributes exist does not allocate an empty
            // list.
            get { return _attributes != null && Attributes.Count > 0; }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Taken before the start tag is consumed; an empty element has no content or end
                // tag to read.
                var isEmpty = reader.IsEmptyElement;
                Name = reader[XML_ATTRIBUTE_NAME];

                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_ATTRIBUTE)
                        {
                            var attribute = new Attribute();
                            // Attribute.ReadXml reads through the child's end tag, leaving the
                            // reader where this loop expects it.
                            attribute.ReadXml(reader);
                            Attributes.Add(attribute);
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

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            // An empty or never-created list writes no Attribute children at all.
            if (ContainsAttribute)
            {
                writer.WriteXmlSerializableEnumerable(XML_ELEMENT_ATTRIBUTE, Attributes);
            }        
        }
    }
}
