/*
 * Serializes a Message tree to XML through an XmlWriter, with the output going to a file, a string
 * or an XmlDocument. Each public method builds writer settings, opens a writer over its target and
 * passes it to the private WriteMessage. That method emits processing instructions, then optional
 * comments, then the root element, which is written recursively by WriteMessageElement. The
 * Message is passed down with every element so that default namespaces and prefix lookups always
 * come from the root.
 */
using System.Text;
using System.Xml;

using Almevan.Shared.Util;
using System.IO;

namespace Almevan.Shared.Xml
{
    public class XmlMessageWriter
    {
        /// <summary>
        /// Does nothing when the path is empty or the message is null; the directory is prepared
        /// before the writer opens the file at that path.
        /// </summary>
        public static void WriteMessage(string pathDestination, Message message, bool writeComments, bool writeXmlContentInCData)
        {
            if (!string.IsNullOrEmpty(pathDestination) && message != null)
            {
                FileUtil.CreateDirectoryIfNotExists(pathDestination);

                var settings = GetXmlWriterSettings(message);

                using (XmlWriter writer = XmlWriter.Create(pathDestination, settings))
                {
                    WriteMessage(writer, message, writeComments, writeXmlContentInCData);
                }
            }
        }

        /// <summary>
        /// Returns an empty string for a null message.
        /// </summary>
        public static string WriteMessage(Message message, bool writeComments, bool writeXmlContentInCData)
        {
            StringBuilder content = new StringBuilder();

            if (message != null)
            {
                var settings = GetXmlWriterSettings(message);

                // Disposing the writer at the end of this block flushes it into content, so
                // ToString must come after the block.
                using (XmlWriter writer = XmlWriter.Create(content, settings))
                {
                    WriteMessage(writer, message, writeComments, writeXmlContentInCData);
                }
            }

            return content.ToString();
        }

        /// <summary>
        /// A null message yields an empty XmlDocument with no nodes.
        /// </summary>
        public static XmlDocument WriteMessageToDocument(Message message, bool writeComments, bool writeXmlContentInCData)
        {
            XmlDocument document = new XmlDocument();

            if (message != null)
            {
                var settings = GetXmlWriterSettings(message);

                // The writer appends nodes as children of the document through its navigator; they
                // are complete once the writer is disposed.
                using (XmlWriter writer = XmlWriter.Create(document.CreateNavigator().AppendChild(), settings))
                {
                    WriteMessage(writer, message, writeComments, writeXmlContentInCData);
                }
            }

            return document;
        }

        /// <summary>
        /// Writes one element and its subtree with no declaration. Fragment conformance lets a lone
        /// element be written without document-level rules. Returns an empty string if either
        /// argument is null.
        /// </summary>
        public static string WriteMessageElement(MessageElement messageElement, Message message, bool writeXmlContentInCData)
        {
            StringBuilder content = new StringBuilder();

            if (messageElement != null && message != null)
            {
                var settings = new XmlWriterSettings()
                {
                    Indent = true,
                    IndentChars = "\t",
                    OmitXmlDeclaration = true,
                    ConformanceLevel = ConformanceLevel.Fragment
                };

                using (XmlWriter writer = XmlWriter.Create(content, settings))
                {
                    WriteMessageElement(writer, messageElement, message, writeXmlContentInCData);
                }
            }

            return content.ToString();
        }

        /// <summary>
        /// Output is tab-indented, and a declaration is written only if the message had one. An
        /// unrecognised XmlEncoding name makes Encoding.GetEncoding throw.
        /// </summary>
        private static XmlWriterSettings GetXmlWriterSettings(Message message)
        {
            XmlWriterSettings settings = new XmlWriterSettings()
            {
                Indent = true,
                IndentChars = "\t",
                OmitXmlDeclaration = !message.ContainsXmlDeclaration,
            };

            if (!string.IsNullOrEmpty(message.XmlEncoding))
            {
                settings.Encoding = Encoding.GetEncoding(message.XmlEncoding);
            }

            return settings;
        }

