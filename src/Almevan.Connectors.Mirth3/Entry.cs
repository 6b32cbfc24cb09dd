/*
 * Entry converts an ordered list of values to and from XML by implementing IXmlSerializable.
 * ReadXml walks the child elements and hands each one to ReadValue. ReadValue returns "string"
 * elements as text, rebuilds "list" and "string-array" elements as nested List<object> by
 * recursion, and deserializes any other element by the type ResolveType finds for it. WriteXml
 * goes the other way: it writes a list as "list", a list inside that list as "string-array", and
 * every other value through XmlSerializer. The _primitives table is built once for the type and
 * only read after that.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Entry contains a list of values
    /// </summary>
    public class Entry : IXmlSerializable
    {
        /// <summary>
        /// Xml Element Name
        /// </summary>
        public const string XML_ELEMENT_STRING = "string";

        /// <summary>
        /// Xml Element Name
        /// </summary>
        public const string XML_ELEMENT_LIST = "list";

        /// <summary>
        /// Xml Element Name
        /// </summary>
        public const string XML_ELEMENT_STRING_ARRAY = "string-array";
        /// <summary>
        /// May be null after a null is passed to the constructor or setter; the Values getter
        /// replaces it lazily.
        /// </summary>
        private List<object> _values;
        /// <summary>
        /// The primitive types a value element may name, by the element name the XML serializer gives each.
        /// </summary>
        private static readonly Dictionary<string, System.Type> _primitives = CreatePrimitives();

        /// <summary>
        /// Constructor
        /// </summary>
        public Entry()
        {
            Values = new List<object>();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="values">list of values</param>
        public Entry(List<object> values)
        {
            Values = values;
        }

        public List<object> Values
        {
            get
            {
                // A null list is swapped for an empty one on the next read, so callers of Values
                // never receive null.
                if (_values == null)
                {
                    _values = new List<object>();
                }
                return _values;
            }
            set { _values = value; }
        }

        /// <summary>
        /// determine whether Entry contains any value
        /// </summary>
        public bool ContainsValue
        {
            // Tests the field first so that asking for ContainsValue does not allocate an empty
            // list just to answer false.
            get { return _values != null && Values.Count > 0; }
        }

        /// <summary>
        /// IXmlSerializable implementations return null here instead of describing a schema.
        /// </summary>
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

            // IsEmptyElement must be read before ReadStartElement moves past the tag. An empty
            // element has no end tag, so calling ReadEndElement on it would throw.
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();

            if (isEmpty)
            {
                return;
            }

            // MoveToContent skips whitespace and comments, so the loop ends at the parent's end
            // tag or at any non-element content.
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                Values.Add(ReadValue(reader));
            }

            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            // With no values nothing is written, and the caller's enclosing element stays empty.
            if (!ContainsValue)
            {
                return;
            }

            foreach (object value in Values)
            {
                // Null items are skipped at every level, so they are lost on a round trip. For
                // example {"a", List{"b", List{"c"}}} is written as string a, then a list holding
                // string b and a string-array holding string c.
                if (value is List<object>)
                {
                    List<object> list = value as List<object>;
                    writer.WriteStartElement(XML_ELEMENT_LIST);
                    foreach (object itemValue in list)
                    {
                        if (itemValue is List<object>)
                        {
                            List<object> stringList = itemValue as List<object>;
                            writer.WriteStartElement(XML_ELEMENT_STRING_ARRAY);
                            foreach (object data in stringList)
                            {
                                if (data != null)
                                {
                                    // A new serializer is built for each value's runtime type, so
                                    // the element name follows that type.
                                    XmlSerializer serializer = new XmlSerializer(data.GetType());
                                    serializer.Serialize(writer, data, XmlUtil.EmptySerializerNamespace);
                                }
                            }

                            writer.WriteEndElement();
                        }
                        else if (itemValue != null)
                        {
                            XmlSerializer serializer = new XmlSerializer(itemValue.GetType());
                            serializer.Serialize(writer, itemValue, XmlUtil.EmptySerializerNamespace);
                        }
                    }

                    writer.WriteEndElement();
                }
                else if (value != null)
                {
                    XmlSerializer serializer = new XmlSerializer(value.GetType());
                    serializer.Serialize(writer, value, XmlUtil.EmptySerializerNamespace);
                }
            }
        }

        private static object ReadValue(XmlReader reader)
        {
            // ReadElementString consumes the whole element and returns its text content.
            if (reader.LocalName == XML_ELEMENT_STRING)
            {
                return reader.ReadElementString();
            }

            // Both container names are read back as List<object>, and the recursion handles any
            // depth of nesting.
            if (reader.LocalName == XML_ELEMENT_LIST || reader.LocalName == XML_ELEMENT_STRING_ARRAY)
            {
                List<object> list = new List<object>();
                bool isEmpty = reader.IsEmptyElement;
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        object value = ReadValue(reader);
                        list.Add(value);
                    }

                    reader.ReadEndElement();
                }

                return list;
            }

            // Only primitives, string and types from this assembly are deserialized. Any other
            // element, or one whose type can't be resolved, raises an XmlException.
            System.Type type = ResolveType(reader);
            if (type == null
                || !(type.IsPrimitive || type == typeof(string) || type.Assembly == typeof(Entry).Assembly))
            {
                throw new XmlException("Unsupported element '" + reader.Name + "'.");
            }

            XmlSerializer serializer = new XmlSerializer(type);
            return serializer.Deserialize(reader);
        }

        private static System.Type ResolveType(XmlReader reader)
        {
            // Element names such as "int" are not type names, so for primitives this returns null
            // and the lookup falls through to the table.
            System.Type type = System.Type.GetType(reader.Name);
            if (type != null)
            {
                return type;
            }

            System.Type primitive;
            // The table is consulted only for elements without a namespace. For example, int 5
            // written as an "int" element maps to Int32 and deserializes to 5.
            return reader.NamespaceURI.Length == 0 && _primitives.TryGetValue(reader.LocalName, out primitive) ? primitive : null;
        }

        private static Dictionary<string, System.Type> CreatePrimitives()
        {
            System.Type[] primitives = { typeof(bool), typeof(byte), typeof(sbyte), typeof(short), typeof(ushort), typeof(int), typeof(uint), typeof(long), typeof(ulong), typeof(float), typeof(double), typeof(char) };
            XmlReflectionImporter importer = new XmlReflectionImporter();
            Dictionary<string, System.Type> result = new Dictionary<string, System.Type>();
            foreach (System.Type primitive in primitives)
            {
                // XmlReflectionImporter supplies the same element name that XmlSerializer writes
                // for each primitive, which keeps reading and writing in step.
                result.Add(importer.ImportTypeMapping(primitive).ElementName, primitive);
            }

            return result;
        }
    }
}
