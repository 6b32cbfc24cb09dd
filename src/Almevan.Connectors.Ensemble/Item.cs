/*
 * Represents an element with an id, a name, a production value and a key/value property bag, and
 * reads and writes itself as XML through IXmlSerializable. The serializer handles the element's
 * own tag. WriteXml emits Id, Name and Production attributes plus one Property child for each
 * non-empty key, and ReadXml reads the same layout back while skipping any other child elements.
 * The property dictionary is created lazily, and ContainsProperty tests for entries without
 * creating it.
 */
namespace Almevan.Connectors.Ensemble
{
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    public class Item : IXmlSerializable
    {
        #region Constants

        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_PRODUCTION = "Production";
        public const string XML_ATTRIBUTE_KEY = "Key";
        public const string XML_ATTRIBUTE_VALUE = "Value";
        public const string XML_ELEMENT_PROPERTY = "Property";

        #endregion

        #region Fields

        private Dictionary<string, string> _properties;

        #endregion

        #region Constructors

        #region Item

        public Item()
        {
        }

        #endregion

        #region Item

        public Item(Item copy)
        {
            if (copy != null)
            {
                ID = copy.ID;
                Name = copy.Name;
                Production = copy.Production;
                // Entries are copied into this item's own dictionary, so later changes to either
                // item's properties do not affect the other.
                if (copy._properties != null)
                {
                    foreach (KeyValuePair<string, string> kv in copy._properties)
                    {
                        Properties.Add(kv.Key, kv.Value);
                    }
                }
            }
        }

        #endregion

        #endregion

        #region Properties

        #region ID

        public string ID
        {
            get;
            set;
        }

        #endregion

        #region Name

        public string Name
        {
            get;
            set;
        }

        #endregion

        #region Production

        public string Production
        {
            get;
            set;
        }

        #endregion

        #region Properties

        public Dictionary<string, string> Properties
        {
            get
            {
                if (_properties == null)
                {
                    _properties = new Dictionary<string, string>();
                }

                return _properties;
            }
            set
            {
                _properties = value;
            }
        }

        #endregion

        #region ContainsProperty

        public bool ContainsProperty
        {
            get
            {
                return _properties != null && Properties.Count > 0;
            }
        }

        #endregion		

        #endregion

        #region Methods

        #region GetProperty

        /// <summary>
        /// Returns an empty string, not null, for a missing key; a null key makes
        /// Dictionary.ContainsKey throw.
        /// </summary>
        public string GetProperty(string key)
        {
            if (Properties.ContainsKey(key))
            {
                return Properties[key];
            }

            return string.Empty;
        }

        #endregion

        #region IXmlSerializable

        public XmlSchema GetSchema()
        {
            // Returning null supplies no schema; the XML layout is defined only by ReadXml and
            // WriteXml.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement moves past the start tag. An empty element such
                // as <Item Id="1"/> has no end tag, so ReadEndElement must not be called for it.
                bool isEmptyElement = reader.IsEmptyElement;

                // Attributes must be read while the reader is still on the start tag; a missing
                // attribute gives null.
                ID = reader[XML_ATTRIBUTE_ID];
                Name = reader[XML_ATTRIBUTE_NAME];
                Production = reader[XML_ATTRIBUTE_PRODUCTION];

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_PROPERTY)
                        {
                            bool isEmptyElementProperty = reader.IsEmptyElement;
                            string key = reader[XML_ATTRIBUTE_KEY];
                            string value = reader[XML_ATTRIBUTE_VALUE];
                            // Properties with a missing or empty key are dropped. A key already in
                            // the dictionary makes Dictionary.Add throw, whether it comes from a
                            // repeated Property element or from an earlier read into the same
                            // item.
                            if (!string.IsNullOrEmpty(key))
                            {
                                Properties.Add(key, value);
                            }

                            reader.ReadStartElement();
                            if (!isEmptyElementProperty)
                            {
                                // Any child elements inside a Property element are ignored.
                                while (reader.MoveToContent() == XmlNodeType.Element)
                                {
                                    reader.Skip();
                                }

                                reader.ReadEndElement();
                            }
                        }
                        else
                        {
                            // Unknown child elements are skipped whole.
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_ID, ID);
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_PRODUCTION, Production);
            // Testing ContainsProperty avoids creating an empty dictionary just to write nothing.
            if (ContainsProperty)
            {
                foreach (KeyValuePair<string, string> kvp in Properties)
                {
                    // Empty keys are not written, matching ReadXml, which would drop them anyway.
                    if (!string.IsNullOrEmpty(kvp.Key))
                    {
                        writer.WriteStartElement(XML_ELEMENT_PROPERTY);
                        writer.WriteAttributeString(XML_ATTRIBUTE_KEY, kvp.Key);
                        writer.WriteAttributeString(XML_ATTRIBUTE_VALUE, kvp.Value);
                        writer.WriteEndElement();
                    }
                }
            }
        }

        #endregion

        #endregion
    }
}
