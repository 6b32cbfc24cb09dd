using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// XML utility class: (de)serialization of <see cref="IXmlSerializable"/> objects and files,
    /// reading/writing helpers on <see cref="XmlWriter"/> and <see cref="XmlReader"/>, and string sanitizing.
    /// </summary>
    public static class XmlUtil
    {
        #region Constants

        private const string XML_ATTRIBUTE_KEY = "key";
        private const string XML_ATTRIBUTE_VALUE = "value";

        #endregion

        #region Properties

        private static XmlSerializerNamespaces _emptySerializerNamespace;

        /// <summary>
        /// Serializer namespaces holding only the empty namespace, so that no xmlns:xsi/xmlns:xsd is written.
        /// </summary>
        public static XmlSerializerNamespaces EmptySerializerNamespace
        {
            get
            {
                if (_emptySerializerNamespace == null)
                {
                    _emptySerializerNamespace = new XmlSerializerNamespaces();
                    _emptySerializerNamespace.Add(string.Empty, string.Empty);
                }
                return _emptySerializerNamespace;
            }
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Serializes an object into a file.
        /// </summary>
        public static void Serialize<T>(string pathDestination, T value)
        {
            Serialize(pathDestination, value, null, false);
        }

        /// <summary>
        /// Serializes an object into a file, with the given default namespace.
        /// </summary>
        /// <param name="throwException">True to let an error go to the caller, false to log it.</param>
        public static void Serialize<T>(string pathDestination, T value, string defaultNamespace, bool throwException)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T), defaultNamespace);
                XmlWriterSettings settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
                // A program's settings folder exists only once something is saved in it (no installer makes it here).
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(pathDestination)));
                using (XmlWriter writer = XmlWriter.Create(pathDestination, settings))
                {
                    serializer.Serialize(writer, value, EmptySerializerNamespace);
                }
            }
            catch (Exception ex)
            {
                if (throwException)
                {
                    throw;
                }
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Deserializes an object from a file; returns the default value when the file cannot be read.
        /// </summary>
        public static T Deserialize<T>(string pathSource)
        {
            return Deserialize<T>(pathSource, null, false);
        }

        /// <summary>
        /// Deserializes an object from a file with the given default namespace.
        /// </summary>
        public static T Deserialize<T>(string pathSource, string defaultNamespace)
        {
            return Deserialize<T>(pathSource, defaultNamespace, false);
        }

        /// <summary>
        /// Deserializes an object from a file with the given default namespace.
        /// </summary>
        /// <param name="throwException">True to let an error go to the caller, false to log it and return the default value.</param>
        public static T Deserialize<T>(string pathSource, string defaultNamespace, bool throwException)
        {
            try
            {
                using (Stream stream = File.OpenRead(pathSource))
                {
                    return Deserialize<T>(stream, defaultNamespace, true);
                }
            }
            catch (Exception ex)
            {
                if (throwException)
                {
                    throw;
                }
                ErrorUtil.LogError(ex);
                return default(T);
            }
        }

        /// <summary>
        /// Deserializes an object from a stream; returns the default value when the stream cannot be read.
        /// </summary>
        public static T Deserialize<T>(Stream stream)
        {
            return Deserialize<T>(stream, null, false);
        }

        private static T Deserialize<T>(Stream stream, string defaultNamespace, bool throwException)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T), defaultNamespace);
                using (XmlReader reader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
                {
                    return (T)serializer.Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                if (throwException)
                {
                    throw;
                }
                ErrorUtil.LogError(ex);
                return default(T);
            }
        }

        #endregion

        #region XmlWriter extensions

        /// <summary>
        /// Writes an element holding the given serializable object (nothing when the object is null).
        /// </summary>
        public static void WriteXmlSerializable<T>(this XmlWriter writer, string elementName, T value) where T : IXmlSerializable
        {
            if (value != null)
            {
                writer.WriteStartElement(elementName);
                value.WriteXml(writer);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes one element per serializable object of the enumeration.
        /// </summary>
        public static void WriteXmlSerializableEnumerable<T>(this XmlWriter writer, string elementName, IEnumerable<T> values) where T : IXmlSerializable
        {
            if (values != null)
            {
                foreach (T value in values)
                {
                    WriteXmlSerializable(writer, elementName, value);
                }
            }
        }

        /// <summary>
        /// Writes a container element holding one element per serializable object of the enumeration.
        /// </summary>
        public static void WriteNestedXmlSerializableEnumerable<T>(this XmlWriter writer, string containerElementName, string elementName, IEnumerable<T> values) where T : IXmlSerializable
        {
            if (values != null)
            {
                writer.WriteStartElement(containerElementName);
                WriteXmlSerializableEnumerable(writer, elementName, values);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes one element per string of the enumeration.
        /// </summary>
        public static void WriteStringEnumerable(this XmlWriter writer, string elementName, IEnumerable<string> values)
        {
            if (values != null)
            {
                foreach (string value in values)
                {
                    writer.WriteElementString(elementName, value);
                }
            }
        }

        /// <summary>
        /// Writes one element per key/value pair, the pair as attributes (read back by <see cref="ReadKeyValue"/>).
        /// </summary>
        public static void WriteKeyValueEnumerable(this XmlWriter writer, string elementName, IEnumerable<KeyValuePair<string, string>> values)
        {
            if (values != null)
            {
                foreach (KeyValuePair<string, string> value in values)
                {
                    writer.WriteStartElement(elementName);
                    writer.WriteAttributeString(XML_ATTRIBUTE_KEY, value.Key);
                    writer.WriteAttributeString(XML_ATTRIBUTE_VALUE, value.Value);
                    writer.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Writes an element whose content is a CDATA section (nothing when the value is null).
        /// </summary>
        public static void WriteCDATAElement(this XmlWriter writer, string elementName, string value)
        {
            if (value != null)
            {
                writer.WriteStartElement(elementName);
                writer.WriteCData(value);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes the custom properties as attributes, leaving out the forbidden names and the invalid ones.
        /// </summary>
        public static void SetCustomProperties(this XmlWriter writer, Dictionary<string, string> customProperties, HashSet<string> forbiddenNames)
        {
            if (customProperties != null)
            {
                foreach (KeyValuePair<string, string> property in customProperties)
                {
                    if (!string.IsNullOrEmpty(property.Key) && (forbiddenNames == null || !forbiddenNames.Contains(property.Key)) && IsValidName(property.Key))
                    {
                        writer.WriteAttributeString(property.Key, property.Value);
                    }
                }
            }
        }

        #endregion

        #region XmlReader extensions

        /// <summary>
        /// Reads the current element into a new serializable object.
        /// </summary>
        public static T ReadXmlSerializable<T>(this XmlReader reader) where T : IXmlSerializable, new()
        {
            T result = new T();
            result.ReadXml(reader);
            return result;
        }

        /// <summary>
        /// Reads the current container element: one object per child element of the given name, the others skipped.
        /// </summary>
        public static IEnumerable<T> ReadXmlSerializableEnumerable<T>(this XmlReader reader, string elementName) where T : IXmlSerializable, new()
        {
            List<T> result = new List<T>();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == elementName)
                        {
                            result.Add(ReadXmlSerializable<T>(reader));
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
            return result;
        }

        /// <summary>
        /// Reads the current element written by <see cref="WriteKeyValueEnumerable"/> into a key/value pair.
        /// </summary>
        public static KeyValuePair<string, string> ReadKeyValue(this XmlReader reader)
        {
            KeyValuePair<string, string> result = new KeyValuePair<string, string>(reader[XML_ATTRIBUTE_KEY], reader[XML_ATTRIBUTE_VALUE]);
            reader.Skip();
            return result;
        }

        /// <summary>
        /// Returns the attributes of the current element, except the excluded names and the namespace declarations.
        /// </summary>
        public static Dictionary<string, string> GetCustomProperties(this XmlReader reader, HashSet<string> excludedNames)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (reader.MoveToFirstAttribute())
            {
                do
                {
                    if (reader.Prefix != "xmlns" && reader.Name != "xmlns" && (excludedNames == null || !excludedNames.Contains(reader.Name)))
                    {
                        result[reader.Name] = reader.Value;
                    }
                }
                while (reader.MoveToNextAttribute());
                reader.MoveToElement();
            }
            return result;
        }

        /// <summary>
        /// Returns all the attributes of the current element.
        /// </summary>
        public static XmlAttributeValues GetAttributeValues(this XmlReader reader)
        {
            XmlAttributeValues result = new XmlAttributeValues();
            foreach (KeyValuePair<string, string> attribute in GetCustomProperties(reader, null))
            {
                result.SetAttributeValue(attribute.Key, attribute.Value);
            }
            return result;
        }

        #endregion

        #region Documents

        /// <summary>
        /// Loads an XML file with the namespaces it declares.
        /// </summary>
        public static XmlDocumentWithNamespaces LoadXmlDocumentWithNamespaces(string pathSource)
        {
            using (XmlTextReader reader = new XmlTextReader(pathSource))
            {
                reader.XmlResolver = null;
                return LoadXmlDocumentWithNamespaces(reader);
            }
        }

        /// <summary>
        /// Loads an XML document with the namespaces it declares (prefix, "xmlns" for the default one).
        /// </summary>
        public static XmlDocumentWithNamespaces LoadXmlDocumentWithNamespaces(XmlReader reader)
        {
            XmlDocument document = new XmlDocument { XmlResolver = null };
            document.Load(reader);

            XmlDocumentWithNamespaces result = new XmlDocumentWithNamespaces { Document = document };
            XmlDeclaration declaration = document.FirstChild as XmlDeclaration;
            if (declaration != null)
            {
                result.Declaration = new XDeclaration(declaration.Version, declaration.Encoding, declaration.Standalone);
            }
            foreach (XmlElement element in document.GetElementsByTagName("*"))
            {
                foreach (XmlAttribute attribute in element.Attributes)
                {
                    string prefix = attribute.Prefix == "xmlns" ? attribute.LocalName : attribute.Name;
                    if ((attribute.Prefix == "xmlns" || attribute.Name == "xmlns") && !result.Namespaces.ContainsKey(prefix))
                    {
                        result.Namespaces.Add(prefix, attribute.Value);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the nodes of a node list as a list.
        /// </summary>
        public static List<XmlNode> GetListFromXmlNodeList(XmlNodeList nodeList)
        {
            return nodeList != null ? nodeList.Cast<XmlNode>().ToList() : new List<XmlNode>();
        }

        /// <summary>
        /// Returns the XML indented, or the given string when it is not XML.
        /// </summary>
        public static string IndentXmlString(string xml)
        {
            if (!IsXmlString(xml))
            {
                return xml;
            }
            XmlDocument document = new XmlDocument { XmlResolver = null };
            document.LoadXml(xml);
            StringBuilder result = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, OmitXmlDeclaration = document.FirstChild.NodeType != XmlNodeType.XmlDeclaration };
            using (XmlWriter writer = XmlWriter.Create(result, settings))
            {
                document.Save(writer);
            }
            return result.ToString();
        }

        /// <summary>
        /// Indicates if the string is a well-formed XML document.
        /// </summary>
        public static bool IsXmlString(string value)
        {
            if (string.IsNullOrWhiteSpace(value) || !value.TrimStart().StartsWith("<"))
            {
                return false;
            }
            try
            {
                XmlDocument document = new XmlDocument { XmlResolver = null };
                document.LoadXml(value);
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }

        /// <summary>
        /// Indicates if the file content starts as XML (first character after the BOM and the blanks is '&lt;').
        /// </summary>
        public static bool IsXmlFile(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return false;
            }
            using (StreamReader reader = new StreamReader(path, true))
            {
                int character;
                while ((character = reader.Read()) >= 0)
                {
                    if (!char.IsWhiteSpace((char)character) && character != '\uFEFF')
                    {
                        return character == '<';
                    }
                }
            }
            return false;
        }

        #endregion

        #region Characters

        /// <summary>
        /// Removes the characters that XML does not allow.
        /// </summary>
        public static string SanitizeXmlString(this string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            StringBuilder result = new StringBuilder(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                char character = value[i];
                if (char.IsHighSurrogate(character) && i + 1 < value.Length && char.IsLowSurrogate(value[i + 1]))
                {
                    result.Append(character).Append(value[++i]);
                }
                else if (XmlConvert.IsXmlChar(character))
                {
                    result.Append(character);
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Removes the characters that XML does not allow.
        /// </summary>
        public static string RemovingNonCompliantXMLCharacters(string value)
        {
            return SanitizeXmlString(value);
        }

        /// <summary>
        /// Removes the characters that XML does not allow and those UTF-8 cannot encode (lone surrogates).
        /// </summary>
        public static string SanitizeForUTF8(this string value)
        {
            return SanitizeXmlString(value);
        }

        /// <summary>
        /// Indicates if the string holds a character that XML does not allow.
        /// </summary>
        public static bool ContainsIllegalXmlCharacter(string value)
        {
            return !string.IsNullOrEmpty(value) && SanitizeXmlString(value).Length != value.Length;
        }

        /// <summary>
        /// Replaces the XML special characters by their entities.
        /// </summary>
        public static string EscapeXMLCharacter(string value)
        {
            return string.IsNullOrEmpty(value) ? value : System.Security.SecurityElement.Escape(value);
        }

        /// <summary>
        /// Replaces the XML entities by their characters (reverse of <see cref="EscapeXMLCharacter"/>).
        /// </summary>
        public static string ChangeBackXmlCharacter(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            return value.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&apos;", "'").Replace("&amp;", "&");
        }

        private static bool IsValidName(string name)
        {
            try
            {
                XmlConvert.VerifyName(name);
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }

        #endregion
    }
}
