/*
 * Resolves, for each identifier element, an absolute XPath to the XML node its navigator sits on.
 * SetXPath groups the elements by the XmlNode behind their navigators, then walks the document
 * from its root element downward. CheckCurrentNode handles one element's attributes and children,
 * and ProcessNode builds each child's path step and recurses back into CheckCurrentNode. When a
 * visited node is a key in the grouping, every element for it gets the built path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml
{
    public class DeIdentificationFieldIdentifierElement
    {
        #region Constructors

        public DeIdentificationFieldIdentifierElement()
        {
        }

        public DeIdentificationFieldIdentifierElement(XPathNavigator navigator)
        {
            Navigator = navigator;
        }

        #endregion Constructors

        #region Properties

        public XPathNavigator Navigator { get; set; }
        public string XPath { get; set; }

        #endregion Properties

        #region Methods

        public static void SetXPath(List<DeIdentificationFieldIdentifier> identifiers, XPathNavigator navigator, XmlNamespaceManager namespaceManager)
        {
            if (identifiers != null && navigator != null)
            {
                // Elements from all identifiers are gathered so that one walk of the document
                // serves them all.
                IEnumerable<DeIdentificationFieldIdentifierElement> elements = identifiers.SelectMany(p => p.Elements);

                // Several elements can sit on the same node, so each node maps to a list, and all
                // of them receive the same path.
                Dictionary<XmlNode, List<DeIdentificationFieldIdentifierElement>> elementsByNode = new Dictionary<XmlNode, List<DeIdentificationFieldIdentifierElement>>();
                foreach (DeIdentificationFieldIdentifierElement element in elements)
                {
                    XmlNode xmlNode = XPathUtil.GetXmlNodeFromXPathNavigator(element.Navigator);
                    if (!elementsByNode.ContainsKey(xmlNode))
                    {
                        elementsByNode.Add(xmlNode, new List<DeIdentificationFieldIdentifierElement>());
                    }

                    elementsByNode[xmlNode].Add(element);
                }

                // The navigator passed in is moved by the walk and is not returned to where it
                // started.
                navigator.MoveToRoot();
                if (navigator.HasChildren && navigator.MoveToFirstChild())
                {
                    // Steps past leading siblings such as comments or processing instructions
                    // until it reaches the document element, which starts the path as "/name".
                    do
                    {
                    } while ((navigator.NodeType != XPathNodeType.Element && navigator.MoveToNext()));

                    CheckCurrentNode(navigator, String.Format("/{0}", GetPrefixAndName(navigator, namespaceManager)), elementsByNode, namespaceManager);
                }
            }
        }

        private static void CheckCurrentNode(XPathNavigator navigator, string currentXPath, Dictionary<XmlNode, List<DeIdentificationFieldIdentifierElement>> elementsByNode, XmlNamespaceManager namespaceManager)
        {
            if (navigator.HasAttributes)
            {
                // Attributes are handled first because MoveToParent must put the navigator back on
                // the element before it can move to the first child.
                navigator.MoveToFirstAttribute();
                do
                {
                    XmlNode attribute = XPathUtil.GetXmlNodeFromXPathNavigator(navigator);
                    if (attribute != null && attribute.NodeType == XmlNodeType.Attribute)
                    {
                        // Uses the attribute's qualified Name as written in the document rather
                        // than a prefix from the namespace manager, e.g. "/root/item/@code".
                        string attributeXPath = String.Format("{0}/@{1}", currentXPath, attribute.Name);
                        if (elementsByNode.ContainsKey(attribute))
                        {
                            foreach (DeIdentificationFieldIdentifierElement element in elementsByNode[attribute])
                            {
                                element.XPath = attributeXPath;
                            }
                        }
                    }
                } while (navigator.MoveToNextAttribute());

                navigator.MoveToParent();
            }

            if (navigator.HasChildren)
            {
                // Children are processed one step behind: each pass hands the previous sibling to
                // ProcessNode, so the first pass processes nothing and the call after the loop
                // handles the last child.
                int index = 1;
                string previousNodeName = String.Empty;
                XmlNode previousNode = null;
                XPathNavigator previousNavigator = null;
                navigator.MoveToFirstChild();
                while (true)
                {
                    // Comments get no path step and are skipped while another sibling follows.
                    if (navigator.NodeType == XPathNodeType.Comment)
                    {
                        if (navigator.MoveToNext())
                        {
                            continue;
                        }
                    }

                    XmlNode node = XPathUtil.GetXmlNodeFromXPathNavigator(navigator);
                    ProcessNode(currentXPath, ref index, ref previousNodeName, previousNode, previousNavigator, node, elementsByNode, namespaceManager);

                    previousNode = node;
                    // A clone is kept because the recursion for this child moves that navigator,
                    // while this loop must keep its own position.
                    previousNavigator = navigator.Clone();

                    if (!navigator.MoveToNext())
                    {
                        break;
                    }
                }

                ProcessNode(currentXPath, ref index, ref previousNodeName, previousNode, previousNavigator, null, elementsByNode, namespaceManager);
            }
        }

        private static void ProcessNode(string currentXPath, ref int index, ref string previousNodeName, XmlNode nodeToProcess, XPathNavigator navigatorToProcess, XmlNode currentNode, Dictionary<XmlNode, List<DeIdentificationFieldIdentifierElement>> elementsByNode, XmlNamespaceManager namespaceManager)
        {
            if (nodeToProcess != null)
            {
                string xPath = String.Empty;
                // Text nodes get "/text()" with no position, so several text children under one
                // element share one path.
                if (nodeToProcess.NodeType == XmlNodeType.Text)
                {
                    xPath = String.Format("{0}/text()", currentXPath);
                }
                else if (nodeToProcess.NodeType == XmlNodeType.Attribute)
                {
                    xPath = String.Format("{0}/@{1}", currentXPath, nodeToProcess.Name);
                }
                else if (nodeToProcess.ParentNode != null && nodeToProcess.ParentNode.ChildNodes.Cast<XmlNode>().Count(p => p.Name == nodeToProcess.Name) > 1)
                {
                    index = nodeToProcess.ParentNode.ChildNodes.Cast<XmlNode>().TakeWhile(p => p != nodeToProcess).Count(p => p.Name == nodeToProcess.Name) + 1;
                    xPath = String.Format("{0}/{1}[{2}]", currentXPath, GetPrefixAndName(nodeToProcess, namespaceManager), index);
                }
                else
                {
                    xPath = String.Format("{0}/{1}", currentXPath, GetPrefixAndName(nodeToProcess, namespaceManager));
                    index = 1;
                }
                previousNodeName = nodeToProcess.Name;


                // The path is assigned before descending, and the recursion then builds the child
                // paths from it.
                if (elementsByNode.ContainsKey(nodeToProcess))
                {
                    foreach (DeIdentificationFieldIdentifierElement element in elementsByNode[nodeToProcess])
                    {
                        element.XPath = xPath;
                    }
                }

                CheckCurrentNode(navigatorToProcess, xPath, elementsByNode, namespaceManager);
            }
        }

        /// <summary>
        /// The node's own prefix wins. Otherwise a prefix registered in the namespace manager for
        /// its namespace URI is used, since an unprefixed XPath 1.0 name matches only elements in
        /// no namespace. Failing both, the bare local name is returned.
        /// </summary>
        private static string GetPrefixAndName(XPathNavigator navigator, XmlNamespaceManager namespaceManager)
        {
            if (!String.IsNullOrEmpty(navigator.Prefix))
            {
                return String.Format("{0}:{1}", navigator.Prefix, navigator.LocalName);
            }
            else
            {
                if (!String.IsNullOrEmpty(navigator.NamespaceURI) && namespaceManager != null)
                {
                    string prefix = namespaceManager.LookupPrefix(navigator.NamespaceURI);
                    if (!String.IsNullOrEmpty(prefix))
                    {
                        return String.Format("{0}:{1}", prefix, navigator.LocalName);
                    }
                }
            }

            return navigator.LocalName;
        }

        /// <summary>
        /// Same rules as the navigator overload, applied to an XmlNode for the child steps.
        /// </summary>
        private static string GetPrefixAndName(XmlNode node, XmlNamespaceManager namespaceManager)
        {
            if (!String.IsNullOrEmpty(node.Prefix))
            {
                return String.Format("{0}:{1}", node.Prefix, node.LocalName);
            }
            else
            {
                if (!String.IsNullOrEmpty(node.NamespaceURI) && namespaceManager != null)
                {
                    string prefix = namespaceManager.LookupPrefix(node.NamespaceURI);
                    if (!String.IsNullOrEmpty(prefix))
                    {
                        return String.Format("{0}:{1}", prefix, node.LocalName);
                    }
                }
                return node.LocalName;
            }
        }

        #endregion Methods
    }
}
