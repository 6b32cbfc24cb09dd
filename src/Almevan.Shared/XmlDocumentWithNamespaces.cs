/*
 * Bundles an XmlDocument with a map of namespace prefixes to URIs and an optional XML declaration,
 * so XPath queries can resolve those prefixes. GetNamespaceManager turns the map into an
 * XmlNamespaceManager, GetValue uses it to evaluate an XPath and return the first match's content,
 * and Clone copies all three parts into a new instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Almevan.Shared.Util;
namespace Almevan.Shared
{
    public class XmlDocumentWithNamespaces
    {
        //*******************************************
        //***   Constructors / Initializations    ***
        //*******************************************
        #region Constructors / Initializations

        public XmlDocumentWithNamespaces()
        {
        }
        public XmlDocumentWithNamespaces(XmlDocument document, Dictionary<string, string> namespaces)
        {
            this.Document = document;
            this.Namespaces = namespaces;
        }
        #endregion

        //**************************
        //***   Properties   ***
        //**************************
        #region Properties

        public XmlDocument Document { get; set; }
        public XDeclaration Declaration { get; set; }

        public Dictionary<string, string> Namespaces
        {
            get
            {
                if (_namespaces == null)
                {
                    _namespaces = new Dictionary<string, string>();
                }
                return this._namespaces;
            }
            set
            {
                // Null is accepted; the getter then creates a fresh empty map.
                _namespaces = value;
            }
        }
        public bool ContainsNamespace
        {
            get
            {
                // Reads the backing field first so the check does not create an empty map.
                return _namespaces != null && Namespaces.Count > 0;
            }
        }

        #endregion Properties

        #region Methods

        public XmlNamespaceManager GetNamespaceManager()
        {
            if (Document != null)
            {
                XmlNamespaceManager manager = new XmlNamespaceManager(Document.NameTable);
                // The xsi prefix is always bound to the standard schema-instance namespace; map
                // entries named xmlns or xsi are skipped, which keeps this binding and avoids
                // registering the reserved xmlns prefix, which XmlNamespaceManager rejects.
                manager.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                if (ContainsNamespace)
                {
                    foreach (KeyValuePair<string, string> entry in Namespaces)
                    {
                        if (entry.Key != "xmlns" && entry.Key != "xsi")
                        {
                            manager.AddNamespace(entry.Key, entry.Value);
                        }
                    }
                }
                return manager;
            }
            return null;
        }

        public XPathNavigator CreateXPathNavigator()
        {
            if (Document == null)
            {
                return null;
            }
            return Document.CreateNavigator();
        }

        public XmlDocumentNodeIndex GetNodeIndex()
        {
            if (Document == null)
            {
                return new XmlDocumentNodeIndex();
            }
            return new XmlDocumentNodeIndex(Document);
        }

        public string GetValue(string xPath)
        {
            if (Document != null)
            {
                XmlNamespaceManager manager = GetNamespaceManager();
                XPathNavigator navigator = CreateXPathNavigator();
                navigator.MoveToRoot();
                // The XPath is normalized by XPathUtil before it is evaluated with the manager's
                // prefixes; only the first node found is used, and null is returned when nothing
                // matches or Document is null.
                XPathNodeIterator iter = navigator.Select(XPathUtil.NormalizeXPath(xPath), manager);
                if (iter.MoveNext())
                {
                    return XPathUtil.GetNavigatorContent(iter.Current, this);
                }
            }
            return null;
        }

        public XmlDocumentWithNamespaces Clone()
        {
            XmlDocumentWithNamespaces clone = new XmlDocumentWithNamespaces();
            if (Document != null)
            {
                // XmlDocument's Clone copies the whole node tree, so edits to the clone leave this
                // document unchanged.
                clone.Document = (((ICloneable)Document).Clone() as XmlDocument);
            }
            if (Declaration != null)
            {
                clone.Declaration = new XDeclaration(Declaration);
            }
            if (ContainsNamespace)
            {
                // Namespace entries are copied into the clone's own map with the same xmlns and
                // xsi filter as GetNamespaceManager, so the two instances do not share the
                // dictionary.
                foreach (KeyValuePair<string, string> entry in Namespaces)
                {
                    if (entry.Key != "xmlns" && entry.Key != "xsi")
                    {
                        if (!clone.Namespaces.ContainsKey(entry.Key))
                        {
                            clone.Namespaces.Add(entry.Key, entry.Value);
                        }
                    }
                }
            }
            return clone;
        }

        #endregion Methods
        #region class_members
        private Dictionary<string, string> _namespaces;
        #endregion
    }
}
