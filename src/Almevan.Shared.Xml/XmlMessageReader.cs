/*
 * Turns XML text, files or DOM documents into a Message tree of MessageElement, MessageTextElement
 * and MessageAttribute nodes, then gives every node an XPath. Each entry point builds an XmlReader
 * and calls ReadMessage. ReadMessage first reads the prolog (declaration, processing instructions,
 * comments), then reads the root element recursively, and finally SetXPath walks the tree from the
 * root down. Each element keeps its document prefix and also gets a generated prefix, which is
 * looked up by namespace URI in the optional prefix map when the document gives none.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using System.Linq;

using Almevan.Shared.Util;

namespace Almevan.Shared.Xml
{
    public class XmlMessageReader
    {
        /// <summary>
        /// Returns null when the path is empty or the file does not exist.
        /// </summary>
        public static Message ReadMessageFromPath(string pathSource)
        {
            Message message = null;

            if (!string.IsNullOrEmpty(pathSource) && File.Exists(pathSource))
            {
                using (XmlTextReader xmlReader = new XmlTextReader(pathSource))
                {
                    // With no resolver, external DTDs and entities are not fetched while reading.
                    xmlReader.XmlResolver = null;
                    message = ReadMessage(xmlReader, null);
                }
            }

            return message;
        }

        public static Message ReadMessageFromString(string content, bool ignoreEmptyNamespace)
        {
            Message message = null;

            // Content that is empty or fails XmlUtil.IsXmlString yields null instead of an
            // exception.
            if (!string.IsNullOrEmpty(content) && XmlUtil.IsXmlString(content))
            {
                if (ignoreEmptyNamespace)
                {
                    content = XPathNavigatorUtil.RemoveEmptyNamespaceFromDocument(content);
                }

                using (XmlTextReader xmlReader = new XmlTextReader(new StringReader(content)))
                {
                    xmlReader.XmlResolver = null;
                    message = ReadMessage(xmlReader, null);
                }
            }

            return message;
        }

        public static Message ReadMessageFromDocument(XmlDocumentWithNamespaces document)
        {
            Message message = null;

            if (document != null)
            {
                // The namespace map supplies the generated prefixes for elements that have no
                // prefix in the document.
                message = ReadMessageFromDocument(document.Document, document.Namespaces);

                if (document.Declaration != null)
                {
                    // The document's own declaration object sets these values after reading,
                    // overriding anything taken from the prolog.
                    message.ContainsXmlDeclaration = true;
                    message.XmlEncoding = document.Declaration.Encoding;
                    message.XmlVersion = document.Declaration.Version;
                }
            }

            return message;
        }

        public static Message ReadMessageFromDocument(XmlDocument document, Dictionary<string, string> namespaces)
        {
            Message message = null;

            if (document != null)
            {
                using (XmlNodeReader xmlReader = new XmlNodeReader(document))
                {
                    message = ReadMessage(xmlReader, namespaces);
                }
            }

            return message;
        }

        #region Private Methods

        /// <summary>
        /// The new message is passed both as the element to fill and as the owning message, because
        /// the root element is the Message itself.
        /// </summary>
        private static Message ReadMessage(XmlReader reader, Dictionary<string, string> namespaces)
        {
            Message message = new Message();

            if (reader != null)
            {
                ReadMessageHeader(reader, message);

                message = ReadMessageElement(reader, message, message, namespaces) as Message;
                // The root XPath is "/" followed by its generated prefix and name; it must be set
                // before SetXPath, since every child path is built on its parent's.
                message.XPath = string.Format("/{0}", message.GeneratedPrefixAndName);

                SetXPath(message);
            }

            return message;
        }

        private static void ReadMessageHeader(XmlReader reader, Message message)
        {
            // Consumes every node before the first element; the loop must end positioned on the
            // root element for ReadMessageElement.
            while (reader.NodeType != XmlNodeType.Element)
            {
                if (reader.NodeType == XmlNodeType.XmlDeclaration)
                {
                    message.ContainsXmlDeclaration = true;
                    string value = reader.Value;
                    if (!string.IsNullOrEmpty(value))
                    {
                        try
                        {
                            // Pulls name="value" pairs from the declaration text: for
                            // `version="1.0" encoding="UTF-8"`, "version" splits into "version"
                            // and "\"1.0\"", and trimming the quotes leaves 1.0.
                            MatchCollection matches = Regex.Matches(value, @"[a-zA-Z]+=""[^""]*""");
                            foreach (Match match in matches)
                            {
                                string[] parameters = match.Value.Split(new char[] { '=' });
                                if (parameters.Length > 1)
                                {
                                    if (parameters[0] == "version")
                                    {
                                        message.XmlVersion = parameters[1].Trim(new char[] { ' ', '"' });
                                    }
                                    else if (parameters[0] == "encoding")
                                    {
                                        message.XmlEncoding = parameters[1].Trim(new char[] { ' ', '"' });
                                    }
                                }
                            }
                        }
                        catch { }
                    }
                }
                else if (reader.NodeType == XmlNodeType.ProcessingInstruction)
                {
                    message.ProcessingInstructions.Add(new ProcessingInstruction(reader.Name, reader.Value));
                }
                else if (reader.NodeType == XmlNodeType.Comment)
                {
                    message.Comments.Add(reader.Value);
                }
                reader.Read();
            }
        }

        private static string GetGeneratedPrefix(XmlReader reader, Dictionary<string, string> namespaces)
        {
            // The document's own prefix wins. Otherwise the first map key whose value equals the
            // element's namespace URI is used, in the map's enumeration order. The result is null
            // when the element has no namespace or no map was given.
            if (!string.IsNullOrEmpty(reader.Prefix))
            {
                return reader.Prefix;
            }
            else if (!string.IsNullOrEmpty(reader.NamespaceURI) && namespaces != null)
            {
                return namespaces.Where(x => x.Value == reader.NamespaceURI).Select(x => x.Key).FirstOrDefault();
            }

            return null;
        }

        private static MessageElement ReadMessageElement(XmlReader reader, MessageElement messageElement, Message message, Dictionary<string, string> namespaces)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement moves past the tag; an element like <a/> has no
                // end tag, so ReadEndElement must then be skipped.
                bool isEmptyElement = reader.IsEmptyElement;
                messageElement.OriginalPrefix = reader.Prefix;
                messageElement.GeneratedPrefix = GetGeneratedPrefix(reader, namespaces);
                messageElement.Name = reader.LocalName;
                messageElement.Namespace = reader.NamespaceURI;
                // Attributes belong to the start tag, so they are read while the reader still sits
                // on it.
                messageElement.Attributes = ReadAttributes(reader);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // Loops while the next content is a child element, text or CDATA;
                    // MoveToContent skips comments, processing instructions and whitespace, and
                    // the loop stops at the end tag.
                    while (reader.MoveToContent() == XmlNodeType.Element || reader.MoveToContent() == XmlNodeType.Text || reader.MoveToContent() == XmlNodeType.CDATA)
                    {
                        if (reader.MoveToContent() == XmlNodeType.Element)
                        {
                            // Handles mixed content: if the element already holds a value or text
                            // element when a child element arrives, TransformValueIntoTextElement
                            // is called first, so text and child elements keep their document
                            // order.
                            if (messageElement.ContainsValueOrTextElement)
                            {
                                messageElement.TransformValueIntoTextElement();
                            }
                            MessageElement tempMessageElement = new MessageElement(messageElement);
                            tempMessageElement = ReadMessageElement(reader, tempMessageElement, message, namespaces);

                            messageElement.Elements.Add(tempMessageElement);
                        }
                        else if (reader.MoveToContent() == XmlNodeType.Text)
                        {
                            // XNode.ReadFrom consumes the text node and advances the reader;
                            // XText.ToString returns the text with special characters escaped, so
                            // "a&b" is stored as "a&amp;b".
                            string value = XNode.ReadFrom(reader).ToString();
                            // Whitespace-only text is dropped. After the first child element, text
                            // is added as a MessageTextElement; before that, it is appended to the
                            // element's value.
                            if (!string.IsNullOrWhiteSpace(value))
                            {
                                if (messageElement.ContainsElement)
                                {
                                    messageElement.Elements.Add(new MessageTextElement(messageElement, value));
                                }
                                else
                                {
                                    messageElement.AppendValue(value);
                                }
                            }
                        }
                        else if (reader.MoveToContent() == XmlNodeType.CDATA)
                        {
                            // CDATA content replaces the current value instead of being appended
                            // to it.
                            messageElement.Value = reader.ReadContentAsString();
                        }

                        // Whitespace that follows a text node is kept only when the element
                        // already has a value, so indentation before the first text is not
                        // recorded.
                        if (reader.NodeType == XmlNodeType.Whitespace && !string.IsNullOrEmpty(messageElement.Value))
                        {
                            messageElement.AppendValue(reader.Value);
                        }
                    }

                    // Consumes the closing tag so that the parent's loop resumes at the next
                    // sibling.
                    reader.ReadEndElement();
                }
            }

            return messageElement;
        }

        private static List<MessageAttribute> ReadAttributes(XmlReader reader)
        {
            // Stays null when there are no attributes, so callers check ContainsAttribute instead
            // of relying on an empty list.
            List<MessageAttribute> attributes = null;

            if (reader.HasAttributes)
            {
                attributes = new List<MessageAttribute>();

                reader.MoveToFirstAttribute();
                do
                {
                    // XmlReader reports namespace declarations as attributes, so xmlns and
                    // xmlns:prefix declarations are recorded here too.
                    attributes.Add(new MessageAttribute(reader.Prefix, reader.LocalName, reader.Value));
                }
                while (reader.MoveToNextAttribute());
                // Moves the reader back to the element, which ReadStartElement requires next.
                reader.MoveToElement();
            }

            return attributes;
        }

        /// <summary>
        /// Sets XPaths depth-first, parents before children; the element passed in must already
        /// have its own XPath.
        /// </summary>
        private static void SetXPath(MessageElement messageElement)
        {
            if (messageElement != null)
            {
                if (messageElement.ContainsAttribute)
                {
                    foreach (MessageAttribute messageAttribute in messageElement.Attributes)
                    {
                        // For example, attribute "id" on an element at "/Order" gets "/Order/@id".
                        messageAttribute.XPath = messageElement.XPath + "/@" + messageAttribute.Name;
                    }
                }

                if (messageElement.ContainsElement)
                {
                    // The element children of each name, and how many of them are numbered so far
                    Dictionary<string, int> nameCounts = messageElement.Elements.Where(e => !(e is MessageTextElement)).GroupBy(e => e.Name).ToDictionary(g => g.Key, g => g.Count());
                    // Positions are 1-based and counted per name. Children a, b, a become a[1], b
                    // and a[2]; names that occur only once get no index.
                    Dictionary<string, int> nameIndexes = new Dictionary<string, int>();

                    for (int i = 0; i < messageElement.Elements.Count; i++)
                    {
                        MessageElement subMessageElement = messageElement.Elements[i];

                        if (subMessageElement is MessageTextElement)
                        {
                            // Text pieces never get a position index.
                            subMessageElement.XPath = messageElement.XPath + "/" + subMessageElement.GeneratedPrefixAndName + "text()";
                        }
                        else if (nameCounts[subMessageElement.Name] > 1)
                        {
                            int index;
                            // TryGetValue leaves index at 0 for a name not yet seen, so the first
                            // occurrence is numbered 1.
                            nameIndexes.TryGetValue(subMessageElement.Name, out index);
                            nameIndexes[subMessageElement.Name] = ++index;
                            subMessageElement.XPath = string.Format("{0}/{1}[{2}]", messageElement.XPath, subMessageElement.GeneratedPrefixAndName, index);
                        }
                        else
                        {
                            subMessageElement.XPath = messageElement.XPath + "/" + subMessageElement.GeneratedPrefixAndName;
                        }

                        SetXPath(subMessageElement);
                    }
                }
            }
        }

        #endregion
    }
}
