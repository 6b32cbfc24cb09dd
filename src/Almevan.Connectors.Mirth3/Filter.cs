/*
 * Reads and writes a filter element by hand through IXmlSerializable: a version attribute and an
 * optional rules wrapper that holds rule children, each parsed and written by a Rule object.
 * ReadXml walks the element's children, collects rule entries found inside rules and skips every
 * other element. WriteXml writes the version attribute, and writes the rules wrapper only when at
 * least one rule exists. Rules is created on first use, so reading appends to any list that is
 * already set.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.Mirth3
{
    public class Filter : IXmlSerializable
    {
        /// <summary>
        /// XML attribute name "version"
        /// </summary>
        public const string XML_ATTRIBUTE_VERSION = "version";

        /// <summary>
        /// XML element name "rules"
        /// </summary>
        public const string XML_ELEMENT_RULES = "rules";

        /// <summary>
        /// XML element name "rule"
        /// </summary>
        public const string XML_ELEMENT_RULE = "rule";

        /// <summary>
        /// Stays null until Rules is first read or assigned; ContainsRule relies on this.
        /// </summary>
        private List<Rule> _rules;

        /// <summary>
        /// Version
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Collect Rule data
        /// </summary>
        public List<Rule> Rules
        {
            get
            {
                if (_rules == null)
                {
                    _rules = new List<Rule>(); 
                }

                return _rules;
            }
            set { _rules = value; }
        }

        /// <summary>
        /// determine whether Filter contains any rule
        /// </summary>
        public bool ContainsRule
        {
            // Tests the field first so that asking does not create an empty list through the
            // getter.
            get { return _rules != null && Rules.Count > 0; }
        }

        public XmlSchema GetSchema()
        {
            // No schema is supplied; null is the usual IXmlSerializable answer.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() != XmlNodeType.Element)
            {
                return;
            }

            // Must be read before ReadStartElement moves past the start tag. A self-closing filter
            // has no end tag, so calling ReadEndElement on it would fail.
            bool isEmpty = reader.IsEmptyElement;

            // Read while still on the start tag; gives null when the attribute is absent.
            Version = reader[XML_ATTRIBUTE_VERSION];

            reader.ReadStartElement();

            if (isEmpty)
            {
                return;
            }

            // Stops when MoveToContent reaches a non-element, normally the filter's end tag.
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == XML_ELEMENT_RULES)
                {
                    // Same empty-element check as for filter, applied to the rules wrapper.
                    bool isRulesEmpty = reader.IsEmptyElement;
                    reader.ReadStartElement();
                    if (!isRulesEmpty)
                    {
                        while (reader.MoveToContent() == XmlNodeType.Element)
                        {
                            if (reader.LocalName == XML_ELEMENT_RULE)
                            {
                                Rule rule = new Rule();
                                // No Skip follows, so the loop relies on Rule.ReadXml to move past
                                // the rule element before the next pass.
                                rule.ReadXml(reader);
                                Rules.Add(rule);

                                continue;
                            }

                            // Unknown elements inside rules are skipped whole, including their
                            // children.
                            reader.Skip();
                        }

                        // Consumes the rules end tag; an empty rules element has none.
                        reader.ReadEndElement();
                    }

                    continue;
                }

                reader.Skip();
            }

            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            // The enclosing element is written by the caller, so output starts with the attribute.
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);

            // A never-used or empty rule list writes no rules element, so an empty rules element
            // read in is dropped on write.
            if (ContainsRule)
            {
                writer.WriteStartElement(XML_ELEMENT_RULES);
                foreach (Rule data in Rules)
                {
                    writer.WriteStartElement(XML_ELEMENT_RULE);
                    data.WriteXml(writer);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }
        }
    }
}
