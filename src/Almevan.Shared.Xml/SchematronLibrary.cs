/*
 * Keeps a lazily created list of Schematron objects, makes deep copies of it, filters it by
 * element name through Schematron.IsRelatedToElement, and reads and writes it as a series of
 * "Schematron" child elements. Reading adds to whatever the list already holds, and child elements
 * with any other name are skipped.
 */
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.Xml
{
    /// <summary>
    /// This class implements a library of schematrons
    /// </summary>
    public class SchematronLibrary : IXmlSerializable
    {
        public const string XML_ELEMENT_SCHEMATRON = "Schematron";

        /// <summary>
        /// Stays null until the Schematrons getter first runs, so ContainsSchematron can check it
        /// without creating a list.
        /// </summary>
        private List<Schematron> _schematrons = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public SchematronLibrary()
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="copy">Instance to copy</param>
        public SchematronLibrary(SchematronLibrary copy)
        {
            if (copy != null)
            {
                if (copy.ContainsSchematron)
                {
                    foreach (Schematron schematronCopy in copy.Schematrons)
                    {
                        // Each entry goes through the Schematron copy constructor, so the new
                        // library does not share its list or its entries with the copy.
                        Schematrons.Add(new Schematron(schematronCopy));
                    }
                }
            }
        }

        /// <summary>
        /// Get or Set the Schematrons
        /// </summary>
        public List<Schematron> Schematrons
        {
            get
            {
                if (_schematrons == null)
                {
                    _schematrons = new List<Schematron>();
                }
                return _schematrons;
            }
            set
            {
                _schematrons = value;
            }
        }

        /// <summary>
        /// Get if Schematrons is not null and not empty
        /// </summary>
        public bool ContainsSchematron
        {
            get
            {
                // The null check on the field comes first so that asking this question never
                // allocates an empty list.
                return _schematrons != null && Schematrons.Count > 0;
            }
        }

        /// <summary>
        /// Get all schematrons linked (by the file group) to given element
        /// </summary>
        /// <param name="elementName">Name of the element to which we search for schematrons</param>
        /// <returns>List of Schematrons related to given element</returns>
        public List<Schematron> GetRelatedSchematron(string elementName)
        {
            // Always returns a new list, which is empty when nothing matches, so callers can
            // change it without touching the library.
            List<Schematron> schematrons = new List<Schematron>();
            foreach (Schematron schematron in Schematrons)
            {
                if (schematron.IsRelatedToElement(elementName))
                {
                    schematrons.Add(schematron);
                }
            }
            return schematrons;
        }

        #region IXmlSerializable
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() != XmlNodeType.Element)
            {
                return;
            }
            // This is read before ReadStartElement moves the reader on. An empty element has no
            // end tag, so ReadEndElement must not run for it.
            bool isEmptyElement = reader.IsEmptyElement;
            reader.ReadStartElement();


            if (isEmptyElement)
            {
                return;
            }
            for (; reader.MoveToContent() == XmlNodeType.Element;)
            {
                if (reader.LocalName == SchematronLibrary.XML_ELEMENT_SCHEMATRON)
                {
                    Schematron schematron = new Schematron();
                    schematron.ReadXml(reader);
                    // The entry is appended to the existing list, so reading into a library that
                    // already has entries keeps them.
                    Schematrons.Add(schematron);
                }
                else
                {
                    reader.Skip();
                }
            }
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            // When the list is null or empty, nothing at all is written.
            if (ContainsSchematron)
            {
                XmlUtil.WriteXmlSerializableEnumerable<Schematron>(writer, XML_ELEMENT_SCHEMATRON, Schematrons);
            }
        }
        #endregion
    }
}
