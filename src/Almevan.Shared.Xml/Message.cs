/*
 * Represents the root of an in-memory XML message as a MessageElement that also holds
 * document-level data. That data is the XML declaration (version "1.0" and encoding "UTF-8" unless
 * changed), processing instructions, comments, and a prefix-to-URI namespace map derived from the
 * root's xmlns attributes. As an IMessage it returns itself, and MessagePointer links back to the
 * file it was loaded from, when there is one. GetValue and SearchFor serialize the message with
 * XmlMessageWriter, reparse the text into an XmlDocumentWithNamespaces and evaluate XPath there,
 * so each call rebuilds the whole document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.XPath;

using Almevan.Shared.Util;
using Almevan.Shared.Xml.Resources;

namespace Almevan.Shared.Xml
{
    public class Message : MessageElement, IMessage
    {
        private List<ProcessingInstruction> _processingInstructions;
        private Dictionary<String, String> _namespaces;
        private List<String> _comments;

        private String _xmlVersion = "1.0";
        private String _xmlEncoding = "UTF-8";

        public Message()
        {
        }

        /// <summary>
        /// Passing null as parent makes the copy a root; the base constructor copies the element
        /// tree, attributes and value.
        /// </summary>
        public Message(Message copy)
            : base(copy, null)
        {
            if (copy != null)
            {
                ContainsXmlDeclaration = copy.ContainsXmlDeclaration;
                XmlVersion = copy.XmlVersion;
                XmlEncoding = copy.XmlEncoding;
                if (copy.ContainsProcessingInstruction)
                {
                    foreach (var p in copy.ProcessingInstructions)
                    {
                        ProcessingInstructions.Add(new ProcessingInstruction(p));
                    }
                }
                if (copy.ContainsNamespace)
                {
                    // Reading copy.Namespaces may first rebuild the source's map; the new
                    // dictionary seeds this message's cache, which the getter keeps only while its
                    // count matches this message's xmlns attributes.
                    Namespaces = new Dictionary<string, string>(copy.Namespaces);
                }
                if (copy.ContainsComment)
                {
                    foreach (var s in copy.Comments)
                    {
                        Comments.Add(s);
                    }
                }
            }
        }
        
        /// <summary>
        /// False by default.
        /// </summary>
        public Boolean ContainsXmlDeclaration { get; set; }

        public String XmlVersion
        {
            get { return _xmlVersion; }
            set { _xmlVersion = value; }
        }

        public String XmlEncoding
        {
            get { return _xmlEncoding; }
            set { _xmlEncoding = value; }
        }

        public MessagePointer MessagePointer { get; set; }

        public List<ProcessingInstruction> ProcessingInstructions
        {
            get { return _processingInstructions ?? (_processingInstructions = new List<ProcessingInstruction>()); }
            set { _processingInstructions = value; }
        }

        public Boolean ContainsProcessingInstruction
        {
            get { return _processingInstructions != null && ProcessingInstructions.Count > 0; }
        }

        public Dictionary<String, String> Namespaces
        {
            get
            {
                // A default declaration appears as Name "xmlns" with no prefix, a prefixed one as
                // Prefix "xmlns" with the declared prefix in Name.
                var attributes = ContainsAttribute
                                     ? Attributes.Where(p => p.Name == "xmlns" || p.Prefix == "xmlns").ToList()
                                     : new List<MessageAttribute>();
                // The cached map is kept while its count equals the number of xmlns attributes;
                // only a count mismatch triggers a rebuild, which also replaces any map assigned
                // through the setter.
                if (_namespaces == null || _namespaces.Count != attributes.Count)
                {
                    _namespaces = new Dictionary<String, String>();
                    foreach (var s in attributes)
                    {
                        // Key is the empty string for xmlns="u" and the declared prefix for
                        // xmlns:soap="u", so the latter is stored under "soap"; two declarations
                        // yielding the same key make Add throw ArgumentException.
                        _namespaces.Add(String.IsNullOrEmpty(s.Prefix) ? String.Empty : s.Name, s.Value);
                    }
                }
                return _namespaces;
            }
            set { _namespaces = value; }
        }

        public Boolean ContainsNamespace
        {
            // Tests the field first, so this stays false until Namespaces has been read or
            // assigned once, even when xmlns attributes exist.
            get { return _namespaces != null && Namespaces.Count > 0; }
        }

        /// <summary>
        /// Returns the value stored under the empty-string key, or an empty string when there is no
        /// default declaration.
        /// </summary>
        public String DefaultNamespace
        {
            get
            {
                if (!Namespaces.ContainsKey(String.Empty))
                {
                    return String.Empty;
                }
                return Namespaces[String.Empty];
            }
        }

        public List<String> Comments
        {
            get { return _comments ?? (_comments = new List<String>()); }
            set { _comments = value; }
        }

        public Boolean ContainsComment
        {
            get { return _comments != null && Comments.Count > 0; }
        }

        public Message GetMessageObject()
        {
            return this;
        }

        public MessagePointer GetMessagePointer()
        {
            return MessagePointer;
        }

        /// <summary>
        /// An unknown prefix gives an empty string, never null; pass String.Empty for the default
        /// namespace, since a null prefix makes ContainsKey throw.
        /// </summary>
        public String GetNamespace(String prefix)
        {
            if (Namespaces.ContainsKey(prefix))
            {
                return Namespaces[prefix];
            }
            return String.Empty;
        }

        /// <summary>
        /// Removes only the first unprefixed xmlns attribute; the namespace cache is not touched
        /// here, but its count no longer matches, so the next Namespaces read rebuilds it without
        /// the default entry.
        /// </summary>
        public void ClearDefaultNamespace()
        {
            var namespaceAttribute = ContainsAttribute
                                         ? Attributes.FirstOrDefault(
                                             p => String.IsNullOrEmpty(p.Prefix) && p.Name == "xmlns")
                                         : null;
            if (namespaceAttribute != null)
            {
                Attributes.Remove(namespaceAttribute);
            }
        }

        public XmlDocument GetXmlDocument()
        {
            return XmlMessageWriter.WriteMessageToDocument(this, true, false);
        }

        public XmlDocumentWithNamespaces GetXmlDocumentWithNamespaces()
        {
            XmlDocumentWithNamespaces xmlDocumentWithNamespaces = null;
            // A null or empty serialization skips parsing and the method returns null.
            String xml = XmlMessageWriter.WriteMessage(this, true, true);
            if (!String.IsNullOrEmpty(xml))
            {
                try
                {
                    using (XmlTextReader reader = new XmlTextReader(new StringReader(xml)))
                    {
                        // Clearing the resolver keeps the parser from fetching external DTDs or
                        // entities.
                        reader.XmlResolver = null;
                        xmlDocumentWithNamespaces = XmlUtil.LoadXmlDocumentWithNamespaces(reader);
                    }
                }
                catch (Exception e)
                {
                    // Any parse failure is wrapped in LoadMessageException with this message
                    // attached and the reason prefixed by "- ".
                    var errorMessage = String.Format("- {0}", e.Message);
                    throw new LoadMessageException(this, errorMessage, e);
                }
            }
            return xmlDocumentWithNamespaces;
        }

        /// <summary>
        /// Instead of throwing a LoadMessageException, adds it to loadMessagesError, creating that
        /// object when the caller passed null, and returns null; other exception types pass
        /// through.
        /// </summary>
        public XmlDocumentWithNamespaces GetXmlDocumentWithNamespaces(ref LoadMessagesErrorEventArgs loadMessagesError)
        {
            XmlDocumentWithNamespaces xmlDocumentWithNamespaces = null;
            try
            {
                xmlDocumentWithNamespaces = GetXmlDocumentWithNamespaces();
            }
            catch (LoadMessageException e)
            {
                loadMessagesError = loadMessagesError ?? new LoadMessagesErrorEventArgs();
                loadMessagesError.MessageErrors.Add(e);
            }
            return xmlDocumentWithNamespaces;
        }

        /// <summary>
        /// Returns null when the message produced no document; otherwise the lookup is done by
        /// XmlDocumentWithNamespaces.GetValue.
        /// </summary>
        public String GetValue(String xPath)
        {
            XmlDocumentWithNamespaces document = GetXmlDocumentWithNamespaces();
            if (document != null)
            {
                return document.GetValue(xPath);
            }
            return null;
        }

        /// <summary>
        /// Returns the XPath of each node the expression selects, after normalizing the expression.
        /// Any failure is logged and ends the search with the paths gathered so far; a null
        /// document makes the next line throw, which also lands in the catch and yields an empty
        /// list.
        /// </summary>
        public List<String> SearchFor(String xPath)
        {
            var xPaths = new List<String>();
            try
            {
                XmlDocumentWithNamespaces document = GetXmlDocumentWithNamespaces();
                XPathNavigator navigator = document.CreateXPathNavigator();
                XmlNamespaceManager manager = document.GetNamespaceManager();
                foreach (XPathNavigator selected in navigator.Select(XPathUtil.NormalizeXPath(xPath), manager)) 
                {
                    xPaths.Add(XPathUtil.GetXPath(selected));
                }
            }
            catch (Exception e)
            {
                ErrorUtil.LogError(e);
            }
            return xPaths;
        }
    }
}
