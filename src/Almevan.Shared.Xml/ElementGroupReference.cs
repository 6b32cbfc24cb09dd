/*
 * A leaf node that points at a named element group through its Ref value and holds no children of
 * its own. The child-manipulation overrides do nothing: lookups report absence (false, -1 or
 * null), and add or insert calls discard their argument. Serialization handles the base class
 * attributes first and then the Ref attribute.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.Xml
{
    public class ElementGroupReference : ElementChild, IXmlSerializable
    {
        public const string XML_ATTRIBUTE_REF = "Ref";

        /* Properties */
        public string Ref { get; set; }

        /* Constructors */
        public ElementGroupReference()
        {
        }

        public ElementGroupReference(ElementGroupReference copy)
            : base(copy)
        {
            if (copy != null)
            {
                Ref = copy.Ref;
            }
        }

        /* Implementation of abstract methods of ElementChild class */
        public override bool ContainsElementChild(ElementChild elementChild)
        {
            return false;
        }

        /// <summary>
        /// Ignores the argument, so a caller adding a child to a reference sees neither an error
        /// nor a change.
        /// </summary>
        public override void AddElementChild(ElementChild elementChild)
        {
        }

        public override int IndexOfElementChild(ElementChild elementChild)
        {
            return -1;
        }

        public override bool RemoveElementChild(ElementChild elementchild)
        {
            return false;
        }

        public override void InsertElementChild(int index, ElementChild elementChild)
        {
        }

        /// <summary>
        /// Returns null without resolving Ref, so a name search through a Choice does not reach the
        /// elements of the referenced group.
        /// </summary>
        public override Element GetElementFromName(string name)
        {
            return null;
        }

        /* Implementation of IXmlSerializable */
        public override XmlSchema GetSchema()
        {
            return null;
        }

        public override void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Nested elements are skipped and dropped; a reference carries its data only in
                // attributes.
                bool isEmptyElement = reader.IsEmptyElement;

                // Attributes
                ReadXmlAttributes(reader);
                Ref = reader[XML_ATTRIBUTE_REF];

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

        /// <summary>
        /// Base attributes are written before Ref, matching the read order; no child elements are
        /// written.
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            // Attributes
            WriteXmlAttributes(writer);
            writer.WriteAttributeString(XML_ATTRIBUTE_REF, Ref);
        }
    }
}
