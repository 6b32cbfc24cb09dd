/*
 * Serves as the base for an element's content particles. It holds the occurrence bounds every
 * particle shares as strings and serializes them as MinOccurs and MaxOccurs attributes. Subclasses
 * reuse ReadXmlAttributes and WriteXmlAttributes inside their own ReadXml and WriteXml. CopyOf
 * picks the copy constructor that matches a particle's runtime type.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml
{
    public abstract class ElementChild : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_MIN_OCCURS = "MinOccurs";

        public const string XML_ATTRIBUTE_MAX_OCCURS = "MaxOccurs";

        /// <summary>
        /// Both bounds default to "1" for new objects. They are strings, and MaxOccurs may hold
        /// "unbounded".
        /// </summary>
        private string _minOccurs = "1";

        private string _maxOccurs = "1";

        public bool IsCopy { get; set; }

        public string MinOccurs
        {
            get { return _minOccurs; }
            set { _minOccurs = value; }
        }

        public string MaxOccurs
        {
            get { return _maxOccurs; }
            set { _maxOccurs = value; }
        }

        public int GetMinOccursValue()
        {
            return FormatUtil.TryParseInt(MinOccurs);
        }

        /// <summary>
        /// Maps "unbounded" to int.MaxValue. Any other value is parsed with 1 passed for when it
        /// cannot be read, so "3" gives 3.
        /// </summary>
        public int GetMaxOccursValue()
        {
            if (MaxOccurs == "unbounded")
            {
                return int.MaxValue;
            }
            return FormatUtil.TryParseInt(MaxOccurs, 1);
        }

        /* Constructors */
        public ElementChild()
        {
        }

        /// <summary>
        /// Copies only the two bounds, so IsCopy keeps its default in the new object.
        /// </summary>
        public ElementChild(ElementChild copy)
        {
            if (copy != null)
            {
                MinOccurs = copy.MinOccurs;
                MaxOccurs = copy.MaxOccurs;
            }
        }

        /// <summary>
        /// Dispatches on runtime type to the matching copy constructor. Null or any other subtype
        /// gives null.
        /// </summary>
        public static ElementChild CopyOf(ElementChild elementChild)
        {
            if (elementChild is Choice)
            {
                return new Choice(elementChild as Choice);
            }
            if (elementChild is Sequence)
            {
                return new Sequence(elementChild as Sequence);
            }
            if (elementChild is Element)
            {
                return new Element(elementChild as Element);
            }
            if (elementChild is ElementGroupReference)
            {
                return new ElementGroupReference(elementChild as ElementGroupReference);
            }
            return null;
        }

        public abstract bool ContainsElementChild(ElementChild elementChild);
        public abstract void AddElementChild(ElementChild elementChild);
        public abstract int IndexOfElementChild(ElementChild elementChild);
        public abstract bool RemoveElementChild(ElementChild elementchild);
        public abstract void InsertElementChild(int index, ElementChild elementChild);

        public abstract Element GetElementFromName(string name);

        /* Implementation of IXmlSerializable */
        public virtual XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Default reading takes the two bounds and then skips every child element, so a subclass
        /// without its own ReadXml still consumes its whole element.
        /// </summary>
        public virtual void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // Read attributes.
                ReadXmlAttributes(reader);

                // Read element start.
                reader.ReadStartElement();

                // Read content.
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
        }

        protected void ReadXmlAttributes(XmlReader reader)
        {
            MinOccurs = reader[XML_ATTRIBUTE_MIN_OCCURS] ?? "1";
            // Unlike MinOccurs, an absent MaxOccurs becomes null rather than "1".
            MaxOccurs = reader[XML_ATTRIBUTE_MAX_OCCURS];
        }

        public virtual void WriteXml(XmlWriter writer)
        {
            // Attributes
            WriteXmlAttributes(writer);
        }

        /// <summary>
        /// Null or empty bounds are left out. A MaxOccurs that was absent on read therefore stays
        /// absent, while a missing MinOccurs is written as "1".
        /// </summary>
        protected void WriteXmlAttributes(XmlWriter writer)
        {
            if (!string.IsNullOrEmpty(MinOccurs))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_MIN_OCCURS, MinOccurs);
            }
            if (!string.IsNullOrEmpty(MaxOccurs))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_MAX_OCCURS, MaxOccurs);
            }
        }
    }
}