        #region Private Methods

        /// <summary>
        /// Order matters: processing instructions and comments must precede the root element so
        /// they appear in the prolog.
        /// </summary>
        private static void WriteMessage(XmlWriter writer, Message message, bool writeComments, bool writeXmlContentInCData)
        {
            if (message.ContainsProcessingInstruction)
            {
                foreach (ProcessingInstruction processingInstruction in message.ProcessingInstructions)
                {
                    writer.WriteProcessingInstruction(processingInstruction.Name, processingInstruction.Value);
                }
            }

            if (writeComments && message.ContainsComment)
            {
                foreach (string comment in message.Comments)
                {
                    writer.WriteComment(comment);
                }
            }

            // The message is its own root element, so it is passed both as the element and as the
            // context.
            WriteMessageElement(writer, message, message, writeXmlContentInCData);
        }

        private static void WriteMessageElement(XmlWriter writer, MessageElement messageElement, Message message, bool writeXmlContentInCData)
        {
            if (writer != null && messageElement != null)
            {
                // An element without its own namespace inherits the message default; for example,
                // an empty Namespace under DefaultNamespace "urn:x" is written in "urn:x".
                string messageElementNamespace = !string.IsNullOrEmpty(messageElement.Namespace) ? messageElement.Namespace : message.DefaultNamespace;

                if (!string.IsNullOrEmpty(messageElementNamespace))
                {
                    // A prefix is used only when a namespace applies; with no namespace, the
                    // element is written by bare name.
                    if (!string.IsNullOrEmpty(messageElement.OriginalPrefix))
                    {
                        writer.WriteStartElement(messageElement.OriginalPrefix, messageElement.Name, messageElementNamespace);
                    }
                    else
                    {
                        writer.WriteStartElement(messageElement.Name, messageElementNamespace);
                    }
                }
                else
                {
                    writer.WriteStartElement(messageElement.Name);
                }
                
                // Attributes generation
                if (messageElement.ContainsAttribute)
                {
                    foreach (MessageAttribute attribute in messageElement.Attributes)
                    {
                        if (string.IsNullOrEmpty(attribute.Prefix))
                        {
                            writer.WriteAttributeString(attribute.Name, attribute.Value);
                        }
                        else
                        {
                            // On the root, the prefix is resolved to a URI through the message. On
                            // nested elements, a null namespace makes the writer resolve the
                            // prefix from the declarations already in scope.
                            if (messageElement == message)
                            {
                                writer.WriteAttributeString(attribute.Prefix, attribute.Name, message.GetNamespace(attribute.Prefix), attribute.Value);
                            }
                            else
                            {
                                writer.WriteAttributeString(attribute.Prefix, attribute.Name, null, attribute.Value);
                            }
                        }
                    }
                }

                // Elements generation
                if (messageElement.ContainsElement)
                {
                    foreach (MessageElement subMessageElement in messageElement.Elements)
                    {
                        if (subMessageElement is MessageTextElement)
                        {
                            // Text children go out through WriteRaw, so they are not escaped and
                            // must already be well-formed markup.
                            writer.WriteRaw(subMessageElement.Value);
                        }
                        else
                        {
                            WriteMessageElement(writer, subMessageElement, message, writeXmlContentInCData);
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(messageElement.Value))
                {
                    // A value is written only when the element has no child elements. It is
                    // wrapped in CDATA only when requested and XmlUtil flags a character;
                    // otherwise it is written raw.
                    if (writeXmlContentInCData && XmlUtil.ContainsIllegalXmlCharacter(messageElement.Value))
                    { 
                        writer.WriteCData(messageElement.Value);
                    }
                    else
                    {
                        writer.WriteRaw(messageElement.Value);
                    }
                }

                // An element with no attributes, children or value closes as an empty element.
                writer.WriteEndElement();
            }
        }

        #endregion
    }
}
