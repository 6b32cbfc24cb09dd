/*
 * Holds an ordered list of nested child nodes (choices, sequences, elements and element group
 * references) and maps that list to and from XML. ReadXml looks at each child element's local
 * name, creates the matching type and lets that child read itself. WriteXml does the reverse: it
 * picks the wrapper element name from each child's runtime type, then lets the child write its
 * attributes and content inside it. The list is created lazily through Choices, while the
 * read-only checks go through ContainsChoice so they do not allocate it. Name lookup recurses into
 * the children in list order.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml
{
    public class Choice : ElementChild, IXmlSerializable
    {
        public const string XML_ELEMENT_CHOICE = "Choice";
        public const string XML_ELEMENT_SEQUENCE = "Sequence";
        public const string XML_ELEMENT_ELEMENT = "Element";
        public const string XML_ELEMENT_ELEMENT_GROUP_REFERENCE = "ElementGroupReference";

        /// <summary>
        /// Backing list for Choices; it stays null until Choices is first read, or after null is
        /// assigned through the setter.
        /// </summary>
        private List<ElementChild> _choices;
        /* Properties */
        public List<ElementChild> Choices
        {
            get
            {
                // Any read of Choices allocates the list, so code that only inspects state should
                // use ContainsChoice instead.
                if (_choices == null)
                {
                    _choices = new List<ElementChild>();
                }
                return _choices;
            }
            set { _choices = value; }
        }

        public bool ContainsChoice
        {
            // Checks the field first so that an unused Choice does not get an empty list; true
            // only when at least one child is present.
            get { return _choices != null && Choices.Count > 0; }
        }
        
        /* Constructors */
        public Choice()
        {

        }

        public Choice(Choice copy)
            : base(copy)
        {
            if (copy != null)
            {
                if (copy.ContainsChoice)
                {
                    foreach (var child in copy.Choices)
                    {
                        // Each child goes through CopyOf before being added, so this Choice gets
                        // its own list object; an unset or empty source list leaves this one
                        // unallocated.
                        Choices.Add(CopyOf(child));
                    }
                }
            }
        }

        /* Base class overrides */
        public override bool ContainsElementChild(ElementChild elementChild)
        {
            return (ContainsChoice && Choices.Contains(elementChild));
        }
        
        public override void AddElementChild(ElementChild elementChild)
        {
            this.Choices.Add(elementChild);
        }

        public override int IndexOfElementChild(ElementChild elementChild)
        {
            // Returns -1 when there is no list or it is empty, the same result List.IndexOf gives
            // for a missing item, without allocating.
            return ContainsChoice ? Choices.IndexOf(elementChild) : - 1;
        }

        public override bool RemoveElementChild(ElementChild elementchild)
        {
            // The short-circuit skips Remove, and the list allocation, when there are no children.
            return ContainsChoice && Choices.Remove(elementchild);
        }

        public override void InsertElementChild(int index, ElementChild elementChild)
        {
            // Check index.
            index = Math.Max(index, 0);
            // Clamps the position into 0..Count; with two children, an index of -3 inserts at the
            // front and 9 appends at the end instead of throwing.
            index = Math.Min(index, Choices.Count);

            // Insert element child.
            Choices.Insert(index, elementChild);
        }

        public override Element GetElementFromName(string name)
        {
            Element result = null;
            if (ContainsChoice)
            {
                foreach (var child in Choices)
                {
                    // Searches children in list order and stops at the first non-null match, so an
                    // earlier child wins over a later one holding the same name; the result is
                    // null when nothing matches.
                    result = child.GetElementFromName(name);
                    if (result != null)
                    {
                        break;
                    }
                }
            }
            return result;
        }

        public override XmlSchema GetSchema()
        {
            return null;
        }

        public override void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement moves past the start tag; a self-closing
                // <Choice/> has no end tag, so ReadEndElement must not be called for it.
                bool isEmptyElement = reader.IsEmptyElement;

                // Attributes
                ReadXmlAttributes(reader);

                // Read element start.
                reader.ReadStartElement();

                // Read content.
                if (!isEmptyElement)
                {
                    // MoveToContent skips whitespace and comments. Each child's ReadXml is handed
                    // the reader on that child's start tag and consumes through its end tag, so
                    // the loop stops at this Choice's closing tag.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_CHOICE)
                        {
                            // Read choice.
                            var child = new Choice();
                            child.ReadXml(reader);
                            Choices.Add(child);
                        }
                        else if (reader.LocalName == XML_ELEMENT_SEQUENCE)
                        {
                            // Read sequence.
                            var child = new Sequence();
                            child.ReadXml(reader);
                            Choices.Add(child);
                        }
                        else if (reader.LocalName == XML_ELEMENT_ELEMENT)
                        {
                            // Read element.
                            var child = new Element();
                            child.ReadXml(reader);
                            Choices.Add(child);
                        }
                        else if (reader.LocalName == XML_ELEMENT_ELEMENT_GROUP_REFERENCE)
                        {
                            // Read element group reference.
                            var child = new ElementGroupReference();
                            child.ReadXml(reader);
                            Choices.Add(child);
                        }
                        else
                        {
                            // An unrecognized element is passed over with its whole subtree and is
                            // not kept, so a later WriteXml will not reproduce it.
                            reader.Skip();
                        }
                    }
                    // Consumes this Choice's own end tag, leaving the reader on whatever follows.
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Writes only attributes and children; the caller writes the enclosing element, just as
        /// ReadXml expects to start on it.
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            // Attributes
            WriteXmlAttributes(writer);

            // Write content.
            if (ContainsChoice)
            {
                foreach (var child in Choices)
                {
                    // The wrapper names mirror the ones ReadXml dispatches on, so the output reads
                    // back into the same types.
                    if (child is Choice)
                    {
                        writer.WriteStartElement(XML_ELEMENT_CHOICE);
                    }
                    else if (child is Sequence)
                    {
                        writer.WriteStartElement(XML_ELEMENT_SEQUENCE);
                    }
                    else if (child is Element)
                    {
                        writer.WriteStartElement(XML_ELEMENT_ELEMENT);
                    }
                    else if (child is ElementGroupReference)
                    {
                        writer.WriteStartElement(XML_ELEMENT_ELEMENT_GROUP_REFERENCE);
                    }
                    child.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }
        }
    }
}
