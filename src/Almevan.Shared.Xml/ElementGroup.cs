/*
 * Represents a named group that holds a single nested child (a choice, sequence, element or
 * element group reference) and serializes it as XML. The copy constructor and both serialization
 * paths branch on the same four kinds. ReadXml chooses by the child element's local name, while
 * the copy constructor and WriteXml choose by the child's runtime type. Name travels as an
 * attribute beside the child, and the caller writes the enclosing group element.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.Xml
{
    public class ElementGroup : IXmlSerializable
    {
        /* Constants */
        public const string XML_ATTRIBUTE_NAME = "Name";

        public const string XML_ELEMENT_CHOICE = "Choice";
        public const string XML_ELEMENT_SEQUENCE = "Sequence";
        public const string XML_ELEMENT_ELEMENT = "Element";
        public const string XML_ELEMENT_ELEMENT_GROUP_REFERENCE = "ElementGroupReference";

        /* Properties */
        public string Name { get; set; }

        /// <summary>
        /// Holds at most one top-level node; unlike Choice, there is no list here.
        /// </summary>
        public ElementChild Child { get; set; }

        /* Constructors */
        public ElementGroup()
        {
        }

        public ElementGroup(ElementGroup copy)
        {
            if (copy != null)
            {
                Name = copy.Name;
                if (copy.Child != null)
                {
                    // Each branch calls the matching type's copy constructor, so the copy gets its
                    // own child object instead of sharing the original's.
                    if (copy.Child is Choice)
                    {
                        Child = new Choice(copy.Child as Choice);
                    }
                    else if (copy.Child is Sequence)
                    {
                        Child = new Sequence(copy.Child as Sequence);
                    }
                    else if (copy.Child is Element)
                    {
                        Child = new Element(copy.Child as Element);
                    }
                    else if (copy.Child is ElementGroupReference)
                    {
                        Child = new ElementGroupReference(copy.Child as ElementGroupReference);
                    }
                }
            }
        }

        /* Implementation of IXmlSerializable */
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement consumes the start tag, so a self-closing group
                // does not try to read an end tag it lacks.
                bool isEmptyElement = reader.IsEmptyElement;

                // Attributes
                Name = reader[XML_ATTRIBUTE_NAME];

                // Read element start.
                reader.ReadStartElement();

                // Read content.
                if (!isEmptyElement)
                {
                    // Each recognized child element assigns Child. If the XML holds several, for
                    // example a Sequence followed by an Element, only the last one read is kept.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_CHOICE)
                        {
                            // Read choice.
                            Child = new Choice();
                            ((Choice) Child).ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_SEQUENCE)
                        {
                            // Read sequence.
                            Child = new Sequence();
                            ((Sequence) Child).ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_ELEMENT)
                        {
                            // Read element.
                            Child = new Element();
                            ((Element) Child).ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_ELEMENT_GROUP_REFERENCE)
                        {
                            // Read element group reference.
                            Child = new ElementGroupReference();
                            ((ElementGroupReference) Child).ReadXml(reader);
                        }
                        else
                        {
                            // An unknown element is skipped with its subtree and leaves Child
                            // unchanged.
                            reader.Skip();
                        }
                    }
                    // Consumes the group's end tag after the last child.
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Runs with the writer inside the group's start tag, so Name is written before any child
        /// element opens.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // Attributes
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);

            // Write content.
            if (Child != null)
            {
                // The wrapper name follows the child's runtime type and matches the names ReadXml
                // recognizes. The child writes its own attributes and content before the wrapper
                // is closed.
                if (Child is Choice)
                {
                    writer.WriteStartElement(XML_ELEMENT_CHOICE);
                }
                else if (Child is Sequence)
                {
                    writer.WriteStartElement(XML_ELEMENT_SEQUENCE);
                }
                else if (Child is Element)
                {
                    writer.WriteStartElement(XML_ELEMENT_ELEMENT);
                }
                else if (Child is ElementGroupReference)
                {
                    writer.WriteStartElement(XML_ELEMENT_ELEMENT_GROUP_REFERENCE);
                }
                Child.WriteXml(writer);
                writer.WriteEndElement();
            }
        }
    }
}
