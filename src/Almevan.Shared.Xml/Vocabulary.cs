/*
 * Holds a list of restriction entries and maps it to and from XML through IXmlSerializable.
 * ReadXml builds a VocabularyRestriction for each Restriction child and lets it read its own
 * element. WriteXml hands the list to a shared XmlUtil helper and writes nothing when the list is
 * empty. The list is created on first access, and the copy constructor deep-copies each entry.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.Xml {
    public class Vocabulary : IXmlSerializable {

        public const string XML_ELEMENT_RESTRICTION = "Restriction";

        List<VocabularyRestriction> _restrictions;

        public Vocabulary() { }

        /// <summary>
        /// A null source leaves the new instance empty; otherwise each entry goes through
        /// VocabularyRestriction's copy constructor, so editing the copy's entries never touches
        /// the source's.
        /// </summary>
        public Vocabulary(Vocabulary copy) {
            if (copy != null) {
                if (copy.ContainsRestriction) {
                    foreach (VocabularyRestriction entry in copy.Restrictions) {
                        Restrictions.Add(new VocabularyRestriction(entry));
                    }
                }
            }
        }

        #region "Properties"

        public List<VocabularyRestriction> Restrictions {
            get {
                if (_restrictions == null)
                    _restrictions = new List<VocabularyRestriction>();

                return _restrictions;
            }
            set { _restrictions = value; }
        }

        public bool ContainsRestriction {
            // Checks the field before the property so that asking leaves no empty list behind.
            get { return _restrictions != null && Restrictions.Count > 0; }
        }

        #endregion

        #region "IXmlSerializable implementation"

        public XmlSchema GetSchema() {
            return null;
        }

        public void ReadXml(XmlReader reader) {
            if (reader.MoveToContent() == XmlNodeType.Element) {
                // Captured before ReadStartElement moves past the tag; a self-closing element has
                // no end tag, so ReadEndElement must be skipped for it.
                bool isEmptyElement = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!isEmptyElement) {
                    while (reader.MoveToContent() == XmlNodeType.Element) {
                        if (reader.LocalName == XML_ELEMENT_RESTRICTION) {
                            VocabularyRestriction restriction = new VocabularyRestriction();
                            restriction.ReadXml(reader);

                            Restrictions.Add(restriction);
                        }
                        else {
                            // Skip moves past the whole unknown element, so the loop keeps
                            // advancing.
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer) {
            if (ContainsRestriction) {
                Almevan.Shared.Util.XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_RESTRICTION, Restrictions);
            }
        }
        #endregion
    }

}
