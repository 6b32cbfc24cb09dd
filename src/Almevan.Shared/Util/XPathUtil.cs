using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.XPath;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// XPath helpers: paths of nodes, content of navigators and nodes behind navigators.
    /// </summary>
    public static class XPathUtil
    {
        #region Public methods

        /// <summary>
        /// Returns the XPath as written by users in a form the navigators accept (trimmed, no trailing '/').
        /// </summary>
        public static string NormalizeXPath(string xPath)
        {
            if (string.IsNullOrWhiteSpace(xPath))
            {
                return xPath;
            }
            string result = xPath.Trim();
            return result.Length > 1 ? result.TrimEnd('/') : result;
        }

        /// <summary>
        /// Returns the steps of an XPath, each with its element name (without prefix) and repetition index as the groups
        /// ElementName and ElementRepetitionIndex.
        /// </summary>
        public static MatchCollection GetXPathParts(string xPath)
        {
            return Regex.Matches(xPath ?? string.Empty, @"(?:[^/:\[]+:)?(?<ElementName>[^/\[]+)(?:\[(?<ElementRepetitionIndex>\d+)\])?");
        }

        /// <summary>
        /// Returns the content of the node of the navigator: its inner XML for an element with child elements, else its value.
        /// </summary>
        public static string GetNavigatorContent(XPathNavigator navigator, XmlDocumentWithNamespaces document)
        {
            if (navigator == null)
            {
                return null;
            }
            if (navigator.NodeType == XPathNodeType.Element && navigator.HasChildren && navigator.SelectChildren(XPathNodeType.Element).Count > 0)
            {
                return navigator.InnerXml;
            }
            return navigator.Value;
        }

        /// <summary>
        /// Sets the value of the node of the navigator.
        /// </summary>
        public static void SetNavigatorContent(XPathNavigator navigator, string value)
        {
            if (navigator != null)
            {
                navigator.SetValue(value ?? string.Empty);
            }
        }

        /// <summary>
        /// Returns the XML node behind a navigator of an XML document.
        /// </summary>
        public static XmlNode GetXmlNodeFromXPathNavigator(XPathNavigator navigator)
        {
            return navigator != null ? navigator.UnderlyingObject as XmlNode : null;
        }

        /// <summary>
        /// Returns the absolute XPath of the node of the navigator (with the position of a step among same-name siblings).
        /// </summary>
        public static string GetXPath(XPathNavigator navigator)
        {
            if (navigator == null)
            {
                return null;
            }
            XmlNode node = GetXmlNodeFromXPathNavigator(navigator);
            if (node != null)
            {
                return GetXPath(node);
            }

            List<string> steps = new List<string>();
            XPathNavigator current = navigator.Clone();
            do
            {
                if (current.NodeType == XPathNodeType.Attribute)
                {
                    steps.Add("@" + current.Name);
                }
                else if (current.NodeType == XPathNodeType.Element)
                {
                    steps.Add(current.Name + GetPosition(current));
                }
            }
            while (current.MoveToParent());
            steps.Reverse();
            return "/" + string.Join("/", steps);
        }

        /// <summary>
        /// Returns the absolute XPath of the node (with the position of a step among same-name siblings).
        /// </summary>
        public static string GetXPath(XmlNode node)
        {
            if (node == null)
            {
                return null;
            }
            StringBuilder result = new StringBuilder();
            XmlNode current = node;
            if (current.NodeType == XmlNodeType.Attribute)
            {
                result.Insert(0, "/@" + current.Name);
                current = ((XmlAttribute)current).OwnerElement;
            }
            else if (current.NodeType == XmlNodeType.Text || current.NodeType == XmlNodeType.CDATA)
            {
                current = current.ParentNode;
            }
            while (current != null && current.NodeType == XmlNodeType.Element)
            {
                XmlNode element = current;
                List<XmlNode> sameNameSiblings = element.ParentNode != null
                    ? element.ParentNode.ChildNodes.Cast<XmlNode>().Where(p => p.NodeType == XmlNodeType.Element && p.Name == element.Name).ToList()
                    : new List<XmlNode>();
                string position = sameNameSiblings.Count > 1 ? "[" + (sameNameSiblings.IndexOf(element) + 1) + "]" : string.Empty;
                result.Insert(0, "/" + element.Name + position);
                current = element.ParentNode;
            }
            return result.ToString();
        }

        #endregion

        #region Private methods

        private static string GetPosition(XPathNavigator element)
        {
            XPathNavigator parent = element.Clone();
            if (!parent.MoveToParent())
            {
                return string.Empty;
            }
            int count = 0;
            int position = 0;
            XPathNodeIterator siblings = parent.SelectChildren(element.LocalName, element.NamespaceURI);
            while (siblings.MoveNext())
            {
                count++;
                if (siblings.Current.IsSamePosition(element))
                {
                    position = count;
                }
            }
            return count > 1 ? "[" + position + "]" : string.Empty;
        }

        #endregion
    }
}
