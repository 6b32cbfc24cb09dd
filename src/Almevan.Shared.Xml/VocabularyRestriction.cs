/*
 * Models one restriction: descriptive attributes, an optional Base attribute, a list of Base child
 * texts and a list of value entries, with XML reading and writing. ReadXml takes the attributes,
 * then walks the children and passes each Value element to VocabularyRestrictionValue. WriteXml
 * emits only attributes and children, leaving the enclosing element to its caller. Both lists are
 * created lazily, and the Contains checks look at the fields so that they allocate nothing.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml {
    public class VocabularyRestriction : IXmlSerializable {

        #region "Config"

        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_DISPLAY_NAME = "DisplayName";
        public const string XML_ATTRIBUTE_DOCUMENTATION = "Documentation";
        public const string XML_ATTRIBUTE_BASE = "Base";

        public const string XML_ELEMENT_BASE = "Base";
        public const string XML_ELEMENT_VALUE = "Value";

        #endregion

        #region "Fields"

        List<string> _bases;
        List<VocabularyRestrictionValue> _values;

        #endregion

        #region "Constructors"

        public VocabularyRestriction() { }

        /// <summary>
        /// Strings are shared as they are. The Bases list is new but holds the same strings, and
        /// each value entry goes through VocabularyRestrictionValue's copy constructor. A source
        /// with empty lists leaves the copy's lists unallocated.
        /// </summary>
        public VocabularyRestriction(VocabularyRestriction copy) {
            if (copy != null) {
                Id = copy.Id;
                DisplayName = copy.DisplayName;
                Documentation = copy.Documentation;
                Base = copy.Base;
                if (copy.ContainsBase) {
                    Bases = new List<string>(copy.Bases);
                }
                if (copy.ContainsValue) {
                    foreach (VocabularyRestrictionValue entry in copy.Values) {
                        Values.Add(new VocabularyRestrictionValue(entry));
                    }
                }
            }
        }

        #endregion

        #region "Properties"

        public string Id { get; set; }

        public string DisplayName { get; set; }

        public string Documentation { get; set; }

        public string Base { get; set; }

        public List<string> Bases {
            get {
                if (_bases == null)
                    _bases = new List<string>();

                return _bases;
            }
            // Assigning null is allowed: the next get creates a fresh empty list.
            set { _bases = value; }
        }

        public bool ContainsBase {
            get { return _bases != null && Bases.Count > 0; }
        }

        public List<VocabularyRestrictionValue> Values {
            get {
                if (_values == null)
                    _values = new List<VocabularyRestrictionValue>();

                return _values;
            }
            set { _values = value; }
        }

        public bool ContainsValue {
            get { return _values != null && Values.Count > 0; }
        }

        #endregion

        #region "IXmlSerializable implementation"        

        public XmlSchema GetSchema() {
            return null;
        }

        public void ReadXml(XmlReader reader) {
            if (reader.MoveToContent() == XmlNodeType.Element) {
                bool isEmptyElement = reader.IsEmptyElement;

                // Attributes are read while the reader still sits on the start tag; a missing
                // attribute yields null.
                Id = reader[XML_ATTRIBUTE_ID];
                DisplayName = reader[XML_ATTRIBUTE_DISPLAY_NAME];
                Documentation = reader[XML_ATTRIBUTE_DOCUMENTATION];
                // The Base attribute and the Base child elements share one name; the attribute is
                // read here from the start tag, the children in the loop below.
                Base = reader[XML_ELEMENT_BASE];

                reader.ReadStartElement();

                if (!isEmptyElement) {
                    while (reader.MoveToContent() == XmlNodeType.Element) {
                        if (reader.LocalName == XML_ELEMENT_BASE) {
                            // ReadElementString returns the text and moves past the end tag, so
                            // the loop continues at the next sibling. Example:
                            // <Base>a</Base><Base>b</Base> gives Bases [a, b].
                            Bases.Add(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_VALUE) {
                            VocabularyRestrictionValue restriction = new VocabularyRestrictionValue();
                            // The value entry is handed the reader while it is positioned on its
                            // Value start tag.
                            restriction.ReadXml(reader);

                            Values.Add(restriction);
                        }
                        else {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Writes into an element the caller has already opened, with attributes first because
        /// XmlWriter needs them before any child content.
        /// </summary>
        public void WriteXml(XmlWriter writer) {
            // Null and empty strings are both left out, so an empty Id reads back as null.
            if (!string.IsNullOrEmpty(Id)) {
                writer.WriteAttributeString(XML_ATTRIBUTE_ID, Id);
            }

            if (!string.IsNullOrEmpty(DisplayName)) {
                writer.WriteAttributeString(XML_ATTRIBUTE_DISPLAY_NAME, DisplayName);
            }

            if (!string.IsNullOrEmpty(Documentation)) {
                writer.WriteAttributeString(XML_ATTRIBUTE_DOCUMENTATION, Documentation);
            }

            if (!string.IsNullOrEmpty(Base)) {
                writer.WriteAttributeString(XML_ELEMENT_BASE, Base);
            }

            if (ContainsBase) {
                foreach (string baseValue in Bases) {
                    writer.WriteElementString(XML_ELEMENT_BASE, baseValue);
                }
            }

            if (ContainsValue) {
                Almevan.Shared.Util.XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_VALUE, Values);
            }
        }

        #endregion
    }
}
